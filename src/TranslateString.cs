/*
 * Serializable string wrapper that resolves its content through TranslateManager. The constructor
 * translates only in play mode, while ToString translates again on every call.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using XLua;


[XLua.LuaCallCSharp(XLua.GenFlag.No)]
[System.Serializable]
public struct TranslateString
{
    public string content;
    private string transContent;

    private static TextTranslateInfoSheet sTranslateSheet;

    public TranslateString(string p_content)
        : this()
    {
        content = p_content;
        transContent = string.Empty;

        if (Application.isPlaying)
        {
            Translate();
        }
    }

    public string Translate()
    {
        transContent = TranslateManager.Instance.Translate(content);
        return transContent;
    }

    /// <summary>
    /// Checks the untranslated content, not the cached translation.
    /// </summary>
    public bool IsNullOrEmpty()
    {
        bool result = string.IsNullOrEmpty(content);
        return result;
    }

    public override string ToString()
    {
        return Translate();
    }
}
