/*
 * Keeps a name-keyed set of IGamePan objects for each board square. GetGameState loads, attaches
 * and caches a pan on first request, while RemoveGameState and ClearGameState detach pans from one
 * square or from every square. Init must run first, since every lookup indexes the list by block
 * Index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PanStateManager
{
    /// <summary>
    /// Holds Width * Height dictionaries after Init, one per square, each mapping a pan name to its
    /// attached instance.
    /// </summary>
    private List<Dictionary<string, IGamePan>> GameStateDic = new List<Dictionary<string, IGamePan>>();

    public PanStateManager()
    {

    }

    public void Init(PuzzleBoard parentBoard)
    {
        int squareCount = parentBoard.Width * parentBoard.Height;
        GameStateDic = new List<Dictionary<string, IGamePan>>(squareCount);

        for (int i = 0; i < squareCount; ++i)
        {
            GameStateDic.Add(new Dictionary<string, IGamePan>());
        }
    }

    public IGamePan GetGameState(PuzzleBlockInstance blockInstance,string name)
    {
        int index = blockInstance.Index;
        IGamePan result = null;
        GameStateDic[index].TryGetValue(name, out result);
        
        // On a miss, the named object is loaded, attached to the block and cached, so later calls
        // with the same name return that same instance.
        if (result == null)
        {
            var prefab = GameMain.Instance.LoadObject(name);
            result = prefab.GetComponent<IGamePan>();
            result.AddToTarget(blockInstance);
            GameStateDic[index].Add(name,result);
        }
        
        return result;
    }
    
    public void RemoveGameState(PuzzleBlockInstance bi, string name)
    {
        int index = bi.Index;
        IGamePan result = null;

        if (GameStateDic == null || GameStateDic[index] == null)
        {
            Debug.LogError("Error Index " + index + " name " + name);
            return;
        }
        bool found = GameStateDic[index].TryGetValue(name, out result);
        if (found )
        {
            GameStateDic[index].Remove(name);
            result.RemoveFromTarget();
        }
    }
    
    public void ClearGameState(String name)
    {
        IGamePan result = null;

        for (int index = 0; index < GameStateDic.Count; ++index)
        {
            bool found = GameStateDic[index].TryGetValue(name, out result);
            if (found )
            {
                GameStateDic[index].Remove(name);
                result.RemoveFromTarget();
            }
        }
    }
}
