/*
 * Holds a mark type, a target NGUI sprite and a parent transform, all set in the Inspector.
 */
using UnityEngine;
using System.Reflection;

[Obfuscation(Exclude = true)]
public class ExtraMarkAnimationPosition : MonoBehaviour
{
	public EExtraMarkType mark_type;
	public UISprite target_sprite;
	public Transform parent_sprite;
	
	void Awake() {

	}
}
