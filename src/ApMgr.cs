using UnityEngine;

/// <summary>
/// Energy (UserAp): one is spent to enter a battle, posts add more.
/// </summary>
public class ApMgr : MonoBehaviour
{
    public static ApMgr _apMgr;

    void Awake()
    {
        _apMgr = this;
    }

    /// <summary>
    /// Spends one energy and returns true; with none left it spends nothing and returns false.
    /// </summary>
    public bool ApCheckAndApCount()
    {
        int _userAp = PlayerPrefs.GetInt("UserAp");
        if (_userAp > 0)
        {
            PlayerPrefs.SetInt("UserAp", _userAp - 1);
            return true;
        }
        return false;
    }

    public void SubmitAp(int _value)
    {
        PlayerPrefs.SetInt("UserAp", PlayerPrefs.GetInt("UserAp") + _value);
    }
}
