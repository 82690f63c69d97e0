/*
 * Bridges Java-side events into Unity through a lazily created singleton component. It registers
 * nine AndroidJavaProxy callback objects with a static Java class, and OnDestroy unregisters the
 * same nine by passing null. Those callbacks, and showToast, turn each event into a message placed
 * on MessageQueue. Callers should go through Instance, because that getter is the only place the
 * callbacks get registered.
 */
using Client.ByAndroid.CallBack;
using Client.ByAndroid.Message;
using Client.Util;
using UnityEngine;


public class CallByAndroid : MonoBehaviour {

    private const string PREFIX = "Tovan: ";

    /// <summary>
    /// Cached singleton, set on the first Instance access from either an existing scene object or a
    /// newly created one.
    /// </summary>
    private static CallByAndroid _instance;

    /// <summary>
    /// Clears each of the nine registrations that Instance made by passing null to the same Java
    /// setters.
    /// </summary>
    void OnDestroy()
    {
        AndroidJavaClass UnityCallbackClass = new AndroidJavaClass("com.mi.dlabs.vr.bridgeforunity.callback.UnityCallback");

        UnityCallbackClass.CallStatic("setImageLoadCallback", null);
        UnityCallbackClass.CallStatic("setContentCallback", null);
        UnityCallbackClass.CallStatic("setDownloadListCallback", null);
        UnityCallbackClass.CallStatic("setStreamUrlLoadCallback", null);
        UnityCallbackClass.CallStatic("setLocaVideolLoadCallback", null);
        UnityCallbackClass.CallStatic("setLocaVideolScanCallback", null);
        UnityCallbackClass.CallStatic("setSetBrightnessCallback", null);
        UnityCallbackClass.CallStatic("setNetworkChangeCallback", null);
        UnityCallbackClass.CallStatic("setPlayerControlCallback", null);
        LogUtil.LogWithPrefix("CallByAndroid OnDestroy!", PREFIX);
    }

    public static CallByAndroid Instance
    {
        get
        {
            if (_instance == null)
            {
                // An instance already in the scene is reused as is, and in that case no callbacks
                // are registered with Java.
                _instance = FindObjectOfType(typeof(CallByAndroid)) as CallByAndroid;
                if (_instance == null)
                {
                    GameObject go = new GameObject("CallbackGameObject");
                    // Keeps the host object alive across scene loads, so a scene change does not
                    // run OnDestroy and clear the registrations.
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<CallByAndroid>();
                    LogUtil.LogWithPrefix("Begin Create CallByAndroid!", PREFIX);

                    AndroidJavaClass UnityCallbackClass = new AndroidJavaClass("com.mi.dlabs.vr.bridgeforunity.callback.UnityCallback");
                    UnityCallbackClass.CallStatic("setImageLoadCallback", new ImageLoadCallback());
                    UnityCallbackClass.CallStatic("setContentCallback", new ContentLoadCallback());
                    UnityCallbackClass.CallStatic("setDownloadListCallback", new DownloadCallback());
                    UnityCallbackClass.CallStatic("setStreamUrlLoadCallback", new StreamUrlLoadCallback());
                    UnityCallbackClass.CallStatic("setLocaVideolLoadCallback", new LocalVideoLoadCallback());
                    UnityCallbackClass.CallStatic("setLocaVideolScanCallback", new LocalVideoScanCallback());
                    UnityCallbackClass.CallStatic("setSetBrightnessCallback", new BrightnessCallback());
                    UnityCallbackClass.CallStatic("setNetworkChangeCallback", new NetworkChangeCallback());
                    UnityCallbackClass.CallStatic("setPlayerControlCallback", new PlayerControlCallback());
                    LogUtil.LogWithPrefix("Create CallByAndroid Finished!", PREFIX);
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// Sends the text down the same MessageQueue path the Java callbacks use, under the name
    /// showToast and with no Java object attached.
    /// </summary>
    public void showToast(string msg)
    {
        MessageQueue.Enqueue(new BaseMessage("showToast", msg, null));
    }

}
