// Stand-in for PlayMaker's FSM variable types FsmOwnerDefault and FsmString (PlayMaker's runtime is not available here).
using System;

namespace HutongGames.PlayMaker
{
    // Names the GameObject an action works on; this stand-in only knows "use the FSM's owner".
    [Serializable]
    public class FsmOwnerDefault { }

    [Serializable]
    public class FsmString
    {
        public string Value;

        public static implicit operator FsmString(string value) => new FsmString { Value = value };
    }
}
