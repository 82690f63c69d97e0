/*
 * A single scene-wide instance reached through Instance. Awake wires both click handlers,
 * publishes the instance and deactivates the object, and OnDestroy clears the reference. Callers
 * pick the visible button and the visibility together through Show, and each handler calls
 * SDKAdapter before deactivating the panel.
 */
using Client.SDK;
using UnityEngine;
using UnityEngine.UI;

namespace Client.UI.Disc
{
    /// <summary>
    /// Small panel with one button, recenter or unlock; a click runs it and hides the panel.
    /// Starts hidden.
    /// </summary>
    public class BriefControllerUI : MonoBehaviour
    {
        public enum ShowButtonType
        {
            Recenter,
            Unlock
        }

        public static BriefControllerUI Instance { get; private set; }

        private Button _recenterBtn;
        private Button _unlockBtn;

        void Awake()
        {
            // Both children must exist under these names: Find returns null for a missing one, and
            // the GetComponent call then throws before Instance is set.
            _recenterBtn = transform.Find("RecenterBtn").GetComponent<Button>();
            _unlockBtn = transform.Find("UnlockBtn").GetComponent<Button>();
            _recenterBtn.onClick.AddListener(_OnClickRecenterBtn);
            _unlockBtn.onClick.AddListener(_OnClickUnlockBtn);

            Instance = this;
            gameObject.SetActive(false);
        }

        void OnDestroy()
        {
            Instance = null;
        }

        public void Show(bool isShow, ShowButtonType buttonType)
        {
            // A buttonType value outside the enum's two members leaves both buttons hidden.
            _recenterBtn.gameObject.SetActive(buttonType == ShowButtonType.Recenter);
            _unlockBtn.gameObject.SetActive(buttonType == ShowButtonType.Unlock);
            gameObject.SetActive(isShow);
        }

        private void _OnClickRecenterBtn()
        {
            SDKAdapter.Instance.Recenter();
            gameObject.SetActive(false);
        }

        private void _OnClickUnlockBtn()
        {
            SDKAdapter.Instance.UnLockCamera();
            gameObject.SetActive(false);
        }
    }
}
