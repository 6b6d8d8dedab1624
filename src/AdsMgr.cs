using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The ad glue on AdsGetGold: ShowAdStart shows a rewarded ad, and one watched to the end pays what
/// it was shown for; 1 doubles the endless result's gold (SystemMgr.CallSeeAdsAndDoubleGold).
/// </summary>
public class AdsMgr : MonoBehaviour
{
	// 광고를 보여준 이유
	private int _adKind;

	void ShowAdStart (int _kind)
	{
		_adKind = _kind;

		ShowOptions _options = new ShowOptions();
		_options.resultCallback = AdResult;
		Advertisement.Show("rewardedVideo", _options);
	}

	void AdResult (ShowResult _result)
	{
		if(_result == ShowResult.Finished && _adKind == 1)
		{
			SystemMgr._systemMgr.SeeAdsAndDoubleGold();
		}
	}
}
