/// <summary>
/// Four constant error codes, 14 to 17, for connection and login failures.
/// </summary>
public class GetWWW
{
	public const int LINK_LOST_ERR = 14;
	public const int LINK_ERR = 15;
	public const int LINK_TIMEOUT_ERR = 16;
	public const int LOGIN_ERR = 17;
}
