using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// What the scene builders share: objects, inspector-set components and blank art.
/// </summary>
public static class SceneKit
{
    public static string DataFolder { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }

    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>A prefab: an active object under the inactive root "Prefabs", so the scene does not
    /// see it and its copies come out active.</summary>
    public static GameObject Prefab(string name)
    {
        GameObject root = Engine.Live().FirstOrDefault(g => g.name == "Prefabs") ?? Obj("Prefabs", null, false);
        return Obj(name, root);
    }

    /// <summary>Adds a component and sets its inspector values.</summary>
    public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
    {
        T c = go.AddComponent<T>();
        if (set != null) set(c);
        return c;
    }

    public static UILabel Label(string name, GameObject parent = null, bool active = true)
    {
        return Obj(name, parent, active).Add<UILabel>();
    }

    public static UISprite Sprite(string name, GameObject parent = null, bool active = true)
    {
        return Obj(name, parent, active).Add<UISprite>();
    }

    /// <summary>A button whose tap sends a message to the target.</summary>
    public static GameObject Button(string name, GameObject parent, GameObject target, string message)
    {
        GameObject go = Obj(name, parent);
        go.Add<BN_SendMessage>(b => { b._sendMessageTarget = target; b._message = message; });
        return go;
    }

    public static GameObject Button(string name, GameObject parent, GameObject target, string message, int value)
    {
        GameObject go = Obj(name, parent);
        go.Add<BN_SendMessageWithInt>(b => { b._sendMessageTarget = target; b._message = message; b._value = value; });
        return go;
    }

    public static GameObject Button(string name, GameObject parent, GameObject target, string message, string value)
    {
        GameObject go = Obj(name, parent);
        go.Add<BN_SendMessageWithString>(b => { b._sendMessageTarget = target; b._message = message; b._value = value; });
        return go;
    }

    /// <summary>The bookmark popup of a panel listing WordStats, and the button WordStats.BookmarkWord taps to show it.</summary>
    public static void BookmarkPopup(GameObject panel)
    {
        GameObject popup = Obj("Popup_SetBookmark", panel, false);
        Obj("Bn_ShowPopupSetBookmark", panel).Add<BN_ObjSetActive>(b => { b._targetObj = popup; b._isOn = true; });
    }

    /// <summary>A disabled PreLoading that loads the scene once enabled.</summary>
    public static PreLoading PreLoading(string name, string scene)
    {
        return Obj(name).Add<PreLoading>(p => { p._sceneName = scene; p._delayTime = 0.5f; p.enabled = false; });
    }

    /// <summary>SoundDataAssetLink with blank clips Sound_0 … Sound_n-1.</summary>
    public static SoundDataAssetLink Sounds(int count)
    {
        return Obj("SoundDataAssetLink").Add<SoundDataAssetLink>(s =>
        {
            s._soundDataAsset = new AudioClip[count];
            for (int i = 0; i < count; i++) s._soundDataAsset[i] = new AudioClip("Sound_" + i);
        });
    }

    public static TextAsset Text(string fileName)
    {
        return new TextAsset(File.ReadAllText(Path.Combine(DataFolder, fileName))) { name = Path.GetFileNameWithoutExtension(fileName) };
    }
}
