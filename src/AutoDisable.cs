/*
 * Each time the object is enabled it starts a timer that deactivates it after _delayTime seconds.
 * With _useTween set, it first rewinds and re-enables the TweenPosition and TweenAlpha components,
 * which must both exist, so they replay on the next enable.
 */
using UnityEngine;
using System.Collections;

public class AutoDisable : MonoBehaviour {
    public float _delayTime;
    public bool _useTween;

    //=================================
    void OnEnable()
    {
        StartCoroutine(AutoDisableStart());
    }

    //============================
    IEnumerator AutoDisableStart()
    {
        yield return new WaitForSeconds(_delayTime);
        if (_useTween)
        {
            gameObject.SendMessage("ResetToBeginning");
            gameObject.GetComponent<TweenPosition>().enabled = true;
            gameObject.GetComponent<TweenAlpha>().enabled = true;
        }
        // Deactivating stops this object's coroutines, so an early disable also cancels the
        // pending timer.
        gameObject.SetActive(false);
    }
}
