/*
 * Downloads queued image URLs with at most five running at once and hands each result to
 * SpriteManager.AddTexture, passing null on failure. Enqueue only queues; Update starts at most
 * one download per frame and skips URLs already cached. Each coroutine raises and lowers the
 * running count. The instance survives scene loads and is reached through Instance, which Awake
 * sets.
 */
using UnityEngine;
using System.Collections;
using Client.Util;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Client.Controller
{
    public class ImageDownloaderCoroutine : MonoBehaviour
    {

        private const int MAX_COROUTINE_NUM = 5;
        public static ImageDownloaderCoroutine Instance { get; private set; }

        private int _currentCoroutineNum = 0;
        private Queue<string> _imageUrlQueue = new Queue<string>();

        private void Awake()
        {
            GameObject.DontDestroyOnLoad(this.gameObject);
            Instance = this;
        }

        // Update is called once per frame
        void Update()
        {
            // A URL that is already cached is dropped, and that frame starts nothing.
            if (_currentCoroutineNum < MAX_COROUTINE_NUM && _imageUrlQueue.Count > 0)
            {
                string imagePath = _imageUrlQueue.Dequeue();                
                if (!SpriteManager.Instance.ContainTexturePath(imagePath))
                {
                    StartCoroutine(_DownloadImage(imagePath));
                }
            }
        }

        private IEnumerator _DownloadImage(string imageUrl)
        {
            LogUtil.LogWithPrefix("Start DownloadImage:" + imageUrl);

            // Incremented before the first yield, so the download counts as running as soon as
            // StartCoroutine returns; every exit below decrements it once.
            _currentCoroutineNum++;
            WWW www = new WWW(imageUrl);

            if (www == null)
            {
                LogUtil.LogWithPrefix("www create failed, imageUrl: " + imageUrl);

                _currentCoroutineNum--;
                SpriteManager.Instance.AddTexture(imageUrl, null);
                yield break;
            }

            yield return www;
            if (www == null)
            {
                LogUtil.LogWithPrefix("www is null after yield, imageUrl: " + imageUrl);
                if (!string.IsNullOrEmpty(www.error))
                {
                    LogUtil.LogWithPrefix("www.error: " + www.error + ", imageUrl: " + imageUrl);
                }

                SpriteManager.Instance.AddTexture(imageUrl, null);
                _currentCoroutineNum -= 1;
                yield break;
            }

            // Each read of www.texture makes a new texture, so it is read once.
            Texture2D texture = www.texture;            
            www.Dispose();
            // An 8x8 result is treated as a failed image: it is destroyed and the URL is cached
            // with the fallback instead.
            if (texture.width == 8 && texture.height == 8)
            {
                Destroy(texture);
                SpriteManager.Instance.AddTexture(imageUrl, null);
                _currentCoroutineNum -= 1;
                yield break;
            }

            SpriteManager.Instance.AddTexture(imageUrl, texture);
            _currentCoroutineNum--;
        }

        public void Enqueue(string imageUrl)
        {
            LogUtil.LogWithPrefix("ImageDownloaderCoroutine Enqueue:" + imageUrl);

            if (!string.IsNullOrEmpty(imageUrl))
            {
                _imageUrlQueue.Enqueue(imageUrl);
            }

        }
    }
}
