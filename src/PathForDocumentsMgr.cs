using System.IO;

public class PathForDocumentsMgr : UnityEngine.MonoBehaviour {

    /// <summary>
    /// On iOS this gives the Documents folder, on Android persistentDataPath, and elsewhere the
    /// project's StreamingAssets folder.
    /// </summary>
    public static string pathForDocumentsFile (string filename)
    {
        //아이폰 기기의 경로를 찾아낸다.
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
        {
            //폴더 path를 찾아서
            string path = UnityEngine.Application.persistentDataPath.Substring(0, UnityEngine.Application.persistentDataPath.Length - 5);
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(Path.Combine(path, "Documents"), filename);

        }
        //android 기기의 경로를 찾아낸다.
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
        {
            //폴더 path를 찾아서
            string str = UnityEngine.Application.persistentDataPath + "/";
            return Path.Combine(str, filename);
        }

        //로컬 머신에서는 편하게 확인하기 때문에,,
        string path1 = UnityEngine.Application.dataPath + "/StreamingAssets/";
        return Path.Combine(path1, filename);
    }
}
