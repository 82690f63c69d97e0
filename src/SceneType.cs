/// <summary>
/// Build indexes of the scenes passed to AsyncSceneLoader.LoadScene.
/// </summary>
public class SceneType
{
	public const int SCENE_CINEMA = 1;
	public const int SCENE_CINEMA360 = 2;
	public const int SCENE_LAUNCHER = 3;
}
