/*
 * Sets _targetObj active or inactive on each click, depending on _isOn.
 */
using UnityEngine;

public class BN_ObjSetActive : MonoBehaviour {
    public GameObject _targetObj;
    public bool _isOn;

    // Use this for initialization
	void Start () {
	
	}

    //== function ==
    void OnClick()
    {
        if (_isOn)
        {
            _targetObj.SetActive(true);
        }
        else if (!_isOn)
        {
            _targetObj.SetActive(false);
        }
    }
}
