/// <summary>
/// Kinds of extra mark; scatter prizes and purchases are counted under cherry.
/// </summary>
public enum EExtraMarkType
{
	mark,
	bonus,
	cherry,
	wild,
	bar
}
