/// <summary>
/// Turning directions, with None as the first and default value.
/// </summary>
public enum ERotateDirection
{
	None,
	Down,
	Up,
	Left,
	Right
}
