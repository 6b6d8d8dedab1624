/*
 * Adds its own AudioSource at Start and, on each click, plays the clip at index _soundNum from the
 * shared sound array.
 */
using UnityEngine;

public class BN_SoundCall : MonoBehaviour {
    public int _soundNum;
    AudioSource _audio;

	// Use this for initialization
	void Start () {
        gameObject.AddComponent<AudioSource>();
        _audio = GetComponent<AudioSource>();
	}

	//========== 함수 ========
    void OnClick()
    {
        _audio.clip = SoundDataAssetLink._soundDataAssetLink._soundDataAsset[_soundNum];
        _audio.Play();
    }
}
