/*
 * Static helpers exported to Lua. They cover file paths and byte saving and loading under the
 * persistent and streaming folders, second-based timestamps that can be shifted to match a server
 * clock, and text formatting of durations. They also set layers recursively, look up children by
 * name, parse target strings and destroy objects in a deferred way. Loading is asynchronous: the
 * load methods start a coroutine on ConstructManager.Instance, which reads the file through WWW
 * and hands the callback the bytes, or null on error. GetTimeStamp adds the offset last stored by
 * SetServerTime.
 */
using System;
using System.Collections;
using Garvora.Construct;
using PelviRio;
using Pathfinding;
using UnityEngine;
using XLua;

//将 ConstructUtility 作为白名单导出
[LuaCallCSharp(XLua.GenFlag.No)]
public class ConstructUtility
{
    /// <summary>
    /// Size in pixels of each cell in the ButtonRect grid. These are public statics, so changing
    /// them moves every rect computed afterwards.
    /// </summary>
    public static float ButtonWidth = 400;
    public static float ButtonHeight = 100;

    private const bool IsPersistantAvailableOnDevice = true;

    /// <summary>
    /// Both branches return the same true constant, so editor and device builds behave alike here.
    /// </summary>
    private static bool IsPersistantAvailable
    {
        get { return Application.isEditor ? IsPersistantAvailableOnDevice : IsPersistantAvailableOnDevice; }
    }

    //垃圾桶
    private static Transform _transGarbageRoot;

    /// <summary>
    /// Prefix that marks a TargetStrToPos string as a named path node rather than as coordinates.
    /// </summary>
    private static readonly string PointNodeKey = "PointNode:";
    /// <summary>
    /// Seconds added to every GetTimeStamp result. SetServerTime sets it to server time minus local
    /// time; it is zero until then.
    /// </summary>
    private static int _timeStampAdjust;

    public static void SafeDestroy(GameObject go)
    {
        // Destroy is not allowed outside play mode, so the object is destroyed immediately
        // instead.
        if (!Application.isPlaying)
        {
            GameObject.DestroyImmediate(go);
            return;
        }

        // The holder is created lazily and kept across scene loads. If it is ever destroyed,
        // Unity's null check makes it be recreated here.
        if (_transGarbageRoot == null)
        {
            _transGarbageRoot = new GameObject("GarbageRoot").transform;
            GameObject.DontDestroyOnLoad(_transGarbageRoot.gameObject);
        }

        // Destroy only takes effect later in the frame, so the object is first moved out of its
        // current parent and no longer counts among that parent's children in the meantime.
        go.transform.parent = _transGarbageRoot;
        GameObject.Destroy(go);
    }

    // 返回至包含Asset文件夹的目录
    public static string AssetPathToFull(string assetPath)
    {
        // Application.dataPath ends with the six-character Assets folder name, so cutting it
        // leaves the project folder with its trailing slash. For example, a dataPath of
        // /Proj/Assets and an assetPath of Assets/a.png give /Proj/Assets/a.png.
        return Application.dataPath.Substring(0, Application.dataPath.Length - 6) + assetPath;
    }

    public static Rect ButtonRect(int xIndex, int yIndex)
    {
        float x = xIndex * ButtonWidth;
        float y = yIndex * ButtonHeight;
        // A negative index counts from the right or bottom edge. With the default width of 400 on
        // a 1080 pixel screen, xIndex -1 gives x = 1080 - 400 = 680, so the button sits flush with
        // the right edge.
        if (xIndex < 0)
            x = Screen.width + x;
        if (yIndex < 0)
            y = Screen.height + y;
        return new Rect(x, y, ButtonWidth, ButtonHeight);
    }

    // 转换至Persistantpath
    static string FileToPersistentPath(string fileName)
    {
        string path = Application.persistentDataPath + "/" + fileName;
        return path;
    }

    // 转换至StreamingAssets
    private static string FileToStreamingPath(string fileName)
    {
        string path = Application.streamingAssetsPath + "/" + fileName;
        return path;
    }

    //直接写数据到目标文件
    public static void SavePersistentData(string fileName, byte[] bytes)
    {
        if (!IsPersistantAvailable)
        {
            return;
        }
        // Writes synchronously and replaces any existing file; IO exceptions go to the caller.
        System.IO.File.WriteAllBytes(FileToPersistentPath(fileName), bytes);
    }

    public static void SaveStreamingData(string fileName, byte[] bytes)
    {
        if (!IsPersistantAvailable)
        {
            return;
        }
        System.IO.File.WriteAllBytes(FileToStreamingPath(fileName), bytes);
    }

    //直接载入并返回载入的数据
    public static void LoadPersistentData(string fileName, Action<byte[]> onDataLoaded)
    {
        if (!IsPersistantAvailable)
        {
            onDataLoaded(null);
            return;
        }
        // The bytes arrive later through the callback, once the coroutine's request finishes, not
        // by the time this returns. A ConstructManager instance is needed to host the coroutine.
        ConstructManager.Instance.StartCoroutine(LoadPathDataCoroutine(FileToPersistentPath(fileName), false, onDataLoaded));
    }

    //直接载入并返回载入的数据
    public static void LoadSteamingData(string fileName, Action<byte[]> onDataLoaded)
    {
        if (!IsPersistantAvailable)
        {
            onDataLoaded(null);
            return;
        }
        // Same flow as LoadPersistentData, but on devices the streaming path gets no file scheme
        // prefix.
        ConstructManager.Instance.StartCoroutine(LoadPathDataCoroutine(FileToStreamingPath(fileName), true, onDataLoaded));
    }

    //利用Async方式读取数据
    private static IEnumerator LoadPathDataCoroutine(string path, bool isStreamingAsset, Action<byte[]> action)
    {
        if (isStreamingAsset)
        {
            if (Application.isEditor)
            {
                path = "file:///" + path;
            }
        }
        else
        {
            if (Application.isEditor)
            {
                path = "file:///" + path;
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                path = "file://" + path;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                path = "file://" + path;
            }
        }
        Debug.LogWarning("LoadPathDataCoroutine = " + path);
        using (var www = new WWW(path))
        {
            // Waits until the request finishes. On success the callback gets the bytes; on any error
            // it gets null.
            yield return www;

            if (www.isDone)
            {
                if (string.IsNullOrEmpty(www.error))
                {
                    action(www.bytes);
                    Debug.LogWarning("Load Success!!! : " + path);
                }
                else
                {
                    action(null);
                    Debug.LogError("Load Error : " + www.error + " While Load : " + path);
                }
            }
        }
    }

    public static int GetTimeStamp()
    {
        int timeStamp;
        DateTime dt = DateTime.Now;
        // Ticks are 100 ns units, so after subtracting the fixed tick offset, dividing by
        // 10,000,000 gives whole seconds. The cast to int truncates.
        timeStamp = (int)((dt.ToUniversalTime().Ticks - 621355968000000000) / 10000000);
        return timeStamp + _timeStampAdjust;
    }

    public static int GetTimeStampOfDay()
    {
        // The day start is local midnight without the server offset, so any offset from
        // SetServerTime carries into this result.
        return GetTimeStamp() - GetTimeStampDayStart();


    }
    //获取当天零点的时间戳
    public static int GetTimeStampDayStart()
    {
        DateTime today = System.DateTime.Today;
        int timeStamp = (int)((today.ToUniversalTime().Ticks - 621355968000000000) / 10000000);
        return timeStamp;
    }

    //5020 -> 01:23:40
    public static string TimeStampToStr_HourMinSec(int time)
    {
        // Hours are not wrapped at 24: 90000 gives 25:00:00.
        int sec = time % 60;
        int min = (time / 60) % 60;
        int hour = time / 3600;
        string s = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, min, sec);
        return s;
    }

    //  123秒 => 2:03
    public static string TimeStampToStr_MinSec(int timeStamp)
    {
        // Minutes wrap at 60 and hours are dropped: 3725 seconds give 2:05, not 62:05.
        var sec = timeStamp % 60;
        var min = (timeStamp / 60) % 60;
        string s = string.Format("{0}:{1:D2}", min, sec);
        return s;
    }

    // 52123毫秒 ==> 52:12
    public static string TimeStampToStr_SecMicro(int timeStamp)
    {
        // Input is milliseconds, the second field shows hundredths, and whole minutes are dropped.
        // For example, 61050 gives sec 1 and 50 / 10 = 5, shown as 1:05.
        int sec = (timeStamp / 1000) % 60;
        int micro = (timeStamp % 1000) / 10;
        string s = string.Format("{0}:{1:D2}", sec, micro);
        return s;
    }

    //设置服务器的时间
    public static void SetServerTime(int serverTime)
    {
        int timeStamp;
        DateTime dt = DateTime.Now;
        // Example: a server time of 1000 against a local 990 stores an adjust of 10, so later
        // GetTimeStamp calls run 10 seconds ahead of the local clock.
        timeStamp = (int)((dt.ToUniversalTime().Ticks - 621355968000000000) / 10000000);
        _timeStampAdjust = serverTime - timeStamp;
    }

    /// <summary>
    /// 设置层级
    /// </summary>
    /// <param name="transGo">目标</param>
    /// <param name="layerName">层级名称</param>
    public static void SetLayer(Transform transGo, string layerName)
    {
        // The name is resolved through LayerMask.NameToLayer, and the whole hierarchy below
        // transGo changes with no layers excepted.
        SetLayer(transGo, LayerMask.NameToLayer(layerName));
    }

    /// <summary>
    /// 设置层级,可填充ExceptLayer，排除指定的层级。
    /// </summary>
    /// <param name="transGo">目标</param>
    /// <param name="layer">层id</param>
    /// <param name="exceptLayer">需要排除的层</param>
    public static void SetLayer(Transform transGo, int layer, params int[] exceptLayer)
    {
        // An object whose current layer is in exceptLayer keeps it, but its children are still
        // visited. So SetLayer(root, 5, 8) leaves layer 8 objects alone while their other
        // descendants move to 5.
        bool isNotReplaceLayer = false;
        if (exceptLayer != null)
        {
            for (int i = 0; i < exceptLayer.Length; i++)
            {
                if (transGo.gameObject.layer == exceptLayer[i])
                {
                    isNotReplaceLayer = true;
                    break;
                }
            }
        }

        if (!isNotReplaceLayer)
            transGo.gameObject.layer = layer;

        if (transGo.childCount <= 0)
            return;

        for (int i = 0; i < transGo.childCount; i++)
        {
            SetLayer(transGo.GetChild(i), layer, exceptLayer);
        }
    }

    public static Transform FindChild(Transform pParent, string name)
    {
        // GetComponentsInChildren includes pParent itself and by default skips inactive objects.
        // The first name match in that order wins, and null means no match.
        Transform[] trans = pParent.GetComponentsInChildren<Transform>();
        for (int i = 0; i < trans.Length; i++)
        {
            if (trans[i].gameObject.name == name)
            {
                return trans[i];
            }
        }
        return null;
    }

    // PointNode:name 或者 x,y (14,5)
    public static Vector3 TargetStrToPos(string targetStr)
    {
        // A missing node, fewer than two comma fields or a failed number parse all leave
        // Vector3.zero. Fields past the second are ignored, and z is never set.
        Vector3 resultPos = Vector3.zero;
        // "PointNode:Gate" looks up the node named Gate through PathManager; anything else is read
        // as x,y, so "14,5" gives (14, 5, 0).
        bool bPointNode = targetStr.StartsWith(PointNodeKey);
        if (bPointNode)
        {
            var nodeName = targetStr.Substring(PointNodeKey.Length);
            var node = PathManager.Instance.FindPointNode(nodeName);
            if (node != null)
            {
                resultPos = node.worldPosition;
            }
        }
        else
        {
            var poss = targetStr.Split(',');
            if (poss.Length >= 2)
            {
                var posx = 0.0f;
                var posy = 0.0f;
                if (float.TryParse(poss[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out posx) && float.TryParse(poss[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out posy))
                {
                    resultPos.x = posx;
                    resultPos.y = posy;
                }
            }
        }
        return resultPos;
    }

    //判断当前Animator是否播放完
    public static bool IsAnimatorPlaying(Animator _animator)
    {
        // Only layer 0 is checked. A looping state always counts as playing, and a non-looping one
        // counts while normalizedTime is below 1, so 0.98 is playing and 1.0 is finished.
        var stateInfo = _animator.GetCurrentAnimatorStateInfo(0);
        return stateInfo.loop || !(stateInfo.normalizedTime >= 1.0f);
    }

    public static void ImportentError(string error)
    {
        // In the editor the message is dropped; only player builds log it as an error.
        if (Application.isEditor)
        {
        }
        else
        {
            Debug.LogError(error);
        }
    }

    public static void WriteTextFileLine(string path, IList contents)
    {
    }

}
