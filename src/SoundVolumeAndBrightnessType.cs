/// <summary>
/// Selects volume or brightness as a byte; Count equals 2, the number of choices.
/// </summary>
public enum SoundVolumeAndBrightnessType : byte
{
	SoundVolume,
	Brightness,
	Count
}
