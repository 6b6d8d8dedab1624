/*
 * Keeps one SystemStateMgr across scene loads, holding _isInfiniteDungeon; any later copy destroys
 * its own GameObject in Awake.
 */
using UnityEngine;

public class SystemStateMgr : MonoBehaviour
{

	public static SystemStateMgr _systemStateMgr;
	public bool			_isInfiniteDungeon;

	void Awake()
	{
		if ( _systemStateMgr != null && _systemStateMgr != this )
		{
			Destroy ( gameObject );
		}
		else
		{
			DontDestroyOnLoad ( transform.gameObject );
			_systemStateMgr = this;
		}
	}

	void Start()
	{
	}
}
