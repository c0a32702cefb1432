public class MSG_TYPE
{
	public const int CONNECT_FAIL = 14;
}
