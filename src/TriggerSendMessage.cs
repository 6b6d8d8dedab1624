/*
 * Sends a fixed message to a target whenever any collider enters the trigger, and can then stop,
 * move away and destroy the entering object.
 */
using UnityEngine;
using System.Collections;

public class TriggerSendMessage : MonoBehaviour
{
	public GameObject	_messageTarget;
	public string		_message;
	public bool			_isDestroy;
	public float		_delayDestroyTime;

	// Use this for initialization
	void Start ( )
	{
	
	}

	void OnTriggerEnter ( Collider other )
	{
		_messageTarget.SendMessage ( _message );

		if ( _isDestroy )
			StartCoroutine ( DelayDestroy ( other ) );
	}

	IEnumerator DelayDestroy ( Collider other )
	{
		other.SendMessage ( "StopMove" );
		yield return new WaitForSeconds ( _delayDestroyTime );
		// Moves the object out of view one second before Destroy.
		other.gameObject.transform.localPosition	=	new Vector3 ( 0.0f, 1000.0f, 1000.0f );
		yield return new WaitForSeconds ( 1.0f );

		Destroy( other.gameObject );
	}
}
