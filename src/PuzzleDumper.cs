/*
 * MonoBehaviour that picks dump workers from dumpType on Start, starts each one, and destroys each
 * one in OnDestroy. When the config asks for a local log, a REMOTE setting is turned into
 * REMOTE_WITH_LOCAL_LOG first.
 */
using System.Collections.Generic;
using UnityEngine;

public class PuzzleDumper : MonoBehaviour
{
    public DumpType dumpType;
    public string mtklLog;

    //记录索引
    public int localDumpLogIndex = -1;

    /// <summary>
    /// Filled only in Start; a dumpType not handled by the switch leaves it empty, so nothing
    /// starts or is destroyed.
    /// </summary>
    private List<IPuzzleDumpWorker> _workers = new List<IPuzzleDumpWorker>();

    void Start()
    {
        //开启本地日志就强制转成Plus
        if (dumpType == DumpType.REMOTE && PuzzleDumperConfig.DumpLocalLog)
        {
            // Done before the switch so the flag changes which workers are created.
            dumpType = DumpType.REMOTE_WITH_LOCAL_LOG;
        }
        
        switch (dumpType)
        {
            case DumpType.LOCAL:
                //本地转储
                _workers.Add(new PuzzleLocalDumper());
                break;
            case DumpType.REMOTE:
                //传入TCP服务端
                _workers.Add(new PuzzleRemoteDumper(this));
                break;
            case DumpType.REMOTE_WITH_LOCAL_LOG:
                //传入TCP服务端
                _workers.Add(new PuzzleLocalDumper());
                // The local worker is added first, so it is started and destroyed before the
                // remote one.
                _workers.Add(new PuzzleRemoteDumper(this));
                break;
            case DumpType.BA:
                _workers.Add(new PuzzleBADumper());
                break;
        }

        // Workers start only after all of them have been created.
        foreach (IPuzzleDumpWorker worker in _workers)
        {
            worker.Start();
        }
    }

    private void OnDestroy()
    {
        foreach (IPuzzleDumpWorker worker in _workers)
        {
            worker.Destroy();
        }
    }


}
