/*
 * Picks a status icon from UnityAndroidBridge's network state, checked in Start and then about
 * once a second: no network, mobile data, or a Wi-Fi grade mapped to one of five signal sprites,
 * all loaded from Resources in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using Client.ByAndroid.Bridge;

public class WifiSignal : MonoBehaviour {

  private Image imgWifi;
  private Sprite wifi0;
  private Sprite wifi1;
  private Sprite wifi2;
  private Sprite wifi3;
  private Sprite wifi4;
  private Sprite noSignal;
  private Sprite mobile;

  private Client.Util.Counter updateCounter = new Client.Util.Counter(1);

  void Awake() {
    imgWifi = GetComponent<Image>();

    string path = "StatusBar/";
    wifi0 = Resources.Load<Sprite>(path + "bar_wifi_signal_no");
    wifi1 = Resources.Load<Sprite>(path + "bar_wifi_signal_1");
    wifi2 = Resources.Load<Sprite>(path + "bar_wifi_signal_2");
    wifi3 = Resources.Load<Sprite>(path + "bar_wifi_signal_3");
    wifi4 = Resources.Load<Sprite>(path + "bar_wifi_signal_4");
    noSignal = Resources.Load<Sprite>(path + "bar_internet_no");
    mobile = Resources.Load<Sprite>(path + "bar_internet");
  }

  void Start() {
    updateWifiState();
  }

  void Update(){
	float deltatime = Time.deltaTime;
	if (updateCounter.Increase(deltatime)) {
		updateWifiState();
		// Resetting after the check drops any overshoot, so after a 1.02 s tick the next second is
		// counted from zero.
		updateCounter.Reset();
	}
  }

  void updateWifiState(){
    if (!UnityAndroidBridge.HasNetwork()) {
      imgWifi.sprite = noSignal;
    }
    else if(!UnityAndroidBridge.IsWifiNetwork()){
      imgWifi.sprite = mobile;
    }
    else{
      int grade = UnityAndroidBridge.getWIFIRssiGrade();
      // Lower grades mean more bars: 1 shows wifi4 and 4 shows wifi1, while 5 and any other value
      // show wifi0.
      switch (grade) {
      case 1:
        imgWifi.sprite = wifi4;
        break;
      case 2:
        imgWifi.sprite = wifi3;
        break;
      case 3:
        imgWifi.sprite = wifi2;
        break;
      case 4:
        imgWifi.sprite = wifi1;
        break;
      case 5:
        imgWifi.sprite = wifi0;
        break;
      default:
        imgWifi.sprite = wifi0;
        break;
      }
    }
  }
}
