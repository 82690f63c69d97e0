/*
 * Shows a modal message box in front of the viewer's head, either in a single-button confirm style
 * or an OK/Cancel style. Awake finds the title, content and three buttons by child name, wires
 * their listeners and hides the box, and sets Instance only after that setup. Each Show method
 * stores its callbacks, places the box from SDKAdapter head data and then switches on the buttons
 * for its style. A click copies its callback, clears all of them and hides the box before invoking
 * the copy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Client.SDK;

namespace Client.UI.Common
{
    public class MessageBoxUI : MonoBehaviour
    {

        public static MessageBoxUI Instance { get; private set; }

        private Text _title;
        private Text _content;
        private Button _cancelBtn;
        private Button _okBtn;
        private Button _confirmBtn;

        private Action _onOk;
        private Action _onCancel;
        private Action _onConfirm;
        /// <summary>
        /// Distance in world units from the head position at which the box is placed.
        /// </summary>
        private float _distance = 2.5f;

        // Use this for initialization
        void Awake()
        {
            DontDestroyOnLoad(this.gameObject);

            _title = transform.Find("Title").GetComponent<Text>();
            _content = transform.Find("Content").GetComponent<Text>();
            _cancelBtn = transform.Find("CancelBtn").GetComponent<Button>();
            _okBtn = transform.Find("OKBtn").GetComponent<Button>();
            _confirmBtn = transform.Find("ConfirmBtn").GetComponent<Button>();
            _okBtn.onClick.AddListener(_OnClickOKBtn);
            _cancelBtn.onClick.AddListener(_OnClickCancelBtn);
            _confirmBtn.onClick.AddListener(_OnClickConfirmBtn);
            gameObject.SetActive(false);

            Instance = this;
        }

        public void ShowConfirmStyle(string title, string content, Action onConfirm)
        {
            _title.text = title;
            _content.text = content;
            _onConfirm = onConfirm;
            _locateRotation();
            // Only the confirm button is active in this style, so OK or Cancel callbacks left from
            // an earlier call have no visible button that can fire them.
            _okBtn.gameObject.SetActive(false);
            _cancelBtn.gameObject.SetActive(false);
            _confirmBtn.gameObject.SetActive(true);
            gameObject.SetActive(true);
        }

        public void ShowOKCancelStyle(string title, string content, Action onOK, Action onCancel)
        {
            _title.text = title;
            _content.text = content;
            _onOk = onOK;
            _onCancel = onCancel;
            _locateRotation();
            _okBtn.gameObject.SetActive(true);
            _cancelBtn.gameObject.SetActive(true);
            _confirmBtn.gameObject.SetActive(false);
            gameObject.SetActive(true);
        }

        private void _locateRotation()
        {
            Quaternion quaternion = SDKAdapter.Instance.GetHeadQuaternion();
            Vector3 position = SDKAdapter.Instance.GetHeadPosition();
            // Rotating Vector3.forward by the head rotation gives the gaze direction; for a head
            // yawed 90 degrees it is (1,0,0), so the box lands 2.5 units along +x from the head.
            Vector3 dest = quaternion * Vector3.forward; // 重载 *
            this.transform.position = position + dest * _distance;
            Vector3 euler = quaternion.eulerAngles;
            // Dropping the roll keeps the text level when the head tilts sideways, while the box
            // still follows the gaze yaw and pitch.
            euler.z = 0;
            this.transform.rotation = Quaternion.Euler(euler);
        }

        private void _OnClickOKBtn()
        {
            Action onOk = _onOk;
            // Callbacks are cleared and the box hidden before the action runs, so one dialog's
            // action cannot run for a later one, and a box the action opens stays shown.
            _ClearAllActions();
            gameObject.SetActive(false);
            if(null != onOk)
            {
                onOk();
            }
        }

        private void _OnClickCancelBtn()
        {
            Action onCancel = _onCancel;
            _ClearAllActions();
            gameObject.SetActive(false);
            if(null != onCancel)
            {
                onCancel();
            }
        }

        private void _OnClickConfirmBtn()
        {
            Action onConfirm = _onConfirm;
            _ClearAllActions();
            gameObject.SetActive(false);
            if (null != onConfirm)
            {
                onConfirm();
            }
        }

        private void _ClearAllActions()
        {
            _onCancel = null;
            _onOk = null;
            _onConfirm = null;
        }
    }
}
