// Stand-in for PlayMaker's HutongGames.PlayMaker.FsmEvent (PlayMaker's runtime is not available here); events are matched by name.
using System;

namespace HutongGames.PlayMaker
{
    [Serializable]
    public class FsmEvent
    {
        public string Name;

        public FsmEvent(string name) { Name = name; }

        public static FsmEvent Finished { get; } = new FsmEvent("FINISHED");

        public static bool IsNullOrEmpty(FsmEvent fsmEvent) => fsmEvent == null || string.IsNullOrEmpty(fsmEvent.Name);
    }
}
