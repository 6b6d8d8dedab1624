/*
 * Moves the object back and forth along its local x axis between _minX and _maxX at _speed units
 * per second, holding for _pauseTime seconds at each end; it can also start an Animator state on
 * Start.
 */
using UnityEngine;

public class MoveLoop : MonoBehaviour {

    public float _maxX;
    public float _minX;
    public float _speed;
    public bool _isAnimation;
    public string _aniName;
    public float _pauseTime;

    private bool _moveUp;
    private bool _moveDown;
    private bool _movePause;

    private float _waitTime = 0f;

	void Start () {
        _moveUp = true;
        if(_isAnimation)
            gameObject.GetComponent<Animator>().Play(_aniName);
	}

    /// <summary>
    /// The direction flags swap at each bound and set _movePause, and the block below then counts
    /// down _pauseTime before motion resumes. A zero pause clears in the same frame, so movement
    /// continues on the next one.
    /// </summary>
    void Update()
    {
        if(_moveUp && !_movePause)
        {
            this.transform.Translate(Vector3.right * Time.deltaTime * _speed, Space.Self);
            if (this.transform.localPosition.x >= _maxX)
            {
                _moveUp = false;
                _moveDown = true;
                _waitTime = _pauseTime;
                _movePause = true;
            }
        }

        if (_moveDown && !_movePause)
        {
            this.transform.Translate(Vector3.left * Time.deltaTime * _speed, Space.Self);
            if (this.transform.localPosition.x <= _minX)
            {
                _moveUp = true;
                _moveDown = false;
                _waitTime = _pauseTime;
                _movePause = true;
            }
        }

        if (_movePause)
        {
            _waitTime -= Time.deltaTime;
            if (_waitTime <= 0f)
            {
                _movePause = false;
            }
        }
    }
}
