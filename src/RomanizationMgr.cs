/*
 * Keeps the romanization setting in PlayerPrefs, turned on by default, and mirrors it on a check
 * mark.
 */
using UnityEngine;

public class RomanizationMgr : MonoBehaviour {
	
	public GameObject _checkMarkRomanization;
	
	
	void Start () {
		
		// On first run the key is saved as 1, so romanization starts switched on.
		bool _isExists = PlayerPrefs.HasKey("Romanization");
		
		if(_isExists == false) {
			PlayerPrefs.SetInt("Romanization", 1);
		}
		
		CheckRomanization();
	}
	
	void CheckRomanization() {
		
		int _value = PlayerPrefs.GetInt("Romanization");
		
		if(_value == 0) {
			_checkMarkRomanization.SetActive(false);
		} else if(_value == 1) {
			_checkMarkRomanization.SetActive(true);
		}
			
	}
	
	/// <summary>
	/// Flips 0 and 1. Any other stored value is left as it is, and so is the check mark.
	/// </summary>
	void RomanizationOnOff() {
		
		int _value = PlayerPrefs.GetInt("Romanization");
		
		if(_value == 0) {
			PlayerPrefs.SetInt("Romanization", 1);
		} else if(_value == 1) {
			PlayerPrefs.SetInt("Romanization", 0);
		}
		
		CheckRomanization();
	}
}
