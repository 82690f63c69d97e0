using Client.ByAndroid.Bridge;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Client.UI.Model;
using Client.Util;

namespace Client.Controller
{
    public class SpriteManager
    {
        public static SpriteManager Instance = new SpriteManager();

        public Action<string, Texture> OnTextureLoaded;

        Queue<string> _toDownLoadSprites = new Queue<string>();

        Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

        /// <summary>
        /// Maps each video path to its texture key; "default" marks a video without its own
        /// thumbnail.
        /// </summary>
        Dictionary<string, string> _videoPathToTexturePath = new Dictionary<string, string>();

        public Texture DefaultTexture { get; private set; }

        Texture2D _blackTexture = Texture2D.blackTexture;

        readonly string _filePrefix = "file://";

        readonly string _defaultStr = "default";

        private SpriteManager()
        {
            this.DefaultTexture = _blackTexture;
        }

        public bool ContainTexturePath(string texturePath)
        {
            if (!string.IsNullOrEmpty(texturePath))
            {
                return _textures.ContainsKey(texturePath);
            }

            return false;
        }

        public Texture GetTexture(string url)
        {
            Texture tex = null;

            if (!string.IsNullOrEmpty(url) && !_textures.TryGetValue(url, out tex))
            {
                ImageDownloaderCoroutine.Instance.Enqueue(url);
            }

            return tex;
        }

        /// <summary>
        /// A mapping is added only once per video path, so repeated callbacks for the same video
        /// neither remap nor requeue it. An empty image path maps the video to "default" and, if
        /// that texture exists, announces it at once.
        /// </summary>
        public void OnTextureThumbnailCallBack(string videoPath, AndroidJavaObject dataObj)
        {
            if (dataObj != null)
            {
                string strImageLocalPath = dataObj.Call<string>("getImageLocalPath");
                if(!string.IsNullOrEmpty(strImageLocalPath))
                {
                    string texturePath = _filePrefix + strImageLocalPath;
                    LogUtil.LogWithPrefix("OnTextureThumbnailCallBack:" + texturePath);
                    if (!_videoPathToTexturePath.ContainsKey(videoPath))
                    {
                        _videoPathToTexturePath.Add(videoPath, texturePath);
                        ImageDownloaderCoroutine.Instance.Enqueue(texturePath);
                    }
                }
                else {
                    _videoPathToTexturePath[videoPath] = _defaultStr;
                    Texture tex = null;
                    if (_textures.TryGetValue(_defaultStr, out tex) && OnTextureLoaded != null)
                    {
                        OnTextureLoaded(_defaultStr, tex);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the thumbnail only when both the mapping and the texture are present; otherwise
        /// it asks Android again and returns null.
        /// </summary>
        public Texture GetTextureThumbnail(string videoPath)
        {
            Texture tex = null;

            if (!string.IsNullOrEmpty(videoPath))
            {
                string texturePath = string.Empty;
                if (_videoPathToTexturePath.TryGetValue(videoPath, out texturePath))
                {
                    if (_textures.TryGetValue(texturePath, out tex))
                    {
                        return tex;
                    }
                    else {
                        UnityAndroidBridge.LoadVideoThumbnail(videoPath);
                    }
                }
                else
                {
                    UnityAndroidBridge.LoadVideoThumbnail(videoPath);
                }
            }
            return tex;
        }

        /// <summary>
        /// The first texture stored for a URL wins, and later adds are ignored. A null texture is
        /// replaced by the "default" entry, or stored as null when there is none.
        /// </summary>
        public void AddTexture(string url,Texture texture)
        {
            if (!string.IsNullOrEmpty(url))
            {
                LogUtil.LogWithPrefix("url:" + url+" AddTexture In SpriteManager!");
                if (!_textures.ContainsKey(url))
                {
                    if (null == texture) {
                        _textures.TryGetValue(_defaultStr, out texture);
                    }
                    _textures.Add(url, texture);
                    if (OnTextureLoaded != null)
                    {
                        OnTextureLoaded(url, texture);
                    }
                }
            }
        }

        /// <summary>
        /// Returns string.Empty for an empty videoPath but null for an unmapped one, because
        /// TryGetValue overwrites path on a miss.
        /// </summary>
        public string GetTexturePath(string videoPath)
        {
            string path = string.Empty;

            if (!string.IsNullOrEmpty(videoPath))
            {
                _videoPathToTexturePath.TryGetValue(videoPath, out path);
            }

            return path;
        }
    }
}
