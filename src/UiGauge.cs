using UnityEngine;

/// <summary>
/// Shows _currentValue over _maxValue as the fill of its object's sprite.
/// </summary>
public class UiGauge : MonoBehaviour
{
	public int			_maxValue;
	public int			_currentValue;

	private UISprite	_gauge;

	void Awake ( )
	{
		_gauge		=	GetComponent<UISprite>();
	}

	void Update ( )
	{
		// A max of 0 would divide by zero, so the gauge stays as it is until a max is set.
		if ( _maxValue > 0 )
			_gauge.fillAmount	=	(float)_currentValue / _maxValue;
	}
}
