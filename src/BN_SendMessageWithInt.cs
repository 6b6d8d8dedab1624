/*
 * On click, calls the method named _message on the target, passing _value as its one argument.
 */
using UnityEngine;

public class BN_SendMessageWithInt : MonoBehaviour {
    public GameObject _sendMessageTarget;
    public string _message;
    public int _value;

    //============= 함수 ===========
    void OnClick()
    {
        _sendMessageTarget.SendMessage(_message, _value);
    }
}
