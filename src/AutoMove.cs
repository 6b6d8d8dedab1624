/*
 * Moves the object in local space from _startPos to _endPos over physics steps, then optionally
 * sends a message and destroys itself. Progress i grows by Time.deltaTime × _speed per step. For
 * example, a _speed of 0.5 reaches the end in about two seconds.
 */
using UnityEngine;

public class AutoMove : MonoBehaviour {
    public Vector3 _startPos;
    public Vector3 _endPos;
    public float _speed;
    public bool _isStartPosSpawnPos;
    //===========================????
    public bool _isEndSendMessage;
    public GameObject _sendTarget;
    public string _sendMessage;
    //===========================?????
    public bool _isEndDestory;
    //==========================
    GameObject _hero;
    float i = 0;
    bool _isMove;
    
    ////============================I영웅 초기화.
    void Awake()
    {
        _hero = gameObject;

        if (_isStartPosSpawnPos)
        {
            // Awake runs before Start, so the current placement replaces any inspector value
            // before movement begins.
            _startPos = _hero.transform.localPosition;
        }
    }

    //===========================
	void Start () {
        _isMove = true;
	}

    //===========================
    void FixedUpdate()
    {
        if (_isMove)
        {
            i += Time.deltaTime * _speed;
            // Lerp clamps i to 1, so the last step lands exactly on _endPos even when i
            // overshoots.
            _hero.transform.localPosition = Vector3.Lerp(_startPos, _endPos, i);
            if (i >= 1)
            {
                _isMove = false;
                EndAction();
            }
        }
    }
	
    //=========================엔드액션.
    void EndAction()
    {
        if (_isEndSendMessage)
        {
            // The message is sent before any destroy, so the receiver is told even when this
            // object is then removed.
            _sendTarget.SendMessage(_sendMessage);
        }

        if (_isEndDestory)
        {
            Destroy(gameObject);
        }
    }
    
    //=============================무브멈춤
    void StopMove()
    {
        // Stops the movement without reaching the end, so EndAction never runs.
        _isMove = false;
    }
}
