/// <summary>
/// Screens to load; the name picks the prefab, so slots loads prefabs/slots.
/// </summary>
public enum EScreen
{
	invalid,
	slots,
	match3
}
