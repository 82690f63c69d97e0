/*
 * When enabled, checks the network once through UnityAndroidBridge and shows one of three
 * messages: no connection, mobile data or Wi-Fi; only mobile data uses WarningColor, and the
 * others use NormalColor, for both the text and the outline.
 */
using UnityEngine;
using UnityEngine.UI;
using Client.ByAndroid.Bridge;

public class WifiPopup : MonoBehaviour {

  private Text _PopupText;
  private Outline _PopupOutline;

  public Color WarningColor = Color.yellow;
  public Color NormalColor = Color.white;

  void Awake() {
    _PopupText = GetComponent<Text>();
    _PopupOutline = GetComponent<Outline>();
  }

  void OnEnable() {
    if (!UnityAndroidBridge.HasNetwork()) {
      _PopupText.text = "无网络连接";
      _PopupText.color = NormalColor;
      // Only r, g and b are copied, so the outline keeps its own alpha.
      Color c = _PopupOutline.effectColor;
      c.r = NormalColor.r;
      c.g = NormalColor.g;
      c.b = NormalColor.b;
      _PopupOutline.effectColor = c;
    }
    else if(!UnityAndroidBridge.IsWifiNetwork()){
      _PopupText.text = "正在使用\n数据流量";
      _PopupText.color = WarningColor;
      Color c = _PopupOutline.effectColor;
      c.r = WarningColor.r;
      c.g = WarningColor.g;
      c.b = WarningColor.b;
      _PopupOutline.effectColor = c;
    }
    else{
      _PopupText.text = "已连接到\nWifi网络";
      _PopupText.color = NormalColor;
      Color c = _PopupOutline.effectColor;
      c.r = NormalColor.r;
      c.g = NormalColor.g;
      c.b = NormalColor.b;
      _PopupOutline.effectColor = c;
    }
  }
}
