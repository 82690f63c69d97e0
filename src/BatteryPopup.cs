/*
 * Each time the popup is enabled, its text is rewritten as a battery label line followed by the
 * current percent.
 */
using Client.ByAndroid.Bridge;
using UnityEngine;
using UnityEngine.UI;

public class BatteryPopup : MonoBehaviour {

    private Text _PopupText;

    void Awake()
    {
        _PopupText = GetComponent<Text>();
    }

    void OnEnable()
    {
        int currentPercentValue = UnityAndroidBridge.getCurrentAvaliableBattery(); 
        _PopupText.text = "手机电量\n" + currentPercentValue + "%";
    }

}
