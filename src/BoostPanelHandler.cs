/*
 * Exposes an Inspector-set array of NGUI cost labels; its Start and Update bodies are empty.
 */
using UnityEngine;

public class BoostPanelHandler : MonoBehaviour
{
	public UILabel[] labelsCost;

	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
}
