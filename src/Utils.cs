/// <summary>
/// Holds a single static debug flag, false until set.
/// </summary>
public class Utils
{
	public static bool debug;
}
