/*
 * Displays one video tile: a thumbnail, a name cut to fit the tile's width, a duration, a hover
 * overlay and a play or download state button. BindVideo sets the video, fills the texts, takes
 * its thumbnail from SpriteManager, which may not have it yet, and binds the state button. A tile
 * without a texture shows LoadingColor and the centre placeholder; SetTexture with a real texture
 * swaps in a new sprite and the content layout. SetSize resizes the tile and reclamps the name.
 */
using UnityEngine;
using UnityEngine.UI;

using Client.UI.Data;
using Client.ByAndroid.Data;
using Client.Controller;
using Client.UI.Extension;
using Client.Util;

namespace Client.UI.View
{
    public class LauncherImageItemUI : MonoBehaviour
    {
        private Video _video;

        private RectTransform _rectTransform;
        private Image _image;
        public GameObject HoverObj;
        public PlayerDownloadStateBtn PlayDownloadStateBtn;
        public Text MainText;
        public Text DurationText;   
        public Color NormalColor;
        public Color LoadingColor;
        
        public GameObject ImgCenter;
        public GameObject ContentLayout;

        private int _clampCharNum = 8;

        private int WIDTH_PER_CHARACTER = 30;

        void Awake()
        {
            _rectTransform = transform.GetComponent<RectTransform>();
            _image = GetComponent<Image>();

            // Starts every tile in the loading look until a texture arrives.
            SetTexture(null);
        }


        void Start()
        {
            PlayDownloadStateBtn.gameObject.SetActive(false);
        }

        public bool MatchUrl(string textureUrl)
        {
            // With no video bound no URL matches.
            if (this._video != null)
            {
                return _video.IsMatchUrl(textureUrl);
            }

            return false;
        }

        public void OnHoverIn()
        {
            HoverObj.SetActive(true);
        }

        public void OnHoverOut()
        {
            HoverObj.SetActive(false);
        }


        public ContentItem Content
        {
            get
            {
                return this._video.OnlineContent;
            }
        }

        public string ImageUrl
        {
            get
            {
                // Priority: the online content thumbnail, then the video's own thumbnail URL, then
                // its local path; empty when no video is bound.
                if (this._video != null)
                {
                    if (this._video.OnlineContent != null)
                    {
                        return this._video.OnlineContent.ThumbnailUrl;
                    }
                    else if (!string.IsNullOrEmpty(this._video.ThumbnailUrl))
                    {
                        return this._video.ThumbnailUrl;
                    }
                    else
                    {
                        return this._video.LocalPath;
                    }
                }

                return string.Empty;
            }
        }


        public void SetSize(int width, int height)
        {
            this._rectTransform.sizeDelta = new Vector2(width, height);
            // Reclamped after resizing, since the character limit depends on the width.
            this._ClampText();
        }

        public void SetTexture(Texture texture)
        {
            // A null texture switches to the loading look and the placeholder.
            if (null == texture)
            {
                _image.sprite = null;
                _image.color = LoadingColor;
                ImgCenter.SetActive(true);
                ContentLayout.SetActive(false);
            }
            else
            {
                // The sprite made for the last texture goes first; the sprite covers the whole
                // texture with a centred pivot.
                if (null != _image.sprite)
                {
                    // Only the sprite is destroyed; the texture it was made from is left alone.
                    Destroy(_image.sprite);
                }
                _image.sprite = Sprite.Create(texture as Texture2D, 
                                              new Rect(0, 0, texture.width, texture.height), 
                                              new Vector2(0.5f, 0.5f));
                _image.color = NormalColor;
                ImgCenter.SetActive(false);
                ContentLayout.SetActive(true);
            }
        }
        public void BindVideo(Video video)
        {
            // A null video is ignored and the previous binding stays.
            if (video != null)
            {
                this._video = video;
                DurationText.text = Formatter.HourMinuteSecond(_video.DurationInMillisecond);
                this._ClampText();
                if (this._video.OnlineContent != null)
                {
                    // For online content ImageUrl is the online thumbnail URL; the texture found
                    // is passed on even if null, which keeps the loading look.
                    this.SetTexture(SpriteManager.Instance.GetTexture(this.ImageUrl));
                }
                else if (!string.IsNullOrEmpty(this._video.ThumbnailUrl))
                {
                    this.SetTexture(SpriteManager.Instance.GetTexture(this._video.ThumbnailUrl));
                }
                else
                {
                    // With neither URL, ImageUrl is the local path and its thumbnail is requested.
                    this.SetTexture(SpriteManager.Instance.GetTextureThumbnail(this.ImageUrl));
                }
                PlayDownloadStateBtn.BindVideo(video);
            }
        }

        private void _ClampText()
        {
            if (_video != null)
            { 
                // Example: a width of 240 gives 240 / 30 = 8 characters, so a 12-character name
                // shows its first 8. Widths under 30 give 0 characters.
                int clampCharNum = (int)(this._rectTransform.sizeDelta.x / this.WIDTH_PER_CHARACTER);
                if (!string.IsNullOrEmpty(_video.Name) && _video.Name.Length > clampCharNum)
                {
                    MainText.text = _video.Name.Substring(0, clampCharNum);
                }
                else
                {
                    MainText.text = _video.Name;
                }
            }
        }
    }
}
