/*
 * Forces the first camera found under this object to a 9:16 aspect.
 */
using UnityEngine;

public class Camera_Resolution : MonoBehaviour
{

	void Start () {

		Camera mainCamera = this.gameObject.GetComponentInChildren<Camera>();
		mainCamera.aspect = 0.5625f;
	}
}
