/*
 * Displays one local video entry: its name, its formatted duration and a thumbnail on a quad.
 * BindVideo stores the video and fills these in. The thumbnail comes from ThumbnailUrl when that
 * is set, otherwise from a thumbnail of the local file path. While the quad still shows
 * SpriteManager's default texture, Update keeps a loading image visible until SetTexture receives
 * a real texture.
 */
using Client.Controller;
using Client.UI.Data;
using Client.Util;

using UnityEngine;
using UnityEngine.UI;

namespace Client.UI.Extension
{
    public class LocalMovieItemUI : MonoBehaviour
    {
        private Video _video;
		
		private Renderer _quadRenderer;
		private Text _duration;
		private Text _name;
		private GameObject _loadingImageGo;
		
		public float RotateSpeed = 200;
		
		void Awake()
		{
			_quadRenderer = transform.Find("Quad").GetComponent<Renderer>();
			_name = transform.Find("Name").GetComponent<Text>();
			_duration = transform.Find("Duration").GetComponent<Text>();
			_loadingImageGo = transform.Find("LoadingImage").gameObject;
		}
		
		void Update()
		{
			// Checked every frame, so the loading image hides as soon as any caller replaces the
			// default texture and returns if it is set back.
			if(_quadRenderer.material.mainTexture == SpriteManager.Instance.DefaultTexture)
			{
				_loadingImageGo.SetActive(true);
			}
			else
			{
				_loadingImageGo.SetActive(false);
			}
		}

		public void BindVideo(Video video)
		{
			_video = video;
			
			_Refresh();
		}

		/// <summary>
		/// Returns false when no video is bound.
		/// </summary>
		public bool IsMatchUrl(string textureUrl)
		{
			return null != _video && _video.IsMatchUrl(textureUrl);
		}
		
		/// <summary>
		/// Returns an empty string when no video is bound.
		/// </summary>
		public string TexturePath
		{
			get
			{
				if (null != _video)
				{
					return _video.LocalPath;
				}
				else
				{
					return string.Empty;
				}
			}
		}
		
		public void SetTexture(Texture texture)
		{
			// A null texture falls back to the default, which also brings the loading image back.
			if (null == texture)
			{
				texture = SpriteManager.Instance.DefaultTexture;
			}
			LogUtil.LogWithPrefix(string.Format("SetTexture name: {0}, width: {1}, height: {2}.", texture.name, texture.width.ToString(), texture.height.ToString()));
			// Renderer.material gives this renderer its own material instance, so the texture
			// change affects only this item.
			_quadRenderer.material.mainTexture = texture;
		}
		
		private void _Refresh()
		{
			// Without a bound video this does nothing, and earlier texts and texture remain.
			if (null != _video)
			{
				_name.text = _video.Name;
				LogUtil.LogWithPrefix("_Refresh video.Name: " + _video.Name);
				
				_duration.text = Formatter.HourMinuteSecond(_video.DurationInMillisecond);
				
				if (null != _video)
				{
					if (!string.IsNullOrEmpty(_video.ThumbnailUrl))
					{
						SetTexture(SpriteManager.Instance.GetTexture(_video.ThumbnailUrl));
					}
					else 
					{
						SetTexture(SpriteManager.Instance.GetTextureThumbnail(TexturePath));
					}
				}
			}
		}
    }
}
