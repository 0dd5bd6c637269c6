/*
 * Serializable string-to-int pair kept in private Unity-serialized fields and exposed through
 * read-write properties.
 */
using System;
using UnityEngine;

[Serializable]
public class BasicData
{
    [SerializeField]
    private string key;
    [SerializeField]
    private int val;

    public string Key
    {
        get { return key; }
        set { key = value; }
    }

    public int Val
    {
        get { return val; }
        set { val = value; }
    }
}
