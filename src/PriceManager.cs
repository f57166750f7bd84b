/// <summary>
/// Holds no members or state.
/// </summary>
public class PriceManager
{
}
