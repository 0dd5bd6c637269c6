// Stand-in for PlayMaker's PlayMakerFSM component (PlayMaker's runtime is not available here): it runs one Fsm on the player loop.
using HutongGames.PlayMaker;
using UnityEngine;

// The machine enters its start state on Start; when the object is enabled again after that, it
// starts over if RestartOnEnable is set (disabling stops it).
public class PlayMakerFSM : MonoBehaviour
{
    [SerializeField] Fsm fsm = new Fsm();
    bool started;

    public Fsm Fsm
    {
        get => fsm;
        set
        {
            fsm = value;
            fsm.Init(this);
        }
    }

    public string FsmName
    {
        get => fsm.Name;
        set => fsm.Name = value;
    }

    public FsmState[] FsmStates => fsm.States;

    public void SendEvent(string eventName)
    {
        fsm.Event(new FsmEvent(eventName));
    }

    void Awake()
    {
        started = false;
        fsm.Init(this);
    }

    void OnEnable()
    {
        if (started && fsm.RestartOnEnable) fsm.Start();
    }

    void Start()
    {
        started = true;
        fsm.Start();
    }

    void Update()
    {
        fsm.Update();
    }

    void OnDisable()
    {
        if (fsm.RestartOnEnable) fsm.Stop();
    }
}
