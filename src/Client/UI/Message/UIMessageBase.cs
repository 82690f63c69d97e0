namespace Client.UI.Message
{
	/// <summary>
	/// Base of the messages carried by UIMessageQueue.
	/// </summary>
	public class UIMessageBase
	{
	}
}
