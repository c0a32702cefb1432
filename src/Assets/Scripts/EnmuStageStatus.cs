/// <summary>
/// Numbers two stage states: complete as 1 and clear as 2.
/// </summary>
public enum EnmuStageStatus
{
	complete = 1,
	clear = 2
}
