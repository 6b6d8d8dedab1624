/*
 * On click, sets the target's SpringPosition goal and enables it, so the target slides toward
 * _moveTargetPosition.
 */
using UnityEngine;

public class BN_SpringPosition : MonoBehaviour {
    public GameObject _moveTarget;
    public Vector3 _moveTargetPosition;

    // Use this for initialization
	void Start () {
	
	}

    //============================== 함수 ===============
    void OnClick()
    {
        _moveTarget.GetComponent<SpringPosition>().target = _moveTargetPosition;
        _moveTarget.GetComponent<SpringPosition>().enabled = true;
    }
}
