/*
 * On click, calls the method named _message on the target object by SendMessage.
 */
using UnityEngine;

public class BN_SendMessage : MonoBehaviour {
    public GameObject _sendMessageTarget;
    public string _message;

    //============= 함수 ===========
    void OnClick()
    {
        _sendMessageTarget.SendMessage(_message);
    }
}
