/*
 * Serializable holder for an editor-assigned object whose text is read as script source. The first
 * read caches the TextAsset cast. Any other asset type, or none, is logged and yields null.
 */
using System;
using UnityEngine;

[Serializable]
public class LuaAsset
{

    public UnityEngine.Object textAsset = null;

    UnityEngine.TextAsset asset = null;

    string txt = string.Empty;
    public string text
    {

        get
        {
            if (textAsset is UnityEngine.TextAsset)
            {
                if (asset == null)
                {
                    asset = textAsset as UnityEngine.TextAsset;

                }
                return asset.text;
            }
            else
            {
                if (textAsset == null)
                {
                    UnityEngine.Debug.Log("TextAsset NULL");
                }
                else {
                    UnityEngine.Debug.Log(textAsset.GetType());
                }
            }

            return null;
        }
    }
}
