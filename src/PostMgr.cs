/*
 * Builds the mailbox from an XML string. For each unclaimed post it creates a PostItem slot in a
 * vertical list and keeps a count that drives the new-mail icon. It also reads a version value
 * from the same XML and, on Android, warns when it differs from the app version. PostItem calls
 * ConfirmPost as each post is claimed, lowering the count.
 */
using UnityEngine;
using System.Xml;

public class PostMgr : MonoBehaviour {

	public static PostMgr _postMgr;

	public GameObject _panelPost;
	public GameObject _postSlotObj;
	public GameObject _postIcon;

	public string _gameVersion;
	
	public string[] _innerTest;
	
	public int _dataCount;
	
	void Awake() {
		
		_postMgr = this;	
	}
	
	void Start() {
		
		_innerTest = new string[10];
		
		_dataCount = 0;
	}
	
	/// <summary>
	/// Each post element needs numeric Id, Kind and Reward attributes and also Name, Info and
	/// UserId, or the parsing below throws.
	/// </summary>
	void CallPost(string _postAll) {
		
	
		float _yPosition = -28.0f;
		
		XmlDocument _xmlDoc = new XmlDocument();
		// With a null resolver, the XML parser does not fetch external DTDs or entities while
		// loading.
		_xmlDoc.XmlResolver = null;
		_xmlDoc.LoadXml(_postAll);
		
		
		// Looks up elements named Post_0 to Post_999 under rows, so posts are listed in the order
		// of the number in their element name.
		for (int i=0; i<1000; i++) {
			
			string _xmlNodeValue = "/rows/Post_" + i;
			XmlNodeList _xmlNodeList = _xmlDoc.SelectNodes(_xmlNodeValue);
			
			foreach(XmlNode _xmlNode in _xmlNodeList){
				
				int _postId = int.Parse(_xmlNode.Attributes["Id"].Value);
				
				bool _isExists = PlayerPrefs.HasKey("Post_" + _postId.ToString());
				if(_isExists == false) {
	
					GameObject _postSlot = Instantiate(_postSlotObj);
					_postSlot.transform.parent = _panelPost.transform;
					
					_postSlot.transform.localPosition = new Vector3(0, _yPosition, 0);
					_postSlot.transform.localScale = new Vector3(1.0F, 1.0F, 1.0F);
					
					_postSlot.name = "PostItem_" + i;
	
					PostItem _postItem = _postSlot.GetComponent<PostItem>();
					
					// These fields are filled before the slot is activated, so PostItem.Start
					// reads the parsed values.
					_postItem._postId = int.Parse(_xmlNode.Attributes["Id"].Value);
					_postItem._postKind = int.Parse(_xmlNode.Attributes["Kind"].Value);
					_postItem._postName = _xmlNode.Attributes["Name"].Value;
					_postItem._postInfo = _xmlNode.Attributes["Info"].Value;
					_postItem._postReward = int.Parse(_xmlNode.Attributes["Reward"].Value);
					_postItem._postUserId = _xmlNode.Attributes["UserId"].Value;
					
					_postSlot.SetActive(true);
					
					// A user-specific post for another user is destroyed. Its count and position
					// changes cancel the increment and step below, so the next slot takes its
					// place without a gap.
					if(_postItem._postKind == 11 || _postItem._postKind == 12 || _postItem._postKind == 13) {
						
						string _userId = PlayerPrefs.GetString("UserId");
						if(_userId != _postItem._postUserId) {
							Destroy(_postSlot);
							_dataCount--;
							_yPosition += 190.0f;
						}
					}
					
					
					// The first slot sits at y -28 and each further one 190 lower: -218, -408 and
					// so on.
					_yPosition -= 190.0f;
					
					_dataCount++;
				}
			
			}
		
			// Runs inside the post loop, and the last Version element's value wins.
			XmlNodeList _versionNodeList = _xmlDoc.SelectNodes("/rows/Version");
			
			foreach(XmlNode _xmlNode in _versionNodeList){
				_gameVersion = _xmlNode.Attributes["Version"].Value;
			}
			
			
		}
		
		// Needs an exact string match with Application.version, and the warning is shown only on
		// Android.
		if(CheckGameVersion(_gameVersion) == false && Application.platform == RuntimePlatform.Android) {
			string _infoMessage = "The version in the store \nand current version is different.\nPlease, check the update.";
			IntroMgr._introMgr.SendMessage("ShowInfoMessage", _infoMessage);
		} 
		
		if(_dataCount > 0) {
			_postIcon.SetActive(true);
		}
		
	} // CallPost()
	
	
	bool CheckGameVersion(string _versionCode) {
		
		bool _value = false;
		
		string _bundleVersion = Application.version;
		Debug.Log("phone_" + _bundleVersion);
		
		if(_bundleVersion == _versionCode) {
			_value = true;
		}
		
		return _value;
	}
	
	bool CheckBundleVersionCode(string _versionCode) {
		
		bool _value = false;
		
		string _bundleVersion = "0";
		
		int _bundleVer = int.Parse(_bundleVersion);
		int _versionCodeInt = int.Parse(_versionCode);
		
		if(_bundleVer >= _versionCodeInt) {
			_value = true;
		}
		
		return _value;
	}
	
	
	
	/// <summary>
	/// Reached from PostItem by SendMessage. The icon is hidden once the count reaches zero or
	/// below.
	/// </summary>
	void ConfirmPost() {	
		_dataCount--;
		if(_dataCount <= 0) {
			_postIcon.SetActive(false);
		}	
	}
}
