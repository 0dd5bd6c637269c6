/*
 * Lets script code wait on an engine yield value or a nested iterator, then get a callback. The
 * wait runs as a coroutine on this MonoBehaviour, and an iterator is started as its own coroutine
 * first.
 */
using System;
using System.Collections;
using UnityEngine;
using XLua;

[LuaCallCSharp(XLua.GenFlag.No)]
public class Coroutine_Runner : MonoBehaviour
{
    public void YieldAndCallback(object to_yield, Action callback)
    {
        StartCoroutine(CoBody(to_yield, callback));
    }

    IEnumerator CoBody(object to_yield, Action callback)
    {
        if (to_yield is IEnumerator)
        {
            yield return StartCoroutine((IEnumerator)to_yield);
        }
        else
        {
            //when a WWW object is yield here, the text a/or bytes is ready to use
            yield return to_yield;
        }
        callback();
    }
}
