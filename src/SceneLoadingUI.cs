/*
 * Loading overlay drawn on two per-eye canvases. Show(true) binds them to the current SDK eye
 * cameras and hides the reticle, and Show(false) only deactivates the object. Awake hides it at
 * start, and OnDestroy clears Instance.
 */
using Client.SDK;
using Client.Util;
using UnityEngine;

public class SceneLoadingUI : MonoBehaviour
{
    public static SceneLoadingUI Instance { get; private set; }

    private Canvas _leftCanvas;
    private Canvas _rightCanvas;

    // Use this for initialization
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);

        _leftCanvas = transform.Find("LeftLoadingCanvas").GetComponent<Canvas>();
        _rightCanvas = transform.Find("RightLoadingCanvas").GetComponent<Canvas>();

        Instance = this;

        Show(false);
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public void Show(bool isShow)
    {
        if(isShow)
        {
            _leftCanvas.worldCamera = SDKAdapter.Instance.GetLeftCamera();
            _rightCanvas.worldCamera = SDKAdapter.Instance.GetRightCamera();

            LogUtil.LogWithPrefix("_leftCanvas plane distance: " + _leftCanvas.planeDistance, "Obdator: ");

            // Hiding the overlay leaves the reticle as it is.
            SDKAdapter.Instance.ShowReticle(false);
        }
        gameObject.SetActive(isShow);
    }

}
