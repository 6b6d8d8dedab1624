using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class PreLoading : MonoBehaviour {
	
	// scene name
	public string _sceneName;
	// delay time
	public float _delayTime;
	// async
	AsyncOperation async = null;
	
	
	// wait time delayed loading scene

	IEnumerator Start()
	{
		// go until delay time
		yield return new WaitForSeconds (_delayTime);
		
		// load scene
		async = SceneManager.LoadSceneAsync (_sceneName);
		yield return async;
		 
		Debug.Log(_sceneName);
	}
}
