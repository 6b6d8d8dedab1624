/*
 * Destroys its own GameObject once _delayTime seconds of scaled game time have passed after Start.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroy : MonoBehaviour {
	public float _delayTime;

	// Use this for initialization
	void Start () {
        StartCoroutine(AutoDestroyStart());
	}
	
	IEnumerator AutoDestroyStart () {
        yield return new WaitForSeconds(_delayTime);
        GameObject.Destroy(gameObject);
	}
}
