/// <summary>
/// Byte-sized notification kinds; the trailing Count equals 4, the number of real kinds.
/// </summary>
public enum NotificationType : byte
{
	WeChat,
	PhoneCall,
	PhoneMsg,
	Email,
	Count
};
