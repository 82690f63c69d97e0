/*
 * Shows the local time as four digit sprites on the first four child Images, loading the ten digit
 * sprites in Awake, drawing in Start, then redrawing about once a second through a Counter.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimeStatusNew : MonoBehaviour {

  private List<Image> _TimeImgs;
  private Sprite[] _NumSprites;
  private string _CurrTime = string.Empty;

  private Client.Util.Counter updateCounter = new Client.Util.Counter(1);

  void Awake() {
    _NumSprites = new Sprite[10];
    string path = "StatusBar/";
    for (int i = 0; i < 10; ++i) {
      _NumSprites[i] = Resources.Load<Sprite>(path + "time_num" + i);
    }

    _TimeImgs = new List<Image>();
    for (int i = 0; i < 4; ++i) {
      _TimeImgs.Add(transform.GetChild(i).GetComponent<Image>());
    }
  }

  void Start() {
    _UpdateTimeByString();
  }

  void _UpdateTimeByString() {
    DateTime time = DateTime.Now;
    // HHmm is 24-hour with leading zeros, so 09:05 gives "0905", always four characters for the
    // four images.
    var timeStr = string.Format("{0:HHmm}", time);

    // Sprites are reassigned only when the minute text changes.
    if (_CurrTime.Equals(timeStr) == false) {
      _CurrTime = timeStr;
      for (int i = 0; i < _CurrTime.Length; ++i) {
        int digit = _CurrTime[i] - '0';
        _TimeImgs[i].sprite = _NumSprites[digit];
      }
    }
  }

  void Update(){
	float deltatime = Time.deltaTime;
	if (updateCounter.Increase(deltatime)) {
		_UpdateTimeByString();
		updateCounter.Reset();
	}
  }
}
