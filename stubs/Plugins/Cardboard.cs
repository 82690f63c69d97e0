// Stand-in for the Cardboard SDK plug-in (Cardboard, CardboardHead, CardBoardSDK.GazeInputModule): the members the scripts use.
using UnityEngine;

/// <summary>
/// The headset rig's root; SDK is the instance that woke last.
/// </summary>
public class Cardboard : MonoBehaviour
{
    public static Cardboard SDK { get; private set; }

    public int RecenterCount;

    void Awake()
    {
        SDK = this;
    }

    void OnDestroy()
    {
        if (SDK == this)
        {
            SDK = null;
        }
    }

    /// <summary>
    /// Turns the head back to straight ahead.
    /// </summary>
    public void Recenter()
    {
        CardboardHead head = FindObjectOfType(typeof(CardboardHead)) as CardboardHead;
        if (null != head)
        {
            head.transform.localRotation = Quaternion.identity;
        }
        RecenterCount++;
    }
}

/// <summary>
/// The head; the host turns its transform. trackRotation false means the camera is locked.
/// </summary>
public class CardboardHead : MonoBehaviour
{
    public bool trackRotation = true;
}

namespace CardBoardSDK
{
    /// <summary>
    /// Gaze input; the host sets whether the gaze is over a UI object.
    /// </summary>
    public class GazeInputModule : MonoBehaviour
    {
        public bool PointerOverGameObject;

        public bool IsPointerOverGameObject(int pointerId)
        {
            return PointerOverGameObject;
        }
    }
}
