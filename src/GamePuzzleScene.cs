/*
 * Drives the view that holds one or more puzzle boards. InitScene places every board view at its
 * offset, snaps the root to the last board, and starts a coroutine that pans the shared
 * BoardGroupRoot across each board's positions in reverse order. Each pan is a 1.5 s DOTween local
 * move, and its completion clears _isMoving, which the coroutine polls every frame before taking
 * the next step. Other members send level, target and bonus-coin data to Lua as tables fired
 * through LuaManager events, or forward grid lookups to the current board, so Bind must run before
 * any of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Garvora.Lua;
using PelviRio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using XLua;

public class GamePuzzleScene : MonoBehaviourEx
{
    public CanvasGroup PanCanvsGroup;
    public Transform BoardGroupRoot;

    private readonly GameNodeAniSeqManager _aniSeqManager = new GameNodeAniSeqManager();
    /// <summary>
    /// Reads through SceneInstance.CurrentBoard, so it throws a NullReferenceException if Bind has
    /// not been called yet.
    /// </summary>
    public GridLayoutGroup BlockGrids { get { return _CurrentBoard.BoardView.BlockGrids; } }
    public GameNodeAniSeqManager AniSeqManager { get { return _aniSeqManager; } }

    private PuzzleSceneInstance SceneInstance;
    protected PuzzleBoard _CurrentBoard { get { return SceneInstance.CurrentBoard; } }
    private bool _isNavigating;
    private bool _isMoving;

    public void Bind(PuzzleSceneInstance scene)
    {
        SceneInstance = scene;
    }

    public void InitScene(PuzzleBoard[] boards)
    {
        for (int i = 0; i < boards.Length; ++i)
        {
            boards[i].BoardView.SetPosition(boards[i].Offset);
        }
        // The view starts on the last board, which is also the board NavigateBoards visits first.
        JumpTo(boards[boards.Length - 1]);
        StartCoroutine(NavigateBoards());
    }

    public void LeaveScene()
    {
        LuaManager.FireLuaEvent("evtGameEnd");
        GameMain.Instance.TopLayer.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        WindAlongDropPathEffect.ClearWindConfig();
    }

    /// <summary>
    /// Boards are visited from the highest index down, and each board's positions from the last
    /// down. For example, two boards with one position each are visited as Boards[1] pos[0], then
    /// Boards[0] pos[0]. Each step waits until the tween clears _isMoving, so moves never overlap
    /// here, and _isNavigating stays true until 0.1 s after the final move.
    /// </summary>
    IEnumerator NavigateBoards()
    {
        _isNavigating = true;


        yield return new WaitForSeconds(PlaneTargetConfiguration.Instance.sMultiBoardStartShowTime);
        for (int i = SceneInstance.Boards.Length - 1; i >= 0 ; --i)
        {
            List<Vector2> pos = SceneInstance.Boards[i].GetPositions();
            for (int j = pos.Count - 1; j >= 0 ; --j)
            {
                // The switch sound is skipped for every position of the last board, the board that
                // is already on screen.
                if (i != SceneInstance.Boards.Length - 1)
                {
                    WwiseAudioManager.Instance.PostEvent(WwiseAudioManager.EventType.SceneSwitch);
                }
                // pos[j] is a Vector2, so this resolves to the private Vector3 overload with z set
                // to 0, and that overload plays no sound of its own.
                StartMoveTo(pos[j]);
                
                while (IsMoving())
                {
                    yield return null;
                }
            }
        }
        yield return new WaitForSeconds(0.1f);
        _isNavigating = false;
    }

    public void InitLevelInspector( GameData gameData,List<LevelData.LevelTarget> totalTargets)
    {
        using (LuaTable levelData = LuaManager.Instance.NewTable())
        {
            // A LevelId of -1 sends a name instead of a number: AssetName when it has text,
            // otherwise the object's name.
            if (gameData.LevelId == -1)
            {
                levelData.Set("Level", string.IsNullOrEmpty(gameData.AssetName) ? gameData.name : gameData.AssetName);
            }
            else
            {
                levelData.Set("Level", gameData.LevelId);
            }
            levelData.Set("Limit", gameData.MoveStep);

            using (LuaTable targetsData = LuaManager.Instance.NewTable())
            {
                for (int i = 0; i < totalTargets.Count; ++i)
                {
                    string path = UIUtilityManager.GetTargetPicPath(totalTargets[i].Type);
                    // Each target's sprite is taken from the Image on the prefab loaded from
                    // Resources at the path for that target's type.
                    Sprite sp = Resources.Load<GameObject>(path).GetComponent<Image>().sprite;
                    using (LuaTable targetData = LuaManager.Instance.NewTable())
                    {
                        targetData.Set("Sprite", sp);
                        targetData.Set("Count", totalTargets[i].Count);
                        // Lua arrays start at 1, so target i is stored under key i + 1.
                        targetsData.Set(i + 1, targetData);
                    }
                }
                levelData.Set("Targets", targetsData);
            }

            LuaManager.FireLuaEvent("evtLuaInitLevelInspector", levelData);

        }
    }

    public void NotifyTargetCountChange(int index,int count, bool changed)
    {
        using (LuaTable switchData = LuaManager.Instance.NewTable())
        {
            switchData.Set("Index", index);
            switchData.Set("Count", count);
            switchData.Set("Changed", changed);
            LuaManager.FireLuaEvent("evtLuaTargetNumChanged", switchData);
        }
    }

    public void UpdateBonusCoin(int coin, float delay)
    {
        // The Lua update is deferred by delay seconds through UnityTimer; the coin value is
        // captured now, not read when the timer fires.
        UnityTimer.Instance.StartTimer(delay, () => 
        {
            UpdateBonusCoinInternal(coin);
        });
    }

    void UpdateBonusCoinInternal(int coin)
    {
        using (LuaTable data = LuaManager.Instance.NewTable())
        {
            data.Set("Count", coin);
            LuaManager.FireLuaEvent("evtLuaLastBonusCoinUpdate", data);
        }
    }

    public Transform GetGridLayer(string name)
    {
        return _CurrentBoard.BoardView.GetGridLayer(name);
    }

    public GamePuzzleBlock GetGameBlock(int x, int y)
    {
        return _CurrentBoard.GetGameBlock(x, y);
    }

    public void JumpTo(PuzzleBoard currentBoard)
    {
        // Negating the board's position brings that board to the origin of the root's parent,
        // instantly rather than with a tween as StartMoveTo does.
        BoardGroupRoot.localPosition = -currentBoard.GetPosition();
    }

    public void StartMoveTo(PuzzleBoard currentBoard)
    {
        StartMoveTo(currentBoard.GetPosition());
        WwiseAudioManager.Instance.PostEvent(WwiseAudioManager.EventType.SceneSwitch);
    }

    void StartMoveTo(Vector3 boardPos)
    {
        // IsMoving reports true from here until the 1.5 s InOutSine tween finishes and its
        // OnComplete clears the flag.
        _isMoving = true;
        Vector3 locPos = -boardPos;
        BoardGroupRoot.DOLocalMove(locPos, 1.5f)
            .SetEase(Ease.InOutSine).OnComplete(()=> 
            {
                _isMoving = false;
            });
    }

    public bool IsMoving()
    {
        return _isMoving;
    }

    public bool IsNavigating()
    {
        return _isNavigating;
    }
}
