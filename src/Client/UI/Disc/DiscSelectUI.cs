/*
 * Three panels drive the video options popup, all through static state in ApplicationModel and the
 * MovieUI singleton. VideoBpsPanel lays out the definition buttons with the saved choice first.
 * Each of its buttons saves the new definition, points ApplicationModel.videoPath at the matching
 * URL and reloads through ApplicationModel.LoadSceneByCinemaMode. VideoPlayModePanel moves itself
 * and resizes its sibling Background depending on whether the video is online.
 * VideoSourceUrlSelectPanel labels one button per stream URL entry and loads the URL picked by the
 * pressed button's name. The handlers then hide MovieUI.Instance.
 */
using System.Collections.Generic;

using Client.ByAndroid.Bridge;
using Client.UI.Common;
using Client.UI.Extension;
using Client.UI.View;
using Client.Util;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Client.UI.Disc
{
	public class VideoBpsPanel : MonoBehaviour
	{
		/// <summary>
		/// Builds the display order of the three definition modes: the saved mode first, then the
		/// other modes in ascending order. For example, videoDefinition 1 gives [1, 0, 2]. A saved
		/// value outside 0 to 2 is still put first and followed by all three modes, so 5 gives [5,
		/// 0, 1, 2].
		/// </summary>
		private List<int> getCurrentBtnOrder()
		{
			List<int> btnList = new List<int>();
			btnList.Add(ApplicationModel.videoDefinition);
			for (int i = 0; i < 3; ++i)
			{
				if (i != ApplicationModel.videoDefinition)
				{
					btnList.Add(i);
				}
			}
			
			return btnList;
		}

		private void OnEnable()
		{
			List<int> btnOrderList = getCurrentBtnOrder();
			
			// Child i takes mode btnOrderList[i], so the panel must not have more children than
			// the list has entries, or the index lookup throws.
			int btnNums = transform.childCount;
			for (int i = 0; i < btnNums; ++i)
			{
				Image imageItem = transform.GetChild(i).GetComponent<Image>();
				Button buttonItem = transform.GetChild(i).GetComponent<Button>();
				
				// Each child's mode can change between enables, so old handlers are cleared before
				// one is added, and repeated enables never stack handlers on a button.
				buttonItem.onClick.RemoveAllListeners();
				
				int btnModeIndex = btnOrderList[i];
				imageItem.sprite = getSpriteByMode(btnModeIndex);
				// A mode outside 0 to 2 still gets a sprite but no click handler.
				switch(btnModeIndex)
				{
				case 0:
					buttonItem.onClick.AddListener(_OnClickStandardDefinitionBtn);
					break;
				case 1:
					buttonItem.onClick.AddListener(_OnClickHighDefinitionBtn);
					break;
				case 2:
					buttonItem.onClick.AddListener(_OnClickAutoDefinitionBtn);
					break;
				}
			}
			
		}

		/// <summary>
		/// Maps 0 to the standard sprite, 1 to the high sprite and 2 to the auto sprite, all read
		/// from MovieUI.Instance; any other value falls back to the auto sprite.
		/// </summary>
		public static Sprite getSpriteByMode(int mode)
		{
			switch(mode)
			{
			case 0:
				return MovieUI.Instance.StandardDef;
			case 1:
				return MovieUI.Instance.HighDef;
			case 2:
				return MovieUI.Instance.AutoDef;
			default:
				return MovieUI.Instance.AutoDef;
			}
		}
		#region play mode button

		private void _OnClickStandardDefinitionBtn()
		{
			// Switching happens only for online video with an existing player and loaded video
			// data; otherwise the click just hides the popup. Standard definition uses the 2K URL.
			if (ApplicationModel.IsOnlineVideo()
			    && null != MediaPlayerCtrl.Instance
			    && null != ApplicationModel.VideoData)
			{
				ApplicationModel.videoPath = ApplicationModel.VideoData.url2k;
				
				LogUtil.LogWithPrefix("_OnClickStandardDefinitionBtn: " + ApplicationModel.videoPath);
				
				ApplicationModel.videoDefinition = 0;
				// Saving before the reload makes the next OnEnable list this mode first.
				ApplicationModel.SaveInt(ApplicationModel.VIDEO_DEFINITION, ApplicationModel.videoDefinition);
				
				ApplicationModel.LoadSceneByCinemaMode();
			}

			if (null != MovieUI.Instance)
			{
				MovieUI.Instance.Show(false);
			}
		}
		
		private void _OnClickAutoDefinitionBtn()
		{
			if (ApplicationModel.IsOnlineVideo()
			    && null != MediaPlayerCtrl.Instance
			    && null != ApplicationModel.VideoData)
			{
				// Auto resolves to the 4K URL on Wi-Fi and the 2K URL otherwise. It is still saved
				// as mode 2, not as the quality it resolved to.
				if (UnityAndroidBridge.IsWifiNetwork())
				{
					ApplicationModel.videoPath = ApplicationModel.VideoData.url4k;
				}
				else
				{
					ApplicationModel.videoPath = ApplicationModel.VideoData.url2k;
				}
				
				LogUtil.LogWithPrefix("_OnClickAutoDefinitionBtn: " + ApplicationModel.videoPath);
				
				ApplicationModel.videoDefinition = 2;
				ApplicationModel.SaveInt(ApplicationModel.VIDEO_DEFINITION, ApplicationModel.videoDefinition);
				
				ApplicationModel.LoadSceneByCinemaMode();
			}

			if (null != MovieUI.Instance)
			{
				MovieUI.Instance.Show(false);
			}
		}
		
		private void _OnClickHighDefinitionBtn()
		{
			if (ApplicationModel.IsOnlineVideo()
			    && null != MediaPlayerCtrl.Instance
			    && null != ApplicationModel.VideoData)
			{
				// High definition always uses the 4K URL, whatever the network.
				ApplicationModel.videoPath = ApplicationModel.VideoData.url4k;
				
				LogUtil.LogWithPrefix("_OnClickHighDefinitionBtn: " + ApplicationModel.videoPath);
				
				ApplicationModel.videoDefinition = 1;
				ApplicationModel.SaveInt(ApplicationModel.VIDEO_DEFINITION, ApplicationModel.videoDefinition);
				
				ApplicationModel.LoadSceneByCinemaMode();
			}

			if (null != MovieUI.Instance)
			{
				MovieUI.Instance.Show(false);
			}
		}
		#endregion
	}
	
	public class VideoPlayModePanel : MonoBehaviour
	{
		private RectTransform _rect;
		private RectTransform _backgroundRect;
		
		void Awake()
		{
			_rect = transform.GetComponent<RectTransform>();
		}

		void OnEnable()
		{
			// Online video puts the panel at x 0 over a 1600 wide background; otherwise the panel
			// sits at x 400 over an 800 wide background. The parent must have a child named
			// Background, or the lookup fails.
			float localPosX = ApplicationModel.IsOnlineVideo() ? 0 : 400f;
			_rect.localPosition = new Vector3(localPosX, 0, 0);

			float backgroundRectWidth = ApplicationModel.IsOnlineVideo() ? 1600 : 800f;
			_backgroundRect = transform.parent.Find("Background").GetComponent<RectTransform>();
			_backgroundRect.sizeDelta = new Vector2(backgroundRectWidth, _backgroundRect.sizeDelta.y);
		}
	}
	
	public class VideoSourceUrlSelectPanel : MonoBehaviour
	{
		// The buttons should be the child from parent.
		private Button[] _urlSelectButtons;
		private Text[] _btnTexts;

		private void Awake()
		{
			Transform btnTransform = transform;
			int btnNum = btnTransform.childCount;
			// Both arrays are sized once from the child count at Awake.
			_urlSelectButtons = new Button[btnNum];
			_btnTexts = new Text[btnNum];
			
			for (int i = 0; i < btnNum; ++i)
			{
				_urlSelectButtons[i] = btnTransform.GetChild(i).GetComponent<Button>();
				// The button is declared inside the loop, so each listener captures its own
				// button.
				Button button = _urlSelectButtons[i];
				_urlSelectButtons[i].onClick.AddListener(() =>
				                                          {
					int btnIndex = Formatter.NumPostfix(button.gameObject.name);   // The button name must be like "Btn1", "Btn2".etc.
					LogUtil.LogWithPrefix("VideoSourceUrlSelectPanel Btn Index:" + btnIndex);
					
					if (ApplicationModel.VideoData != null && ApplicationModel.VideoData.StreamUrlData != null)
					{
						string url = ApplicationModel.VideoData.StreamUrlData.GetUrlByIndex(btnIndex);
						// A missing or empty URL skips the reload, but the popup is still hidden.
						if (!string.IsNullOrEmpty(url))
						{
							ApplicationModel.videoPath = url;
							LogUtil.LogWithPrefix("VideoSourceUrlSelectPanel.videoPath: " + ApplicationModel.videoPath);
							ApplicationModel.LoadSceneByCinemaMode();
						}
						
						if (null != MovieUI.Instance)
						{
							MovieUI.Instance.Show(false);
						}
					}
				});

				_btnTexts[i] = _urlSelectButtons[i].transform.FindChild("Text").GetComponent<Text>();
			}
		}
		
		private void OnEnable()
		{
			// Buttons are shown only when the Android side asks for the rate dialog and stream
			// data exists; in every other case all buttons are hidden.
			bool isShowVideoRateDialog = UnityAndroidBridge.IsShowVideoRateDialog();
			LogUtil.LogWithPrefix("UnityAndroidBridge.IsShowVideoRateDialog : " + isShowVideoRateDialog);

			if (isShowVideoRateDialog)
			{
				if (ApplicationModel.VideoData != null && ApplicationModel.VideoData.StreamUrlData != null)
				{
					int i = 0;
					// Labels follow the map's enumeration order by child position. Entries beyond
					// the button count are counted but not shown, and the following loop hides
					// unused buttons. For example, 2 entries and 4 buttons shows buttons 0 and 1
					// and hides 2 and 3.
					Dictionary<string, string>.Enumerator it = ApplicationModel.VideoData.StreamUrlData.GetMapEnumerator();
					while(it.MoveNext())
					{
						if(i < _urlSelectButtons.Length)
						{
							_btnTexts[i].text = it.Current.Key;
							_urlSelectButtons[i].gameObject.SetActive(true);
						}
						
						++i;
					}
					for(int j = i; j < _urlSelectButtons.Length; ++j)
					{
						_urlSelectButtons[j].gameObject.SetActive(false);
					}
				}
				else
				{
					for(int i = 0; i < _urlSelectButtons.Length; ++i)
					{
						_urlSelectButtons[i].gameObject.SetActive(false);
					}
				}
			}
			else
			{
				for (int i = 0; i < _urlSelectButtons.Length; ++i)
				{
					_urlSelectButtons[i].gameObject.SetActive(false);
				}
			}
		}
	}
}
