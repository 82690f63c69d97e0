/// <summary>
/// Event codes in declaration order, so InitRenderThread is 0 and QuitRenderThread is 10.
/// </summary>
public enum PluginEvents
{
	InitRenderThread,
	Pause,
	Resume,
	LeftEyeEndFrame,
	RightEyeEndFrame,
	TimeWarp,
	PlatformUI,
	PlatformUIConfirmQuit,
	ResetVrModeParams,
	PlatformUITutorial,
	QuitRenderThread,
};
