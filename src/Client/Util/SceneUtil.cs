/*
 * Reports which scene is active by comparing the active scene's name with three fixed names; the
 * match is exact and case-sensitive, so a renamed scene makes its property return false.
 */
using UnityEngine.SceneManagement;

namespace Client.Util {

  public static class SceneUtil {

    static readonly string LAUNCHER_NAME = "launcher1";
    static readonly string SCENE360_NAME = "MoviePlayer360Stereo";
    static readonly string HOME_NAME = "home1";

    public static bool IsLauncher {
      get { return SceneManager.GetActiveScene().name == LAUNCHER_NAME; }
    }

    public static bool Is360Scene {
      get { return SceneManager.GetActiveScene().name == SCENE360_NAME; }
    }

    public static bool IsHomeScene {
      get { return SceneManager.GetActiveScene().name == HOME_NAME; }
    }
  }
}
