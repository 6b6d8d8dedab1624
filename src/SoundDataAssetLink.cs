using UnityEngine;

/// <summary>
/// Inspector-filled list of the game's sounds; index 1 is the background music.
/// </summary>
public class SoundDataAssetLink : MonoBehaviour
{
    public static SoundDataAssetLink _soundDataAssetLink;

    public AudioClip[] _soundDataAsset;

    void Awake()
    {
        _soundDataAssetLink = this;
    }
}
