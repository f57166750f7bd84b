/// <summary>
/// Named timers; bonus is the only one.
/// </summary>
public enum ETimer
{
	bonus
}
