/*
 * Keeps a UI object hidden until its recorded image and text resources are in place, then shows it
 * and notifies listeners. DoRecord fills the three record arrays from all children, and Awake
 * applies fonts. Start hides the object, starts image loading and polls every record each frame
 * until none reports IsLoading. The object is then shown, the Lua behaviour's OnShow runs, and the
 * pending callback fires once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using TMPro;
using XLua;
using Random = UnityEngine.Random;

[LuaCallCSharp(GenFlag.No)]
public class UIResLoader : MonoBehaviour
{
    /// <summary>
    /// All three arrays must be non-null before Awake and LoadData, since both iterate them without
    /// checks; DoRecord fills them.
    /// </summary>
    public ImageInfoRecord[] ImageRecordArray;

    public ImageExInfoRecord[] ImageExRecordArray;

    public TextMeshInfoRecord[] TextMeshRecordArray;

    //记录是否 已经Loaded 或者 执行LoadData但没启动Coroutine
    private bool _isLoaded = false;


    private Garvora.Lua.LuaBehaviour luaBehaviour;

    private Action _loadCallback = null;



    // Use this for initialization
    void Awake()
    {




        for (int i = 0; i < TextMeshRecordArray.Length; i++)
        {
            TextMeshRecordArray[i].LoadData();
        }

        luaBehaviour = GetComponent<Garvora.Lua.LuaBehaviour>();

    }

    void Start()
    {
        LoadData();
    }

    public void DoRecord()
    {
        // Passing true includes inactive children, so records under hidden objects are collected
        // too.
        ImageRecordArray = GetComponentsInChildren<ImageInfoRecord>(true);
        ImageExRecordArray = GetComponentsInChildren<ImageExInfoRecord>(true);
        TextMeshRecordArray = GetComponentsInChildren<TextMeshInfoRecord>(true);
    }

    //对已经Loaded或者未Load都尝试设定Callback，确保Callback均被调用到
    public void SetLoadCallback(System.Action action)
    {
        // Once loading has finished the action runs at once; before that only the latest action is
        // kept, replacing any earlier one.
        if (_isLoaded)
        {
            if (action != null)
                action();
        }
        else
        {
            _loadCallback = action;
        }
    }

    public void LoadData()
    {
        //加载时隐藏
        gameObject.SetActive(false);

        for (int i = 0; i < ImageRecordArray.Length; i++)
        {
            ImageRecordArray[i].LoadImageData();
        }

        for (int i = 0; i < ImageExRecordArray.Length; i++)
        {
            ImageExRecordArray[i].LoadImageData();
        }

        //放到Manager上，避免关闭后Loader未结束
        Garvora.Construct.UpdateManager.Instance.StartCoroutine(CrCheckLoadFinish());
    }

    IEnumerator CrCheckLoadFinish()
    {
        // Polls once per frame, scanning all three arrays each time; the wait ends on the first
        // frame where no record is loading.
        yield return new WaitUntil(() =>
        {
            bool isLoading = false;

            for (int i = 0; i < ImageRecordArray.Length; i++)
            {
                if (ImageRecordArray[i].IsLoading)
                {
                    isLoading = true;
                }
            }

            for (int i = 0; i < ImageExRecordArray.Length; i++)
            {
                if (ImageExRecordArray[i].IsLoading)
                {
                    isLoading = true;
                }
            }

            for (int i = 0; i < TextMeshRecordArray.Length; i++)
            {
                if (TextMeshRecordArray[i].IsLoading)
                {
                    isLoading = true;
                }
            }

            return !isLoading;
        });

        //确定已触发跑CrCheckLoadFinish
        _isLoaded = true;

        gameObject.SetActive(true);

        if (luaBehaviour != null)
        {
            //lua组件上的回调暂时没启，那这里调Callback一下
            luaBehaviour.OnShow();
        }

        if (_loadCallback != null)
            _loadCallback();

        //Callback执行完后清除
        _loadCallback = null;
    }

    //语言改变时切换字体
    public static void DoWhileLanguageChange(GameObject goUI)
    {
        // Passing true includes inactive objects, and every TextMeshProUGUI is handled whether or
        // not it carries a TextMeshInfoRecord.
        TextMeshProUGUI[] textMeshProUGUIs = goUI.GetComponentsInChildren<TextMeshProUGUI>(true);

        int length = textMeshProUGUIs.Length;

        for (int i = 0; i < length; i++)
        {
            TextMeshInfoRecord.ReplaceData(textMeshProUGUIs[i]);
        }

    }

}
