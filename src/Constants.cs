/*
 * Holds an application-wide color and the category and key strings passed to UnityAndroidBridge
 * for statistics; every field is public static and not readonly, so assigning one changes it for
 * all readers.
 */
using UnityEngine;

/// <summary>
/// 应用程序全局的常量定义
/// </summary>
public static class Constants {

  /// <summary>
  /// Components are divided by 255 as floats, giving the color whose 0–255 channels are 23, 130 and
  /// 221.
  /// </summary>
  public static Color V1C_BLUE = new Color(23f / 255, 130f / 255, 221f / 255);

  // 统计日志的种类
  public static string CATEGORY_OVERVIEW = "category_overview";

  // 统计日志的key
  public static string KEY_VR_PLAYER_ALL = "vr_player_all";
  public static string KEY_WARNINGUI_CLICK = "vr_warning_ui_click";

  // 统计日志的种类
  public static string CATEGORY_PLAYER = "category_player";

  // 统计日志的key
  public static string KEY_PLAYMOD_SQ = "playmod_sq";
  /// <summary>
  /// Each playback-mode key's value matches its field name in lower case, without the KEY_ prefix.
  /// </summary>
  public static string KEY_PLAYMOD_180 = "playmod_180";
  public static string KEY_PLAYMOD_360 = "playmod_360";

  public static string KEY_PLAYMOD_SQ_LR = "playmod_sq_lr";
  public static string KEY_PLAYMOD_SQ_UD = "playmod_sq_ud";

  public static string KEY_PLAYMOD_180_LR = "playmod_180_lr";
  public static string KEY_PLAYMOD_180_UD = "playmod_180_ud";

  public static string KEY_PLAYMOD_360_LR = "playmod_360_lr";
  public static string KEY_PLAYMOD_360_UD = "playmod_360_ud";

  // 播放器按钮点击的统计
  public static string KEY_PLAYER_LIST_BTN = "key_player_list_btn";
  /// <summary>
  /// Button keys keep the key_ prefix in their values, unlike the playback-mode keys.
  /// </summary>
  public static string KEY_PLAYER_VOL_UP_BTN = "key_player_vol_up_btn";
  public static string KEY_PLAYER_VOL_DOWN_BTN = "key_player_vol_down_btn";
  public static string KEY_PLAYER_RELOC_BTN = "key_player_reloc_btn";
  public static string KEY_PLAYER_LOCK_BTN = "key_player_lock_btn";
  /// <summary>
  /// The field name ends in _BT while its value ends in _btn, so search for the value as well as
  /// the name.
  /// </summary>
  public static string KEY_PLAYER_BGP_OFF_BT = "key_player_bgp_off_btn";
  public static string KEY_PLAYER_SETTING_BTN = "key_player_setting_btn";
  public static string KEY_PLAYER_BRI_BTN = "key_player_bri_btn";
  public static string KEY_PLAYER_BACK_BTN = "key_player_back_btn";
  public static string KEY_PLAYER_PAUSE_BTN = "key_player_pause_btn";
  // 播放器快进进退的统计
  public static string KEY_PLAYER_FF_MOVE = "key_player_ff_move"; // 快进统计
  public static string KEY_PLAYER_REW_MOVE = "key_player_rew_move"; // 快退统计
  // 播放模式统计
  public static string KEY_PLAYMOD_PCT = "playmod_pct";

  // 统计日志的种类
  public static string CATEGORY_USER_ACTION = "category_user_action";

  // 统计日志的key
  public static string KEY_USER_PLAY_LOCAL = "user_play_local";
  public static string KEY_USER_PLAY_ONLINE = "user_play_online";
  public static string KEY_USER_PLAY_OTHER = "user_play_other";
  public static string KEY_USER_LOCAL_VIDEO = "user_local_video";
  public static string KEY_USER_NETWORK = "user_network";

  /// <summary>
  /// A category and a key go together in each report; Statistics, for example, sends
  /// CATEGORY_OVERVIEW with KEY_VR_PLAYER_ALL.
  /// </summary>
  public static string CATEGORY_VIDEO = "category_video"; // 网络视频的分类统计
  public static string KEY_PLAY_VIA_VR = "play_via_vr";
  public static string KEY_PLAY_COUNT = "play_count";
  public static string KEY_TIME_VIDEO_PLAY = "time_video_play";
  public static string KEY_VIDEO_REPLAY = "video_replay";
  /// <summary>
  /// This value starts with stat_count_ instead of following its field name.
  /// </summary>
  public static string KEY_VIDEO_DOWNLOAD = "stat_count_video_download";

  public static string CATEGORY_VIDEO_ZONE = "category_video_zone"; // 网络视频专区统计
  public static string KEY_ZONE_PLAY_XXX = "zone_play_xxx";
}
