/*
 * Keeps the "RateIt" PlayerPrefs flag and SystemMgr's _rateIt in step. It also slides the rating
 * panel in and out with a SpringPosition.
 */
using UnityEngine;

public class RatePopupMgr : MonoBehaviour {
	
	public GameObject panelRatePopup;
	
	private string rateUrl = "market://details?id=com.ralrorio.kworddungeon";
	
	/// <summary>
	/// A missing key is first stored as 0, so the flag is mirrored only when the value is 0 or 1.
	/// </summary>
	void Start () {
		
		if(PlayerPrefs.HasKey("RateIt") == false) {
			PlayerPrefs.SetInt("RateIt", 0);
		}
		
		if(PlayerPrefs.GetInt("RateIt") == 0) {
			SystemMgr._systemMgr._rateIt = false;
		}
		
		if(PlayerPrefs.GetInt("RateIt") == 1) {
			SystemMgr._systemMgr._rateIt = true;
		}
	}
	
	/// <summary>
	/// Opening the popup once sets the flag to 1 for good.
	/// </summary>
	void OpenRatePopup() {
		panelRatePopup.GetComponent<SpringPosition>().target = new Vector3(0.0f, 0.0f, 0.0f);
		panelRatePopup.GetComponent<SpringPosition>().enabled = true;
		
		SystemMgr._systemMgr._rateIt = true;
		PlayerPrefs.SetInt("RateIt", 1);
	}
	
	/// <summary>
	/// Both closing paths slide the panel to x -1500. This one also opens the store rating page.
	/// </summary>
	void OpenRatingPage() {
		panelRatePopup.GetComponent<SpringPosition>().target = new Vector3(-1500.0f, 0.0f, 0.0f);
		panelRatePopup.GetComponent<SpringPosition>().enabled = true;
		
		AndroidNativeUtility.OpenAppRatingPage(rateUrl);
	}
	
	void NoThanks() {
		panelRatePopup.GetComponent<SpringPosition>().target = new Vector3(-1500.0f, 0.0f, 0.0f);
		panelRatePopup.GetComponent<SpringPosition>().enabled = true;
	}
}
