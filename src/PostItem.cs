/*
 * Shows one mail entry and pays out its reward once when clicked. PostMgr fills the public fields
 * before activating the entry, and Start formats the labels from them. On click, the reward goes
 * to the gold, ruby or energy managers, and a PlayerPrefs key records the post as claimed. The
 * click also tells PostMgr to lower its unread count.
 */
using UnityEngine;

public class PostItem : MonoBehaviour {
	
	public GameObject _bnGetReward;
	public UILabel _labelItemName;
	public UILabel _labelItemInfo;
	public UILabel _labelReward;
	
	public int _postId;
	public int _postKind;
	public string _postName;
	public string _postInfo;
	public int _postReward;
	public string _postUserId;
	
	public GameObject[] _rewardIcon;
	
	private UISprite _bnBg;
	/// <summary>
	/// Guards against a second claim from repeated clicks on the same entry.
	/// </summary>
	private bool _confirmed;
	
	void Start () {
		
		_confirmed = false;
		_bnBg = GetComponent<UISprite>();

		_labelItemName.text = "[" + _postName + "]";
		_labelItemInfo.text = _postInfo;
		
		// Format "###,###" turns 1500 into "1,500". A zero reward would format as an empty string,
		// so the reward label is set only for positive amounts.
		if(_postReward > 0) {
			_labelReward.text = _postReward.ToString("###,###");
		}
		
		// Kind 0 to 3 and kind 10 to 13 share icons 0 to 3. For example, kind 12 lights icon 2, so
		// _rewardIcon needs at least four entries.
		for(int i=0; i<4; i++) {
			if(_postKind == i || _postKind == 10 + i) {
				_rewardIcon[i].SetActive(true);
			} 
		}
		
	}
	
	void OnClick() {
		
		// The entry is marked confirmed and stored as claimed even when a user-specific reward is
		// not paid out.
		if(_confirmed == false) {
			_confirmed = true;
			
			GetPostReward();
			// PostMgr.CallPost skips any post whose "Post_" plus id key exists, so the entry is
			// not listed again.
			PlayerPrefs.SetInt("Post_" + _postId.ToString(), 1); // already have
			_bnGetReward.SetActive(false);
			_bnBg.spriteName = "Window_05";
			PostMgr._postMgr.SendMessage("ConfirmPost");
		}
		
	}
	
	/// <summary>
	/// Kinds 1 to 3 pay everyone. Kinds 11 to 13 pay the same currencies only when the stored
	/// UserId matches the post's user id. Each payout shows a Korean message and plays sound effect
	/// 6.
	/// </summary>
	void GetPostReward() {
		
		
		if(_postKind == 1) { // Gold
			
			IntroMgr._introMgr.SubmitGold(_postReward);
			
			string _infoMessage = _postReward.ToString("###,###") + " 골드가 충전되었습니다.";
			IntroMgr._introMgr.SendMessage("ShowInfoMessage", _infoMessage);
			IntroMgr._introMgr.SendMessage("EffectSoundPlay", 6);
			
		} else if(_postKind == 2) { // Ruby
			
			IntroMgr._introMgr.SubmitEventRuby(_postReward);
			
			string _infoMessage = _postReward.ToString() + " 루비가 충전되었습니다.";
			IntroMgr._introMgr.SendMessage("ShowInfoMessage", _infoMessage);
			IntroMgr._introMgr.SendMessage("EffectSoundPlay", 6);
			
			
		} else if(_postKind == 3) { // Energy
			
			ApMgr._apMgr.SubmitAp(_postReward);
			
			string _infoMessage = _postReward.ToString() + " 에너지가 충전되었습니다.";
			IntroMgr._introMgr.SendMessage("ShowInfoMessage", _infoMessage);
			IntroMgr._introMgr.SendMessage("EffectSoundPlay", 6);
			
		} else if(_postKind == 11) { // Gold for specific user
			
			// Compares the saved UserId with the post's UserId attribute by plain string equality.
			string _userId = PlayerPrefs.GetString("UserId");
			
			if(_userId == _postUserId) {
				
				IntroMgr._introMgr.SubmitGold(_postReward);
				
				string _infoMessage = _postReward.ToString("###,###") + " 골드가 충전되었습니다.";
				IntroMgr._introMgr.SendMessage("ShowInfoMessage", _infoMessage);
				IntroMgr._introMgr.SendMessage("EffectSoundPlay", 6);
				
			}
			
			
		} else if(_postKind == 12) { // Ruby for specific user
			
			string _userId = PlayerPrefs.GetString("UserId");
			
			if(_userId == _postUserId) {
				
				IntroMgr._introMgr.SubmitEventRuby(_postReward);
				
				string _infoMessage = _postReward.ToString() + " 루비가 충전되었습니다.";
				IntroMgr._introMgr.SendMessage("ShowInfoMessage", _infoMessage);
				IntroMgr._introMgr.SendMessage("EffectSoundPlay", 6);
				
			}
		
		} else if(_postKind == 13) { // Energy for specific user
			
			string _userId = PlayerPrefs.GetString("UserId");
			
			if(_userId == _postUserId) {
				
				ApMgr._apMgr.SubmitAp(_postReward);
				
				string _infoMessage = _postReward.ToString() + " 에너지가 충전되었습니다.";
				IntroMgr._introMgr.SendMessage("ShowInfoMessage", _infoMessage);
				IntroMgr._introMgr.SendMessage("EffectSoundPlay", 6);
				
			}
		}
		
	}
	
}
