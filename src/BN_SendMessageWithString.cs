/*
 * On click, calls the method named _message on the target, passing the string _value as its
 * argument.
 */
using UnityEngine;

public class BN_SendMessageWithString : MonoBehaviour {
    public GameObject _sendMessageTarget;
    public string _message;
    public string _value;

    //============= 함수 ===========
    void OnClick()
    {
        _sendMessageTarget.SendMessage(_message, _value);
    }
}
