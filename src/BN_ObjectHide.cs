using UnityEngine;

/// <summary>
/// Click always deactivates the target.
/// </summary>
public class BN_ObjectHide : MonoBehaviour {
    public GameObject _targetObj;

    // Use this for initialization
    void Start()
    {

    }

    //== function ==
    void OnClick()
    {
        _targetObj.SetActive(false);
    }
}
