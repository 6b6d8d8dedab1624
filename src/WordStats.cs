using UnityEngine;

public class WordStats : MonoBehaviour
{
	public int _indexNum;		//단어 UI상 넘버링
	public int _wordNum;		//단어 데이터 중에 인덱스 넘버.
	AudioSource	_audio;

	// Use this for initialization
	void Start () {
		// SpeakWord relies on this running first.
		gameObject.AddComponent<AudioSource>();
		_audio			=	GetComponent<AudioSource>();

		_audio.pitch	=	0.9f;
		_audio.playOnAwake	=	false;
	}

	void BookmarkWord ()
	{
		GameObject.Find ( "Bn_ShowPopupSetBookmark" ).SendMessage ( "OnClick" );
	}
	void SpeakWord ()
	{
		// Loads Resources/WordAudio/WordAudio_<_wordNum>; a missing asset leaves the clip null.
		_audio.clip	=	Resources.Load ( "WordAudio/WordAudio_" + _wordNum.ToString () ) as AudioClip;
		_audio.Play ();
	}
}
