/*
 * Plays an intro dialog one line at a time and then enables the PreLoading component. Start fills
 * the fixed lines, starts the DialogStart coroutine and starts looping background music. The
 * coroutine advances only when NextMessage raises the _next flag, and it clears that flag after
 * each line.
 */
using UnityEngine;
using System.Collections;

public class StoryMgr : MonoBehaviour 
{
    public int _dialogCount;
    public GameObject _preLoading;
    public GameObject _messageGroup;
    public GameObject _dialogNextBn;
    public UILabel _labelDialogText;
    /// <summary>
    /// InputStoryText writes indices 0..9, so the array must hold at least ten entries; DialogStart
    /// shows every entry, including any beyond index nine.
    /// </summary>
    public string[] _dialogText;
    
    SoundDataAssetLink _soundDataAssetLink;
    
    bool _next;
    
	void Start()
	{
		_next = false;
        
        // Runs before the coroutine starts, so the coroutine reads lines that are already filled.
        InputStoryText();
		StartCoroutine ("DialogStart");  
        
        _soundDataAssetLink = GameObject.Find("SoundDataAssetLink").GetComponent<SoundDataAssetLink>();        
        BgmCall();
	}
	
	IEnumerator DialogStart()
	{
		yield return new WaitForSeconds(1);
		
		_messageGroup.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        
        int dialogIndex = 0;
        while(dialogIndex < _dialogText.Length)
        {
            _labelDialogText.text = _dialogText[dialogIndex];
            _labelDialogText.gameObject.SendMessage("ResetToBeginning");     
            yield return new WaitForSeconds(1.0f); 
        
            _dialogNextBn.SetActive(true);
            // Polls once per frame until NextMessage sets _next; if the flag was already set, the
            // loop exits after a single frame.
            do
            {
                yield return null;
            }
            while(_next == false);
            
            _dialogNextBn.SetActive(false);
            // Clearing the flag makes each NextMessage call advance only one line.
            _next = false;
            yield return new WaitForSeconds(0.2f);
            dialogIndex++;
        }
		
		// Reached after the last line; PreLoading stays disabled until then.
		_preLoading.GetComponent<PreLoading>().enabled = true;
	}
	
    void NextMessage()
    {
        Debug.Log("Next!!" );  
        _next = true;
    }
    
    void InputStoryText()
    {
        _dialogText[0] = "I'm a great hero!";
        _dialogText[1] = "Somehow people in Korea got to know me and invited me.";
        _dialogText[2] = "As I looked up,\nKorea is a beautiful country located in Asia.";
        _dialogText[3] = "Futhermore, there is an interesting news that the Korean princess is so pretty.";
        _dialogText[4] = "Let's go!";
        _dialogText[5] = "Oh..my..I don't have enough money to go to Korea, which is far from where I am.";
        _dialogText[6] = "Besides, I even don't know how to speak in Korean.";
        _dialogText[7] = "Even so, I'm not a quitter!";
        _dialogText[8] = "I'll turn it into a chance to learn Korean and earn enough money to go to Korea by catching orc.";
        _dialogText[9] = "Please, wait! My princess! I'll go to meet you after earning money as quickly as possible.";
    }

    void BgmCall()
	{
		GameObject _bgmCall = new GameObject("BGM");        
        _bgmCall.AddComponent<AudioSource>();
		_bgmCall.GetComponent<AudioSource>().loop = true;
		// The clip at index 1 comes through _soundDataAssetLink, so BgmCall must run after Start
		// looks it up.
		_bgmCall.GetComponent<AudioSource>().clip = _soundDataAssetLink._soundDataAsset[1];
		_bgmCall.GetComponent<AudioSource>().volume = 0.25f;
		// The AudioSource was added with no clip; deactivating and then reactivating the object
		// re-enables it with the clip set, which starts playback while playOnAwake keeps its
		// default of true.
		_bgmCall.SetActive(false);
		_bgmCall.SetActive(true);
	}
}
