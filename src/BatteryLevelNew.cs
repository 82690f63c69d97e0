/*
 * Shows the phone's battery level as the fill of an inner image. It reads the level once at start,
 * then reads it again from the Android bridge whenever the counter reports true, and only touches
 * the image when the value has changed.
 */
using Client.ByAndroid.Bridge;
using Client.Util;
using UnityEngine;
using UnityEngine.UI;

public class BatteryLevelNew : MonoBehaviour {

    private Image _imgInner;

    Counter updateCounter = new Counter(1.0f);  
    // Use this for initialization
    void Awake()
    {
        _imgInner = transform.Find("ImgBattery/ImgInner").GetComponent<Image>();
    }

    void Start ()
    {
        int currentPercentValue = UnityAndroidBridge.getCurrentAvaliableBattery();
        // Float division maps the percent to the 0..1 fill range, so 73 gives 0.73; integer
        // division would give 0.
        _imgInner.fillAmount = currentPercentValue / 100.0f;
        _imgInner.SetAllDirty();
    }
	
	// Update is called once per frame
	void Update ()
	{
	    if (updateCounter.Increase(Time.deltaTime))
        {
	        int currentPercentValue = UnityAndroidBridge.getCurrentAvaliableBattery();
	        float updateValue = currentPercentValue/100.0f;
	        if (_imgInner.fillAmount != updateValue)
	        {
	            _imgInner.fillAmount = updateValue;
	            _imgInner.SetAllDirty();
	        }

	        updateCounter.Reset();
	    }
	}
}
