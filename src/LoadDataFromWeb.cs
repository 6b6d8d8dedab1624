/*
 * Downloads a text file at Start with a time limit and, if the text looks like XML, passes it to
 * PostMgr through SendMessage("CallPost"). _loadLog records either the downloaded text or a
 * failure note.
 */
using UnityEngine;
using System.Collections;

public class LoadDataFromWeb : MonoBehaviour {

    private string _dataText;
    private string _loadLog = null;

    //웹에서 최신 로드데이터 txt파일을 다운로드한다.
    //정상적으로 다운로드가 된다면 ?xml 이라는 구문이 첫머리에 들어가기를 바람
    public string path = "https://files.example/s/LoadData_JWordDungeon.txt?dl=1";
    public float timeOut = 5.0f;

    void Start()
    {
        StartCoroutine(DataLoadTimeOut());
    }

    /// <summary>
    /// Download without a time limit; Start does not run it.
    /// </summary>
    IEnumerator DataLoad()
    {
        WWW www = new WWW(path);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
            Debug.Log("네트워크에 연결할 수 없습니다.");
        }
        else
        {
            _dataText = www.text;
        }
    }

    /// <summary>
    /// Polls the request once per frame, adding frame time until the total passes timeOut (5
    /// seconds by default); it then gives up and disposes the request.
    /// </summary>
    IEnumerator DataLoadTimeOut()
    {
        WWW www = new WWW(path);
        float timer = 0;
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
        }
        else
        {
            _dataText = www.text;
            int _checkFile = _dataText.IndexOf("?xml");
            // Matches only when "?xml" begins at the second character, as in a file that opens
            // with "<?xml"; any other position counts as a missing file.
            if (_checkFile == 1)
            {
                Debug.Log("다운로드 성공");
                _loadLog = _dataText;
                PostMgr._postMgr.SendMessage("CallPost", _dataText);
                
            }
            else
            {
                Debug.Log("파일 없음. 다운로드 실패");
                _loadLog = "파일 없음. 다운로드 실패";
            }
        }
    }
}
