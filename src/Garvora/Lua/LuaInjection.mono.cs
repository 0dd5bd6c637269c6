/*
 * Serializable name–value pairs that can be set in the Inspector, one class per value type:
 * GameObject, string, bool, int, double and AnimationCurve. They hold data only; matching by name
 * is left to whatever code reads them.
 */
using System;
using UnityEngine;
using Garvora.Lua;

namespace Garvora.Lua
{
    [Serializable]
    public class Injection
    {
        public string name;
        public GameObject value;
    }

    [Serializable]
    public class StringInjection
    {
        public string name;
        public string value;
    }

    [Serializable]
    public class BooleanInjection
    {
        public string name;
        public bool value;
    }

    [Serializable]
    public class IntInjection
    {
        public string name;
        public int value;
    }

    [Serializable]
    public class DoubleInjection
    {
        public string name;
        public double value;
    } 

    [Serializable]
    public class AnimationCurveInjection
    {
        public string name;
        public AnimationCurve value;
    }

}
