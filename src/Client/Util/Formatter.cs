/*
 * Static helpers that turn numbers and names into display strings; HourMinuteSecond relies on
 * TwoDigit for zero padding.
 */
using System;
using UnityEngine;
using System.Text.RegularExpressions;

namespace Client.Util {

  public static class Formatter {

    private const int BASE_NUM = 1024;

    private static Regex regex = new Regex("^[0-9]*$");

    private static string[] Units = new string[] {
      "B",
      "KB",
      "MB",
      "GB",
      "TB",
    };

    public static string HourMinuteSecond(long milliseconds) {
      // Ticks are 100 ns each, so 3,725,000 ms prints 01:02:05, while 65,000 ms has no hour and
      // prints 01:05.
      var t = new TimeSpan(milliseconds * 10000);
      if (t.Hours >= 1) {
        return string.Format("{0}:{1}:{2}", TwoDigit(t.Hours), TwoDigit(t.Minutes), TwoDigit(t.Seconds));
      }
      else {
        return string.Format("{0}:{1}", TwoDigit(t.Minutes), TwoDigit(t.Seconds));
      }
    }

    public static string GetFileSizeString(long fileSize) {
      double size = fileSize;
      for (int i = 0; i < Units.Length; ++i) {
        // Divides by 1024 until the value drops below it, so 1536 becomes 1.5 and returns 1.50KB;
        // a size of 1024 TB or more runs out of units.
        if (size < BASE_NUM) {
          return string.Format("{0:F}", size) + Units[i];
        }
        size /= BASE_NUM;
      }
      return "Unknown Size";
    }

    public static string TwoDigit(int num) {
      if (num < 0)
        return "0";
      // Keeps only the last two digits, so 123 prints as 23.
      num = num % 100;
      if (num < 10) {
        return "0" + num.ToString();
      }
      else {
        return num.ToString();
      }
    }

    //视频排在最后一位是阿拉伯数字
    public static int NumPostfix(string name) {
      if (!string.IsNullOrEmpty(name)) {
        // Takes the last character's distance from '0', so "clip3" gives 3.
        return name[name.Length - 1] - '0';
      }
      return 0;
    }

    // percent 是 0~1 之间的值
    public static string ConvertPrecentString(float percent) {
      percent = Mathf.Clamp01(percent);
      // The cast truncates, so 0.999 shows as 99%.
      var val = (int)(percent * 100f);
      return string.Format("{0}%", val.ToString());
    }

    public static bool StringOnlyNum(string fileName) {
      if (!string.IsNullOrEmpty(fileName)) {
        return regex.IsMatch(fileName);
      }
      return false;
    }
  }	

}
