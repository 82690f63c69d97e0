/*
 * Toggles the home scene's "sphere" object with a pair of buttons. Off is shown while the light is
 * on, and On is shown while it is off. The sphere is looked up in Start only in the home scene, so
 * elsewhere the clicks change nothing, though Off still records a count.
 */
using Client.Util;
using Client.ByAndroid.Bridge;

using UnityEngine;
using UnityEngine.UI;

namespace Client.UI.Extension
{
	public class LightStateBtn : MonoBehaviour
	{
		private Button _lightOnBtn;
		private Button _lightOffBtn;
		private bool _isLightOn = true;

		private GameObject _sphereGameObject;

		void Awake()
		{
			_lightOnBtn = transform.Find("LightOnBtn").GetComponent<Button>();
			_lightOffBtn = transform.FindChild("LightOffBtn").GetComponent<Button>();
			
			_lightOnBtn.onClick.AddListener(_OnClickLightOnButton);
			_lightOffBtn.onClick.AddListener(_OnClickLightOffButton);
		}

		void Start()
		{
			if(SceneUtil.IsHomeScene)
			{
				_sphereGameObject = GameObject.Find("sphere");
			}
		}

		void OnEnable()
		{
			_RefreshButtonState();
		}

		private void _OnClickLightOnButton()
		{
			if(null != _sphereGameObject)
			{
				_sphereGameObject.SetActive(true);
				// The flag is flipped rather than set. It stays in step with the sphere because
				// each button is visible in only one state.
				_isLightOn = !_isLightOn;
				_RefreshButtonState();
			}
		}
		
		private void _OnClickLightOffButton()
		{
			UnityAndroidBridge.RecordCount(Constants.CATEGORY_PLAYER, Constants.KEY_PLAYER_BGP_OFF_BT);
			
			if(null != _sphereGameObject)
			{
				_sphereGameObject.SetActive(false);
				_isLightOn = !_isLightOn;
				_RefreshButtonState();
			}
		}

		private void _RefreshButtonState()
		{
			_lightOffBtn.gameObject.SetActive(_isLightOn);
			_lightOnBtn.gameObject.SetActive(!_isLightOn);
		}
	}
}
