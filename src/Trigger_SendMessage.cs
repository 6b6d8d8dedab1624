/*
 * Forwards _message, with the entering GameObject as argument, to a target, only for colliders
 * whose tag equals _triggerTag.
 */
using UnityEngine;

public class Trigger_SendMessage : MonoBehaviour
{
	public GameObject	_sendMessageTarget;
	public string		_message;
	public string		_triggerTag;

	// Use this for initialization
	void Start ( )
	{
	}

	void OnTriggerEnter ( Collider other )
	{
		if ( other.gameObject.CompareTag ( _triggerTag ) )
		{
			_sendMessageTarget.SendMessage ( _message, other.gameObject );
		}
	}
}
