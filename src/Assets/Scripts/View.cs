public class View
{
	public const int API = 11;
	public const int NO = 1;
	public const string MSG = "MsgView";
}
