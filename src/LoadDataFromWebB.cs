/*
 * Downloads either a version file or a data file within a three-second limit and reports to the
 * InstallMgr object by SendMessage. It sends the text on success, and NotReadStateData on timeout
 * or when the text does not open like XML. The two private starter methods are the entry points,
 * since Start does nothing.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Version or data download, picked by _what: 0 sends the text to CheckStateDataVersion, 1 to
/// NewStateDataSave.
/// </summary>
public class LoadDataFromWebB : MonoBehaviour {

    private string _dataText;
    private string _loadLog = null;

    //최신 로드 데이터의 주소를 읽어오는것이 목적임
    private string _versionPath = "https://files.example/s/LoadData_KWDV.txt?dl=1";
    private string _dataPath = "https://files.example/s/LoadData_KWDD.txt?dl=1";
    private float timeOut = 3.0f;

    void Start()
    {
    }

    private void StartCheckDataVersion()
    {
        StartCoroutine(DataLoadTimeOut(_versionPath, 0));
    }

    private void ReadStateDataFromWeb()
    {
        StartCoroutine(DataLoadTimeOut(_dataPath, 1));
    }

    /// <summary>
    /// The wait loop adds scaled frame time, so a stalled request is dropped once about 3 seconds
    /// have gone by.
    /// </summary>
    IEnumerator DataLoadTimeOut(string _path, int _what)
    {
        WWW www = new WWW(_path);

        float timer = 0.0f;
        bool failed = false;

        while (!www.isDone)
        {
            if (timer > timeOut)
            {
                failed = true;
                break;
            }
            timer += Time.deltaTime;
            yield return null;
        }

        if (failed)
        {
            Debug.Log(www.error);
            Debug.Log("다운로드 실패");
            www.Dispose();
            _loadLog = "다운로드 실패";
            // InstallMgr is looked up by name at each report, so it must be present and active
            // when the download ends.
            GameObject.Find("InstallMgr").SendMessage("NotReadStateData");
        }
        else
        {
            _dataText = www.text;

            //점점 더 미세하게 문자를 분리해서 true 조건이 될 수 있도록 조사
            int _checkFile = _dataText.IndexOf("?xml");
            // The check passes only when the text opens with "<?xml", which puts "?xml" at index
            // 1.
            if (_checkFile == 1)
            {
                Debug.Log("다운로드 성공");
                _loadLog = _dataText;
                if (_what == 0)
                    GameObject.Find("InstallMgr").SendMessage("CheckStateDataVersion", _dataText);
                else if (_what == 1)
                    GameObject.Find("InstallMgr").SendMessage("NewStateDataSave", _dataText);
            }
            else
            {
                Debug.Log("파일 없음. 다운로드 실패");
                _loadLog = "파일 없음. 다운로드 실패";
                GameObject.Find("InstallMgr").SendMessage("NotReadStateData");
            }
        }
    }
}
