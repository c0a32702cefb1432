/// <summary>
/// Shared constants naming the loading and check message codes and the message view.
/// </summary>
public class View
{
	public const int API = GameData.MSG_LOADING;
	public const int NO = GameData.MSG_CHECK;
	public const string MSG = "MsgView";
}
