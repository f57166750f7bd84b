/*
 * Sets a GameObject and all its descendants active or inactive, children first.
 */
using UnityEngine;

public class TransformTools
{
	public static void SetActiveRecursively(GameObject go, bool active)
	{
		for (int i = 0; i < go.transform.childCount; i++)
			SetActiveRecursively(go.transform.GetChild(i).gameObject, active);
		go.SetActive(active);
	}
}
