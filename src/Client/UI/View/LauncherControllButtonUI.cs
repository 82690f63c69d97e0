/*
 * Places the launcher's previous and next page buttons and turns their clicks, or a joystick
 * flick, into LauncherContentUI.PrevPage and NextPage. Awake finds the buttons, wires their clicks
 * and builds two layout boxes; Start hands the boxes and the buttons, paired in order, to
 * MathSurfaceLocater.LocateItems. LauncherContentUI sets the buttons' interactable state, and the
 * joystick path checks that same state before paging.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Client.UI.View
{
    public class LauncherControllButtonUI : MonoBehaviour
    {
        public static LauncherControllButtonUI Instance { get; private set; }

        /// <summary>
        /// White at 30% alpha.
        /// </summary>
        private Color _buttonDisableColor = new Color(1f, 1f, 1f, 0.3f);

        private Button _prevPageButton;
        private Button _nextPageButton;


        void Awake()
        {
            // Buttons must be found before listeners are added and before the locater enumerators
            // can yield them.
            this._InitGameObject();
            this._AddListeners();
            this._ConstructLocaters();
            Instance = this;
        }

        void Start()
        {
            _OnShow();
        }

        void OnDestroy()
        {
            _RemoveListeners();
            Instance = null;
        }

        /// <summary>
        /// Static, so every instance shares one previous joystick value.
        /// </summary>
        private static float _currVal;
        private static float _prevVal;

        private static bool joystickValueChanged=false;

        void Update()
        {
            _currVal = Input.GetAxis("JoystickPad");

            // Acts only on a jump of at least 0.5 since the last frame, so holding the stick fires
            // once. Example: 0 to -0.8 pages back once; staying at -0.8 does nothing more.
            joystickValueChanged = Mathf.Abs(_currVal - _prevVal) >= 0.5f
                ? true : false;

            if (joystickValueChanged)
            {
                if (Input.GetAxis("JoystickPad") <= -0.5f 
                   && _prevPageButton.IsInteractable ())
                {
					this._OnClickPrevPageButton ();
                }
                else if (Input.GetAxis("JoystickPad") >= 0.5f 
                    && _nextPageButton.IsInteractable ())
                {
                    this._OnClickNextPageButton();
                }
            }

            // Stored every frame, including frames with no page change.
            _prevVal = _currVal;
        }

        public void EnablePrevButton(bool enabled)
        {
            _prevPageButton.interactable = enabled;
        }

        public void EnableNextButton(bool enabled)
        {
            _nextPageButton.interactable = enabled;
        }

        private void _InitGameObject()
        {
            Transform tra = this.transform;
            this._prevPageButton = tra.Find("PrevPageButton").GetComponent<Button>();
            this._nextPageButton = tra.Find("NextPageButton").GetComponent<Button>();
        }


        

        private void _AddListeners()
        {
            this._prevPageButton.onClick.AddListener(this._OnClickPrevPageButton);
            this._nextPageButton.onClick.AddListener(this._OnClickNextPageButton);
        }

        private Bounds[] _boundArray;

        /// <summary>
        /// Two boxes of size 0.33 by 0.4 centred at (-0.1, -0.35) and (0.1, -0.35), mirrored about
        /// x = 0.
        /// </summary>
        private void _ConstructLocaters()
        {
            _boundArray = new Bounds[2];
            float xbase = -0.1f;
            float ybase = -0.35f;
			Vector3 buttonSize = new Vector3 (0.33f, 0.4f);

            _boundArray[0] = new Bounds(new Vector3(xbase, ybase), buttonSize);
            _boundArray[1] = new Bounds(new Vector3(-xbase, ybase), buttonSize);
        }

        private void _OnShow()
        {
            var locator = MathSurfaceLocater.Instance;
            // The boxes and the buttons are enumerated in the same order, so the first box goes
            // with the previous button and the second with the next.
            locator.LocateItems(this._boundEnumerator(), this._MenuGameObjectEnumerator(), false);
        }

        private IEnumerator<Bounds> _boundEnumerator()
        {
            for (int i=0; i<_boundArray.Length; i++)
            {
                yield return _boundArray[i];
            }
        }
        
        private IEnumerator<GameObject> _MenuGameObjectEnumerator()
        {
            yield return this._prevPageButton.gameObject;
            yield return this._nextPageButton.gameObject;
        }

        private void _RemoveListeners()
        {
            this._prevPageButton.onClick.RemoveAllListeners();
            this._nextPageButton.onClick.RemoveAllListeners();
        }

        private void _OnClickPrevPageButton()
        {
            // The content view may be gone or not yet awake; the click is then ignored.
            if (null != LauncherContentUI.Instance)
            {
                LauncherContentUI.Instance.PrevPage();
            }
        }

        private void _OnClickNextPageButton()
        {
            if (null != LauncherContentUI.Instance)
            {
                LauncherContentUI.Instance.NextPage();
            }
        }   
    }
}
