/*
 * Accumulates play time in seconds and, on SynchronizeMediaPlayingTime, sends it as whole
 * milliseconds through UnityAndroidBridge.RecordCalculate, then zeroes it so each report covers
 * only the time since the previous one.
 */
using UnityEngine;
using Client.ByAndroid.Bridge;

namespace Client.Util {
  public static class Statistics {
    /// 播放器当前已经稳定播放的时间
    private static float _mediaPlayingCounter = 0;

    public static void RecordMediaPlayingTime(float deltaTime) {
      _mediaPlayingCounter += deltaTime;
    }

    /// 把播放器的播放时间统计到本地的日志统计, 单位毫秒
    public static void SynchronizeMediaPlayingTime() {
      long playingMilliseconds = (long)(_mediaPlayingCounter * 1000);
      UnityAndroidBridge.RecordCalculate(Constants.CATEGORY_OVERVIEW, Constants.KEY_VR_PLAYER_ALL, playingMilliseconds);
      _mediaPlayingCounter = 0;
    }
  }
}
