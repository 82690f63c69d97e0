/*
 * Drives a column of launcher menu buttons built from this object's children, filling their labels
 * from LauncherMenuModel's menu items and hiding spare ones. Awake caches the buttons and their
 * Text labels and wires clicks. Start registers _Refresh as the model's data-changed callback
 * before the first refresh. Each refresh sets the column sprites, counts the buttons in use and
 * has MathSurfaceLocater place them by the model's bounds. A click highlights the button, stores
 * its index so the highlight returns on the next show, and asks the model to load that menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Client.UI.Model;

namespace Client.UI.View
{
    public class LauncherMenuUI : MonoBehaviour
    {
    	public Color SelectedColor;
    	public Color NormalColor;
    	public Color NormalTextColor;
    	public Color SelectedTextColor;

    	public Sprite ColmnUp;
    	public Sprite ColmnDown;
    	public Sprite ColmnNone;

    	public static LauncherMenuUI Instance { get; private set; }

    	private Transform _t;
        private string _prefix = "Button";
        private string _buttonText = "Text";
    	private Button[] _buttons;
    	private Text[] _buttonTexts;
    	private int _menuBtnCount;
        /// <summary>
        /// Number of buttons showing a model item after the last refresh; it bounds both
        /// enumerators, so hidden buttons are neither placed nor recolored.
        /// </summary>
        private int _effectiveMenuBtnCount;
    	void Awake()
    	{
    		_InitGameObject();
            _AddListeners();
            Instance = this;
    	}

    	void Start()
        {
            _OnShow();
        }

        void OnDestroy()
        {
            _RemoveListeners();
            LauncherMenuModel model = Unique.Singleton<LauncherMenuModel>.Instance;
            // Delegate equality compares target and method, so the callback is cleared only while
            // it still points at this instance's _Refresh, and a handler set by another view is
            // kept.
            if (model.OnDataChanged == _Refresh)
            {
                model.OnDataChanged = null;
            }
            Instance = null;
        }

        public void Show(bool isShow)
        {
        	this.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// 初始化游戏数据
        /// </summary>
        private void _InitGameObject()
        {
        	_t = transform;
            // Every direct child is treated as a menu entry and must carry a Button with a child
            // named Text that holds a Text component.
            _menuBtnCount = _t.childCount;
        	_buttons = new Button[_menuBtnCount];
            _buttonTexts = new Text[_menuBtnCount];
        	for (var i = 0; i < _menuBtnCount; i++) {
            	var child = _t.GetChild(i);
            	_buttons[i] = child.GetComponent<Button>();
                _buttonTexts[i] = _buttons[i].transform.Find(_buttonText).GetComponent<Text>();
            }
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        private void _AddListeners()
        {
            for (int i = 0; i < _menuBtnCount; i++)
            {
            	var button = _buttons[i];
            	// The closure captures the per-iteration local button rather than i, so each
            	// listener passes its own button.
            	button.onClick.AddListener(() => {
            		_OnClickMenuItemButton(button);
            	});
            }
        }

        /// <summary>
        /// 移除监听
        /// </summary>
        private void _RemoveListeners()
        {
        	for (int i = 0; i < _menuBtnCount; i++) {
        		_buttons[i].onClick.RemoveAllListeners();
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        private void _Refresh()
        {
            LauncherMenuModel model = Unique.Singleton<LauncherMenuModel>.Instance;

            IEnumerator<Client.ByAndroid.Data.ContentItem> menuItemEnumerator = model.GetMenuItemEnumerator();
            int index = 0;
            // Example: five items and eight buttons show buttons 0 to 4, give button 0 ColmnUp and
            // 1 to 3 ColmnNone, switch button 4 to ColmnDown below, and hide buttons 5 to 7; items
            // beyond the button count are dropped by the break.
            while (menuItemEnumerator.MoveNext())
            {
                if (index < _menuBtnCount)
                {
                    _buttons[index].gameObject.SetActive(true);
                    _buttonTexts[index].text = menuItemEnumerator.Current.Name;

                    HulkMenuItem hulkMenuItem = _buttons[index].gameObject.GetComponent<HulkMenuItem>();
                    if (index == 0)
                    {
                        hulkMenuItem.SetSprite(ColmnUp);
                    }
                    else
                    {
                        hulkMenuItem.SetSprite(ColmnNone);
                    }
                    index += 1;
                }
                else
                {
                    break;
                }
            }
            // With a single item, button 0 first gets ColmnUp and is then given ColmnDown here.
            if (index > 0)
            {
                HulkMenuItem lastHulkMenuItem = _buttons[index - 1].gameObject.GetComponent<HulkMenuItem>();
                lastHulkMenuItem.SetSprite(ColmnDown);
            }
            _effectiveMenuBtnCount = Mathf.Min(index, _menuBtnCount);
            //lose cache item
            for (int i = index; i < _menuBtnCount; ++i)
            {
                _buttons[i].gameObject.SetActive(false);
            }

            MathSurfaceLocater mathSurfaceLocater = MathSurfaceLocater.Instance;

            mathSurfaceLocater.LocateItems(Unique.Singleton<LauncherMenuModel>.Instance.GetMenuItemBoundsEnumerator(), _MenuGameObjectEnumerator(), false);
        }

        private void _OnShow()
        {
            LauncherMenuModel model = Unique.Singleton<LauncherMenuModel>.Instance;
            // Assignment replaces any handler the model already holds, so only this view refreshes
            // on later data changes.
            model.OnDataChanged = _Refresh;

            _Refresh();
            // Restores the highlight of the menu chosen earlier, but only when the stored index
            // falls inside the button array; negative values skip it.
            if (ApplicationModel.lastMenuIndex >= 0 && ApplicationModel.lastMenuIndex < _buttons.Length)
            {
                _HighLight(_buttons[ApplicationModel.lastMenuIndex]);
            }
        }

        /// <summary>
        /// _MenuGameObjectEnumerator
        /// </summary>
        private IEnumerator<GameObject> _MenuGameObjectEnumerator()
        {
            for (int i = 0; i < _effectiveMenuBtnCount; i++)
            {
                yield return _buttons[i].gameObject;
            }
        }

        private IEnumerator<Button> _MenuButtonEnumerator()
        {
            for (int i = 0; i < _effectiveMenuBtnCount; i++)
            {
                yield return _buttons[i];
            }
        }

        #region Click
        /// <summary>
        /// 点击
        /// </summary>
        private void _OnClickMenuItemButton(Button button)
        { 
            _HighLight(button);

            // The position in _buttons matches the order in which _Refresh assigned menu items, so
            // it doubles as the menu item index.
            int menuIndex = System.Array.IndexOf(_buttons, button);
            ApplicationModel.lastMenuIndex = menuIndex;
            Unique.Singleton<LauncherMenuModel>.Instance.LoadMenuData(menuIndex);
        }

        /// <summary>
        /// Resets every button from the enumerator to the normal background and text colors, then
        /// paints the given button with the selected colors; a null button is ignored and plays no
        /// click sound.
        /// </summary>
        public void HighLightButton(Button button, IEnumerator<Button> buttonEnumerator)
        {
        	if (null != button)
            {
                if (null != AudioManager.Instance)
                {
                    AudioManager.Instance.PlayAudio(AudioManager.SceneAndioType.Click, Vector3.zero);
                }
                IEnumerator<Button> enumerator = buttonEnumerator;
                while (enumerator.MoveNext())
                {
                    enumerator.Current.GetComponent<Image>().color = NormalColor;
                    enumerator.Current.transform.Find("Text").GetComponent<Text>().color = NormalTextColor;
                }
                button.GetComponent<Image>().color = SelectedColor;
                button.transform.Find("Text").GetComponent<Text>().color = SelectedTextColor;
        	}
        }

        /// <summary>
        /// Only buttons in use are reset, because the enumerator stops at _effectiveMenuBtnCount.
        /// </summary>
        private void _HighLight(Button button)
        {
            HighLightButton(button, _MenuButtonEnumerator());
        }

    #endregion
    }
}
