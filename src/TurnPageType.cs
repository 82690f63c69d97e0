/// <summary>
/// Page direction as a byte, Prev 0 and Next 1; Count equals 2.
/// </summary>
public enum TurnPageType : byte
{
	Prev,
	Next,
	Count
}
