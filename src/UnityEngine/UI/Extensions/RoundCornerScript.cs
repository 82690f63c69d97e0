/*
 * Rounds the corners of a UI Graphic. It gives the Graphic a new material on the "UI
 * Extensions/RoundCornerShader" shader and sets the rect's aspect ratio, radius and edge width on
 * it every frame, in edit mode as well. Without a Graphic, no material is made and the script
 * stays idle.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;

namespace UnityEngine.UI.Extensions
{
	[UnityEngine.AddComponentMenu("UI/Effects/Extensions/RoundCornerScript")]
	[ExecuteInEditMode]
	public class RoundCornerScript : MonoBehaviour
	{
		private Material mat;

		public float Radius = 0.1f;
		public float AntiLen = 0.01f;
		
		private float _Scale = 1.0f;
		private RectTransform myRect;
		private bool MaterialNotSupported;

		void Awake()
		{
			myRect = GetComponent<RectTransform>();
			if(GetComponent<Graphic>() != null)
			{
				mat = new Material(Shader.Find("UI Extensions/RoundCornerShader"));
				GetComponent<Graphic>().material = mat;
			}
			
			MaterialNotSupported = (mat == null);
		}
		
		void Update()
		{
			SetMask();
		}

		void SetMask()
		{
			if (MaterialNotSupported)
			{
				return;
			}
			
			// A 200 by 100 rect gives _Scale 2; a zero height gives an infinite or NaN value.
			_Scale = myRect.rect.width / myRect.rect.height;
			mat.SetFloat("_Scale", _Scale);
			mat.SetFloat("_Radius", Radius);
			mat.SetFloat("_AntiLen", AntiLen);
		}
	}
	
}
