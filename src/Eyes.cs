/// <summary>
/// Eye indices: Center is -1, so Left is 0, Right 1 and Count 2.
/// </summary>
public enum Eyes
{
	Center = -1,
	Left,
	Right,
	Count
};
