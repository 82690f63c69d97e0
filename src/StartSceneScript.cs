/*
 * Boots the start scene. Awake grabs the Android bridge singleton; Start registers a default
 * texture, recenters, locks and resets the camera, hides the reticle and loads the device videos.
 * ApplicationStart then reads the saved flags and loads the scene that matches the cinema mode.
 */
using Client.ByAndroid.Bridge;
using UnityEngine;
using UnityEngine.SceneManagement;
using Client.SDK;
using Client.UI.Common;

public class StartSceneScript : MonoBehaviour {

    private CallByAndroid _callByAndroidInstance;

    public static StartSceneScript Instance;
    public Texture2D defaultTexture;
    
	// Use this for initialization
	void Awake () {
        _callByAndroidInstance = CallByAndroid.Instance;
        Instance = this;
    }

    void Start()
    {
        Client.Controller.SpriteManager.Instance.AddTexture("default", defaultTexture);
        //Android启动的时候强制归零Camera相机，这样VR下有可能才是完全和手机重力传感器数值零一致。
        SDKAdapter.Instance.Recenter();
        SDKAdapter.Instance.LockCamera();
        SDKAdapter.Instance.ResetCameraRotation();
        SDKAdapter.Instance.ShowReticle(false);
        ApplicationModel.LoadVideosFromDevices();
    }
	
    public void ApplicationStart()
    {
        ApplicationModel.LoadLauncherSceneFlag();
        ApplicationModel.LoadSavedVideoType();
        // Outside launcher mode the video path comes from the intent, and a stream loads no scene
        // here; in launcher mode a scene is always loaded.
        if(!ApplicationModel.isLauncher) {
            ApplicationModel.getPathDataFromIntent();
            if(!ApplicationModel.VideoData.IsStream)
            {
                ApplicationModel.UpdateCinemaMode();
                ApplicationModel.LoadSceneByCinemaMode();
            }
        }
        else
        {
            ApplicationModel.UpdateCinemaMode();
            ApplicationModel.LoadSceneByCinemaMode();
        }
    }
}
