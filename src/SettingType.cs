/// <summary>
/// Byte-sized setting actions; Count equals 4, the number of actions listed before it.
/// </summary>
public enum SettingType : byte
{
	SilenceMode,
	ScreenShot,
	RePosition,
	InvokeCamera,
	Count
};
