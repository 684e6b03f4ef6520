/*
 * Registers itself as H and, if no Global exists yet, creates a GLOBAL object holding one and an
 * AudioListener.
 */
using UnityEngine;

public class scn_base : MonoBehaviour {
	
	public static scn_base H;

	public void Awake()
	{
		H = this;

		if (Global.H == null)
		{
			GameObject go = new GameObject("GLOBAL",typeof(Global));
			go.AddComponent<AudioListener>();
		}
	}
}
