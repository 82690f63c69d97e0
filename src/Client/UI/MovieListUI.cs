/*
 * Lists local videos inside the player. Show(true) activates the panel, so OnEnable claims
 * SpriteManager's single texture callback, and then binds each collected item to the video its
 * name selects, hiding items that have none. Loaded textures come back through OnTextureLoaded to
 * the visible items that accept the URL. PlayVideo hands a chosen video's local path to
 * VideoController. Hiding the panel gives up the callback only while this list still holds it.
 */
using System.Collections.Generic;
using Client.Controller;
using Client.UI.Data;
using Client.UI.Extension;
using Client.Util;
using UnityEngine;

namespace Client.UI
{
    /// <summary>
    /// In-player list of local videos on LocalMovieItemUI children "Item0".."Item9"; the last digit
    /// of a child's name is its video index. Starts hidden.
    /// </summary>
    public class MovieListUI : MonoBehaviour
    {
        public static MovieListUI Instance { get; private set; }

        private string _itemPrefix = "Item";
        private List<LocalMovieItemUI> _items = new List<LocalMovieItemUI>();

        void Awake()
        {
            // Children that are missing or lack the component are skipped, so _items can be
            // shorter than ten and its positions need not match the child names.
            for (int i = 0; i < 10; i++)
            {
                Transform tra = transform.Find(_itemPrefix + i.ToString());
                if (null != tra && null != tra.GetComponent<LocalMovieItemUI>())
                {
                    _items.Add(tra.GetComponent<LocalMovieItemUI>());
                }
            }
            Instance = this;
            gameObject.SetActive(false);
        }

        void OnEnable()
        {
            // Takes the texture callback while shown, as LauncherContentUI does.
            SpriteManager.Instance.OnTextureLoaded = this.OnTextureLoaded;
        }

        void OnDisable()
        {
            // The callback is cleared only if it is still this list's, so a panel that took it
            // over while this one was shown keeps it.
            if (SpriteManager.Instance.OnTextureLoaded == this.OnTextureLoaded)
            {
                SpriteManager.Instance.OnTextureLoaded = null;
            }
        }

        void OnDestroy()
        {
            Instance = null;
        }

        public void Show(bool isShow)
        {
            this.gameObject.SetActive(isShow);
            // Activating first runs OnEnable, so the texture callback is already this list's when
            // the items are bound.
            if (isShow)
            {
                _BindVideos();
            }
        }

        public void PlayVideo(int index)
        {
            // Nothing plays when the index has no local video or when no VideoController exists.
            Video video = ApplicationModel.FindLocalVideoData(index);
            if (null != video && null != VideoController.Instance)
            {
                VideoController.Instance.PlayVideo(video.LocalPath);
            }
        }

        public void OnTextureLoaded(string url, Texture texture)
        {
            for (int i = 0; i < _items.Count; i++)
            {
                // Every active item that matches gets the texture, so two items bound to the same
                // thumbnail are both filled.
                if (_items[i].gameObject.activeSelf && _items[i].IsMatchUrl(url))
                {
                    _items[i].SetTexture(texture);
                }
            }
        }

        /// <summary>
        /// An item whose index has no video is hidden.
        /// </summary>
        private void _BindVideos()
        {
            for (int i = 0; i < _items.Count; i++)
            {
                // The video is looked up from the child's name, not from its position in _items,
                // so a gap such as a missing Item2 does not shift the videos of later items.
                Video video = ApplicationModel.FindLocalVideoData(Formatter.NumPostfix(_items[i].name));
                _items[i].gameObject.SetActive(null != video);
                if (null != video)
                {
                    _items[i].BindVideo(video);
                }
            }
        }
    }
}
