/// <summary>
/// Resource kinds; atlas makes ResourcesDownloader return the prefab's UIAtlas.
/// </summary>
public enum EResourceType
{
	atlas
}
