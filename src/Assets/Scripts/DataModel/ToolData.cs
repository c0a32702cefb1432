/// <summary>
/// Flags for tools chosen for a run; GainManager reads isUseClue.
/// </summary>
public class ToolData : Singleton<ToolData>
{
	public bool isUseFly;
	public bool isUseClue;
}
