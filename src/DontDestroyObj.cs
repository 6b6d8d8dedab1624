/*
 * Keeps this GameObject alive across scene loads from its Awake onward.
 */
using UnityEngine;

public class DontDestroyObj : MonoBehaviour
{

	void Awake ()
	{
		DontDestroyOnLoad (transform.gameObject);
	}
}
