/*
 * Holds the launcher menu: a fixed local-video entry followed by the entries of the content passed
 * to ResetData, plus a fixed column of layout boxes. Creating the singleton asks the Android
 * bridge for the local and remote main tabs. ResetData then stores the delivered content and
 * raises OnDataChanged so listeners can read the enumerators again. LoadMenuData walks the same
 * enumeration to hand the chosen entry to VideoListModelManager.
 */
using Client.ByAndroid.Bridge;
using Client.ByAndroid.Data;
using Client.Util;
using System.Collections.Generic;
using UnityEngine;
using Bounds = UnityEngine.Bounds;

namespace Client.UI.Model
{
    public class LauncherMenuModel : Unique.Singleton<LauncherMenuModel>, IMenuModel
    {
        public System.Action OnDataChanged;
        private readonly ContentItem _contentItem = new ContentItem(-1, "本地视频", -1);
        private Bounds[] _boundArray;
        private VideoMainList3DContent _videoMainList3DContent = null;

        public LauncherMenuModel()
        {
            _LoadMenuItemData();
            _ConstructLocaters();
        }

        public IEnumerator<ContentItem> GetMenuItemEnumerator()
        {
            // The local entry always comes first, so menu index 0 maps to it and content items
            // start at index 1.
            yield return _contentItem;
            if (_videoMainList3DContent != null)
            {
                LogUtil.LogWithPrefix("GetMenuItemEnumerator", "Obdator: ");
                var enumerator = _videoMainList3DContent.GetContentItemEnumerator();
                while (enumerator.MoveNext())
                {
                    yield return enumerator.Current;
                }
            }

        }

        public IEnumerator<Bounds> GetMenuItemBoundsEnumerator()
        {
            for (int i = 0; i < _boundArray.Length; i++)
            {
                yield return _boundArray[i];
            }
        }

        public void ResetData(VideoMainList3DContent videoMainList3DContent)
        {
            _videoMainList3DContent = videoMainList3DContent;

            LogUtil.LogWithPrefix("LauncherMenuModel ResetData!", "Obdator: ");
            if (OnDataChanged != null)
            {
                OnDataChanged();
            }
        }

        /// <summary>
        /// Counts down along the enumeration, so index 2 reaches zero on the second content item; a
        /// negative or too-large index never reaches zero, so nothing is loaded.
        /// </summary>
        public void LoadMenuData(int menuIndex)
        {
            var enumerator = GetMenuItemEnumerator();
            while (enumerator.MoveNext())
            {
                if (menuIndex == 0)
                {
                    VideoListModelManager.Instance.LoadVideoListModel(enumerator.Current);
                    break;
                }
                menuIndex--;
            }
        }

        private void _ConstructLocaters()
        {
            // All boxes share x -0.9 and step down 0.101 from y 0.25, giving box 0 at 0.25, box 1
            // at 0.149 and box 10 at -0.76. There are always 11 boxes, whatever the number of menu
            // entries.
            float xOffset = -0.9f;
            float initYOffset = 0.25f;
            float yOffsetStep = -0.101f;
            Vector3 menuItemSize = new Vector3(0.33f, 0.35f, 0f);
            _boundArray = new Bounds[11];
            float menuYOffset = initYOffset;
            for (int i = 0; i < _boundArray.Length; i++)
            {
                _boundArray[i] = new Bounds(new Vector3(xOffset, menuYOffset), menuItemSize);
                menuYOffset += yOffsetStep;
            }
        }

        private void _LoadMenuItemData()
        {
            UnityAndroidBridge.GetLocalVideo3DMainTab();
            UnityAndroidBridge.GetRemoteVideo3DMainTab();
        }
    }




}
