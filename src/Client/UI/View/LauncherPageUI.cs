/*
 * Shows one page of up to PAGE_ITEM_NUM video tiles from the current video list model. It binds
 * each tile to a video, hides spare tiles and has MathSurfaceLocater place them on the page's
 * bounds, shifted sideways by an offset. Show resets the offset, then fills and places the tiles.
 * SetOffsetX fetches a fresh bounds enumerator for the same page before placing again, since the
 * previous one has been read through. OnTextureLoaded passes a loaded texture to each tile whose
 * URL matches.
 */
using Client.UI.Data;
using Client.UI.Model;
using Client.Util;
using System.Collections.Generic;
using UnityEngine;

namespace Client.UI.View
{
    public class LauncherPageUI : MonoBehaviour
    {
        public static readonly int PAGE_ITEM_NUM = 9;
        /// <summary>
        /// Shared by the fill and offset calls and by _OffsetBoundsEnumerator, which advances it;
        /// once exhausted it yields nothing until it is replaced.
        /// </summary>
        private IEnumerator<Bounds> _bounds;
        private float _x = 0;
        private int _pageIndex = 0;
        private string pageItemPrefix = "Image";
        private LauncherImageItemUI[] _imageItemUIList;

        private void Awake()
        {
            _Init();
        }

        /// <summary>
        /// 显示
        /// </summary>
        public void Show(bool isShow, int pageIndex)
        {
            _x = 0;
            _pageIndex = pageIndex;
            this.gameObject.SetActive(isShow);

            if (isShow)
            {
                _FillVideoContent();
                _LocateOnSurface();
            }
        }

        public void OnTextureLoaded(string url, Texture texture)
        {
            if (!string.IsNullOrEmpty(url))
            {
                // Every matching tile gets the texture, so a URL shared by two tiles fills both; a
                // null texture is still passed on.
                for (int i = 0; i < _imageItemUIList.Length; i += 1)
                {
                    if (_imageItemUIList[i].MatchUrl(url))
                    {
                        LogUtil.LogWithPrefix("GoName: " + _imageItemUIList[i].gameObject.name + "texture is null? " + (null == texture).ToString());
                        _imageItemUIList[i].SetTexture(texture);
                    }
                }
            }
        }

        /// <summary>
        /// Re-places tiles using the bounds of the page last filled, shifted by x.
        /// </summary>
        public void SetOffsetX(float x)
        {
            _x = x;
            _bounds = VideoListModelManager.Instance.GetVideoListModel().GetBoundsEnumerator(_pageIndex);

            _LocateOnSurface();
        }

        /// <summary>
        /// 填充视频内容
        /// </summary>
        private void _FillVideoContent()
        {
            LogUtil.LogWithPrefix("~~~~~~~~~~~~~_FillVideoContent Start~~~~~~~~~");
            IEnumerator<Video> enumerator = VideoListModelManager.Instance.GetVideoListModel().GetVideoEnumerator(_pageIndex);
            // Read once by the _LocateOnSurface that follows.
            _bounds = VideoListModelManager.Instance.GetVideoListModel().GetBoundsEnumerator(_pageIndex);

            int index = 0;
            while (enumerator.MoveNext()) {
                _imageItemUIList[index].gameObject.SetActive(true);
                Video video = enumerator.Current;
                // A null entry keeps its tile visible without calling BindVideo, so the tile keeps
                // whatever it showed before.
                if (null != video) {
                    LogUtil.LogWithPrefix("_FillVideoContent: " + video.Name);
                    _imageItemUIList[index].BindVideo(video);
                }

                index += 1;
            }

            // Example: six videos leave tiles 0 to 5 shown and tiles 6 to 8 hidden.
            for (; index < PAGE_ITEM_NUM; ++index)
            {
                _imageItemUIList[index].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 初始化GameObject
        /// </summary>
        private void _Init()
        {
            Transform t = transform;
            _imageItemUIList = new LauncherImageItemUI[PAGE_ITEM_NUM];
            for (int i = 0; i < PAGE_ITEM_NUM; i++) {
                // Tiles are looked up by name, Image0 through Image8, so each of those children
                // must exist and carry a LauncherImageItemUI.
                GameObject videoItemGo = t.Find(pageItemPrefix + i).gameObject;
                _imageItemUIList[i] = videoItemGo.GetComponent<LauncherImageItemUI>();
            }
        }

        private void _LocateOnSurface()
        {
            MathSurfaceLocater mathSurfaceLocater = MathSurfaceLocater.Instance;
            
            mathSurfaceLocater.LocateItems(_OffsetBoundsEnumerator(), _GameObjectEnumerator(), true);
        }

        /// <summary>
        /// The page's bounds moved across by the horizontal offset _x.
        /// </summary>
        private IEnumerator<Bounds> _OffsetBoundsEnumerator()
        {
            while (_bounds.MoveNext())
            {
                Bounds bounds = _bounds.Current;
                // Bounds is a struct, so only this copy moves: a center at (1, 2, 0) with _x of
                // 0.5 is yielded as (1.5, 2, 0), while the source values stay unchanged.
                bounds.center += new Vector3(_x, 0, 0);
                yield return bounds;
            }
        }

        /// <summary>
        /// _GameObjectEnumerator
        /// </summary>
        private IEnumerator<GameObject> _GameObjectEnumerator()
        {
            // All tiles are yielded, hidden ones included.
            for (int i = 0; i < _imageItemUIList.Length; i++)
            {
                if (null != _imageItemUIList[i].gameObject)
                {
                    yield return _imageItemUIList[i].gameObject;
                }
            }
        }
    }
}
