/*
 * Runs the download screen: two tabs, one for downloads in progress and one for finished ones,
 * each paged three items at a time into fixed item slots. Showing it asks the Android bridge for
 * the download list, selects the in-progress tab at page 0 and fills the slots;
 * DownloadListModel.OnDataChanged, set while the object is enabled, refills them whenever the
 * model changes. While active, Update periodically asks the model to sync progress, and maps the B
 * axis to going back and the joystick to paging. Back hides this screen and shows LauncherUI
 * again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using System.Collections.Generic;


using Client.UI.View.Download;
using Client.UI.Model;
using Client.Controller;
using Client.Util;

namespace Client.UI.View
{
	public class LauncherDownloadUI : MonoBehaviour
	{
		private Button _downloadingMenu;
		private Button _downloadedMenu;

		private Button				_prevBtn;
		private CurvedUIVertexEffect	_prevBtnCurvedEffect;
		private Button				_nextBtn;
		private CurvedUIVertexEffect	_nextBtnCurvedEffect;

		private Button				_backBtn;
		private Text				_titleText;
		
		/// <summary>
		/// One slot per child of DownloadItemContainer; filled in order by _RefreshDownloadItems.
		/// </summary>
		private LauncherDownloadItemUI[]			_downloadItems;
		
		private int					_pageIndex;
		private bool				_isDownloadingMenu = true;


		private const int ITEM_PER_PAGE = 3;
		private const string TAG_PREFIX = "Arlo: ";
		
		/// <summary>
		/// Built with 2.0f; Update syncs download info each time it reports through Increase.
		/// </summary>
		private Counter				_queryDownloadInfoCounter = new Counter(2.0f);
		
		public static LauncherDownloadUI Instance { get; private set; }

		void Awake()
		{
			_InitGameObject();
			_AddListeners();

			Instance = this;
			// Starts hidden; this also runs _OnShow(false), which releases the sprite callback if
			// it was ours.
			Show(false);
		}

		void OnDestroy()
		{
			Instance = null;
		}

		private static float _dCurrVal;
		private static float _dPrevVal;
		/// <summary>
		/// Static, so shared by every instance, and separate from the button bar's joystick state.
		/// </summary>
		private static bool _dJoystickValueChanged = false;
		
		void OnEnable()
		{
			// Restarts the sync timer each time the screen is enabled, so a sync is not due the
			// moment it opens.
			_queryDownloadInfoCounter.Reset();
			DownloadListModel.Instance.OnDataChanged = _RefreshDownloadItems;
		}

		void OnDisable()
		{
			// Cleared unconditionally, unlike the sprite callback, which is cleared only when it
			// is still ours.
			DownloadListModel.Instance.OnDataChanged = null;
		}

		void Update() 
		{
			if (_queryDownloadInfoCounter.Increase(Time.deltaTime))
			{
				DownloadListModel.Instance.SynchronizeDownloadingInfo();
				_queryDownloadInfoCounter.Reset();
			}
			// Checked every frame; once Show(false) deactivates the object Update stops, so
			// holding B goes back once.
			if (Input.GetAxis ("B") != 0)
            {
                _OnClickBackBtn();
            }

			_dCurrVal = Input.GetAxis("JoystickPad");
			
			// Edge detection as in the launcher buttons, with a threshold of 0.6: paging happens
			// only when the stick jumps at least 0.6 since the last frame and ends beyond plus or
			// minus 0.6.
			_dJoystickValueChanged = Mathf.Abs(_dCurrVal - _dPrevVal) >= 0.6f 
				? true : false;
			
			if (_dJoystickValueChanged)
			{
				if (Input.GetAxis("JoystickPad") <= -0.6f && _prevBtn.IsInteractable ())
				{
					this._OnClickPrevBtn();
				}
				else if(Input.GetAxis("JoystickPad") >= 0.6f && _nextBtn.IsInteractable())
				{
					this._OnClickNextBtn();
				}
			}
			
			_dPrevVal = _dCurrVal;
		}

		public void Show(bool isShow)
		{
			gameObject.SetActive(isShow);
			_OnShow(isShow);
		}
		
		private void _InitGameObject()
		{
			Transform panelTrans = transform.Find("Panel");
			Transform menuPanelTrans = panelTrans.Find("MenuPanel");
			Transform controllColTra = panelTrans.FindChild("ThreeColumns/Column/ButtonController");
			_downloadingMenu = menuPanelTrans.FindChild ("DownloadingMenuItem").GetComponent<Button> ();
			_downloadedMenu = menuPanelTrans.FindChild ("DownloadedMenuItem").GetComponent<Button> ();
			_titleText = panelTrans.FindChild ("ThreeColumns/Column/TitleColumn/Text").GetComponent<Text> ();

			_prevBtn = controllColTra.FindChild ("PrevBtn").GetComponent<Button> ();
			_prevBtnCurvedEffect = _prevBtn.GetComponent<CurvedUIVertexEffect> ();
			_nextBtn = controllColTra.FindChild ("NextBtn").GetComponent<Button> ();
			_nextBtnCurvedEffect = _nextBtn.GetComponent<CurvedUIVertexEffect> ();

			_backBtn = controllColTra.FindChild ("BackBtn").GetComponent<Button> ();

			Transform itemContainer = panelTrans.Find ("ThreeColumns/Column/DownloadItemContainer");

			_downloadItems = new LauncherDownloadItemUI[itemContainer.childCount];
			for (int i=0; i<_downloadItems.Length; i++)
			{
				_downloadItems [i] = itemContainer.GetChild (i).gameObject.GetComponent<LauncherDownloadItemUI> ();
			}
		}
		
		private void _OnShow(bool isShow)
		{
			if (isShow)
			{
			    // The list is requested before the slots are filled, so the first fill shows
			    // whatever the model already holds; the reply later reaches the slots through
			    // OnDataChanged.
			    ByAndroid.Bridge.UnityAndroidBridge.GetVideoDownloadList();
				IsDownloadingMenu = true;
				// Always reopens on the in-progress tab, page 0.
				LauncherMenuUI.Instance.HighLightButton(_downloadingMenu, _GetButtonEnumerator());


				_pageIndex = 0;
				_RefreshDownloadItems();
			}
		    
		    if (isShow)
		    {
		        SpriteManager.Instance.OnTextureLoaded = this._OnTextureLoaded;
		    }
		    else
		    {
		        if (SpriteManager.Instance.OnTextureLoaded == this._OnTextureLoaded)
		        {
		            SpriteManager.Instance.OnTextureLoaded = null;
		        }
		    }
		}

		/// <summary>
		/// Hidden slots are skipped; every visible slot gets the texture and can ignore URLs that
		/// are not its own.
		/// </summary>
		private void _OnTextureLoaded(string url, Texture texture)
		{
			for (int i=0; i<_downloadItems.Length; i++)
			{
			    if (_downloadItems[i].Visible)
			    {
			        _downloadItems[i].OnTextureLoaded(url, texture);
			    }
			}
		}

		private void _RefreshDownloadItems()
		{
			LogUtil.LogWithPrefix("_RefreshDownloadItems Start!", TAG_PREFIX);
			IEnumerator<ByAndroid.Data.DownloadRequest> enumarator; 
			if (IsDownloadingMenu)
			{
				// The model pages the list itself from the page index and page size.
				enumarator = DownloadListModel.Instance.GetDownloadingEnumerator(_pageIndex, ITEM_PER_PAGE);
			}
			else
			{
				enumarator = DownloadListModel.Instance.GetDownloadedEnumerator(_pageIndex, ITEM_PER_PAGE);
			}
			int index = 0;
			// Each yielded request fills the next slot in order; any slots left over are cleared
			// with Show(null) below.
			while (enumarator.MoveNext())
			{
				LogUtil.LogWithPrefix("_RefreshDownloadItems MoveNext!", TAG_PREFIX);
				ByAndroid.Data.DownloadRequest item = enumarator.Current;
				_downloadItems[index].Show(item);
				index += 1;
			}
			for (; index<_downloadItems.Length; index++)
			{
				_downloadItems[index].Show(null);
			}
			

			int totalPageNumber = IsDownloadingMenu ? 
				DownloadListModel.Instance.GetDownloadingPageCount(ITEM_PER_PAGE)
				: DownloadListModel.Instance.GetDownloadedPageCount(ITEM_PER_PAGE);

			_prevBtn.interactable = _pageIndex > 0;
			// ReconstructGraphic follows each change of interactable on the curved buttons.
			_prevBtnCurvedEffect.ReconstructGraphic();
			// Example: 7 items give 3 pages at 3 per page; on page 2 next is disabled, on page 0
			// previous is disabled.
			_nextBtn.interactable = _pageIndex < totalPageNumber-1;
			_nextBtnCurvedEffect.ReconstructGraphic();
			
			LogUtil.LogWithPrefix("_RefreshDownloadItems End!", TAG_PREFIX);
		}

		private void _AddListeners()
		{
			_downloadingMenu.onClick.AddListener (_OnClickDownloadingMenu);
			_downloadedMenu.onClick.AddListener (_OnClickDownloadedMenu);
			_prevBtn.onClick.AddListener (_OnClickPrevBtn);
			_nextBtn.onClick.AddListener (_OnClickNextBtn);
			_backBtn.onClick.AddListener (_OnClickBackBtn);
		}
		
		private IEnumerator<Button> _GetButtonEnumerator()
		{
			yield return _downloadingMenu;
			yield return _downloadedMenu;
		}

		private void _OnClickDownloadingMenu()
		{
			IsDownloadingMenu = true;
			LauncherMenuUI.Instance.HighLightButton(_downloadingMenu, _GetButtonEnumerator());
			_downloadingMenu.GetComponent<CurvedUIVertexEffect>().ReconstructGraphic();
			_downloadedMenu.GetComponent<CurvedUIVertexEffect>().ReconstructGraphic();
			// Switching tabs always starts from the first page.
			_pageIndex = 0;
			_RefreshDownloadItems();
		}

		private void _OnClickDownloadedMenu()
		{
			IsDownloadingMenu = false;
			LauncherMenuUI.Instance.HighLightButton(_downloadedMenu, _GetButtonEnumerator());
			_downloadingMenu.GetComponent<CurvedUIVertexEffect>().ReconstructGraphic();
			_downloadedMenu.GetComponent<CurvedUIVertexEffect>().ReconstructGraphic();
			_pageIndex = 0;
			_RefreshDownloadItems();
		}

		private void _OnClickPrevBtn()
		{
			// No clamp here; the prev and next buttons' interactable state, also checked by the
			// joystick path, keeps the index in range.
			_pageIndex -= 1;
			_RefreshDownloadItems();
		}
		
		private void _OnClickNextBtn()
		{
			_pageIndex += 1;
			_RefreshDownloadItems();
		}

		private void _OnClickBackBtn()
		{
			// This screen is hidden before the launcher is shown.
			Show(false);
			LauncherUI.Instance.Show(true);
		}

		private void _OnClickBatchBtn()
		{
			DownloadListModel.Instance.BatchDownloadState();
		}


		private bool IsDownloadingMenu 
		{
			get
			{
				return _isDownloadingMenu;
			}
			set
			{
				// The title below is rewritten on every set, even when the value is unchanged.
				if (value != _isDownloadingMenu)
				{
					_isDownloadingMenu = value;
				}
				if (null != _titleText)
				{
					// Chooses between the in-progress and the finished title.
					_titleText.text = _isDownloadingMenu 
						? "正在下载" : "已下载";
				}
			}
		}
		
	}
}
