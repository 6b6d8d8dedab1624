/*
 * Counts down in FixedUpdate, filling and recoloring a gauge sprite, and sends _message to a
 * target when time runs out. Control calls need the order SetTime, ResetTimer, StartTimer, since
 * ResetTimer copies _setTime into the count.
 */
using UnityEngine;

public class Timer_SendMessage : MonoBehaviour
{
	public bool			_onTimer;
	public float		_setTime;
	public UISprite		_timerGauge;
	public Color[]		_gaugeColor;

	public GameObject	_sendMessageTarget;
	public string		_message;

	public float		_gaugeFillAmount;

	private float		_leftTime;

	// Use this for initialization
	void Start ( )
	{
	}
	
	// FixedUpdate
	void FixedUpdate ( )
	{
		// Computed before the decrement, so the gauge shows the previous step's fraction; 3 s left
		// of 6 gives 0.5.
		_gaugeFillAmount	=	_leftTime / _setTime;

		if ( _onTimer )
		{
			_leftTime			-=	Time.deltaTime;
			_timerGauge.fillAmount		=	_gaugeFillAmount;

			if ( _leftTime <= 0.0f )
			{
				_onTimer		=	false;
				FinishSendMessage ( );
			}
		}

		// A fraction of exactly 0.7 or 0.3 matches none of the three checks, so the color stays
		// unchanged.
		if ( _gaugeFillAmount > 0.7f )
			_timerGauge.color = _gaugeColor [ 0 ];
		
		if ( _gaugeFillAmount < 0.7f && _gaugeFillAmount > 0.3f )
			_timerGauge.color = _gaugeColor [ 1 ];

		if ( _gaugeFillAmount < 0.3f )
			_timerGauge.color = _gaugeColor [ 2 ];
	}

	void FinishSendMessage ( )
	{
		_sendMessageTarget.SendMessage ( _message );
	}

	void StartTimer ( )
	{
		_onTimer		=	true;
	}

	void StopTimer ( )
	{
		_onTimer		=	false;
	}

	void SetTime ( float _time )
	{
		_setTime		=	_time;
	}

	void ResetTimer ( )
	{
		_onTimer		=	false;
		_leftTime		=	_setTime;
		_gaugeFillAmount		=	1.0f;
		_timerGauge.fillAmount		=	_gaugeFillAmount;
	}
}
