/*
 * Shows queued toast messages one at a time on a pair of per-eye canvases, for three seconds each.
 * When no message is current, Update takes the next string from UIToastQueue, attaches the
 * canvases to the SDK's eye cameras and restarts the counter. While a message is current,
 * background and text alpha fade in over the first second, hold, then fade out over the last
 * second. When the counter completes, the canvases are hidden and the message is cleared, so the
 * next Update can take another.
 */
using Client.SDK;
using Client.UI.Message;
using Client.Util;
using UnityEngine;
using UnityEngine.UI;

namespace Client.UI.Common
{
    public class ToastUI : MonoBehaviour
    {
        public static ToastUI Instance { get; private set; }

        private Canvas _leftCanvas;
        private Canvas _rightCanvas;
        private Text _leftContent;
        private Text _rightContent;

        private Color _originTextColor;
        private string _currentMsg;
        private Image _leftBackgroundImage;
        private Image _rightBackgroundImage;
        private Color _originBackgroundColor;

        /// <summary>
        /// Elapsed time is derived from this counter's percentage multiplied by COUNTER_SECONDS.
        /// </summary>
        private Counter _counter = new Counter(COUNTER_SECONDS);
        private float _fadeInTimePoint = 1f;
        private float _fadeOutTimePoint = 2f;
        private const float COUNTER_SECONDS = 3.0f;

        // Use this for initialization
        void Awake()
        {
            DontDestroyOnLoad(this.gameObject);

            Instance = this;

            // Find gameobject
            Transform tr = this.transform;

            _leftCanvas = tr.Find("LeftToastCanvas").GetComponent<Canvas>(); // leftCanvas
            _rightCanvas = tr.Find("RightToastCanvas").GetComponent<Canvas>(); // rightCanvas
            _leftBackgroundImage = tr.Find("LeftToastCanvas/Panel/Background").GetComponent<Image>(); // left eye backgrond image
            _rightBackgroundImage = tr.Find("RightToastCanvas/Panel/Background").GetComponent<Image>();
            // Only the left eye's colours are captured as originals, and both eyes are recoloured
            // from them.
            _originBackgroundColor = _leftBackgroundImage.color;
            _leftContent = tr.Find("LeftToastCanvas/Panel/Content").GetComponent<Text>(); // Left eye content
            _rightContent = tr.Find("RightToastCanvas/Panel/Content").GetComponent<Text>(); // Right eye content
            _originTextColor = _leftContent.color;

            // Disable Objects...
            _leftCanvas.gameObject.SetActive(false);
            _rightCanvas.gameObject.SetActive(false);
        }

        // Update is called once per frame
        void Update()
        {
            if(string.IsNullOrEmpty(_currentMsg))
            {
                if(UIToastQueue.HasNewMessage())
                {
                    _currentMsg = UIToastQueue.Dequeue();

                    _rightContent.text = _leftContent.text = _currentMsg;

                    // The cameras are fetched for each message, so a toast attaches to whichever
                    // eye cameras exist in the current scene.
                    _leftCanvas.worldCamera = SDKAdapter.Instance.GetLeftCamera();
                    _rightCanvas.worldCamera = SDKAdapter.Instance.GetRightCamera();

                    _leftCanvas.gameObject.SetActive(true);
                    _rightCanvas.gameObject.SetActive(true);
                    _counter.Reset();
                }
            }

            if(!string.IsNullOrEmpty(_currentMsg))
            {
                float time = _counter.GetPercentage() * COUNTER_SECONDS;
                float percentage = 0;

                // Alpha factor by elapsed time t: t below 1 gives t, t at or above 2 gives 3 minus
                // t, anything in between gives 1. At t = 2.5 the factor is 0.5, and the fade-out
                // reaches zero at t = 3.
                if(time < _fadeInTimePoint)
                {
                    percentage = time;
                }
                else if (time >= _fadeOutTimePoint)
                {
                    percentage = COUNTER_SECONDS - time;
                }
                else
                {
                    percentage = 1;
                }

                _leftBackgroundImage.color = _rightBackgroundImage.color = new Color(_originBackgroundColor.r, _originBackgroundColor.g, _originBackgroundColor.b, _originBackgroundColor.a * percentage);
                _leftContent.color = _rightContent.color = new Color(_originTextColor.r, _originTextColor.g, _originTextColor.b, _originTextColor.a * percentage);
                
                // When Increase reports completion, the message is cleared and the canvases
                // hidden, which lets the next Update dequeue another message.
                if(_counter.Increase(Time.deltaTime))
                {
                    _currentMsg = string.Empty;
                    _counter.Reset();
                    _leftCanvas.gameObject.SetActive(false);
                    _rightCanvas.gameObject.SetActive(false);
                }
            }
        }
    }
}
