/*
 * Singleton that sets up the UI canvas. On the first Awake it picks the CanvasScaler's match axis
 * from the screen's aspect ratio, and it switches its world camera's clear flags when game start
 * and end events arrive.
 */
using PelviRio;
using UnityEngine;
using UnityEngine.UI;
using XLua;

/// <summary>
/// SLGUI画布
/// </summary>
[LuaCallCSharp(XLua.GenFlag.No)]
public class SingleUICanvas : Singleton<SingleUICanvas>
{
    /// <summary>
    /// 屏幕标准比
    /// </summary>
    private const float ScreenStandard = 16f / 9f;

    private Camera _camera;

    /// <summary>
    /// UICanvas
    /// </summary>
    public Canvas UICanvas;

    /// <summary>
    /// 获取SLGUI画布Clone实例
    /// </summary>
    public static SingleUICanvas Instance
    {
        get { return Singleton<SingleUICanvas>.Instance; }
    }


    protected override void Awake()
    {
        base.Awake();
        // A duplicate instance stops here and leaves the first one's setup in place.
        if (IsDuplicate)
        {
            return;
        }

        UICanvas = GetComponent<Canvas>();

        var canvasScaler = GetComponent<CanvasScaler>();
        if (canvasScaler != null)
        {
            //计算目前分辨率实际比例
            var realScreen = (float) Screen.width / Screen.height;
            // Screens narrower than this ratio match width (0), wider ones match height (1). For
            // example, 1440×1080 gives 1.33 and matches width, while 2340×1080 gives 2.17 and
            // matches height.
            if (realScreen < 1.7677778f)
            {
                //x矫正
                canvasScaler.matchWidthOrHeight = 0;
            }
            else
            {
                //y矫正
                canvasScaler.matchWidthOrHeight = 1;
            }
        }
    }

    private void Start()
    {
        CitrusEventManager.instance.AddListener<PuzzleGameMainEvent>(OnGameEvent);

        // Read in Start, after Awake has assigned UICanvas.
        _camera = UICanvas.worldCamera;
    }

    public override void OnDestroy()
    {
        // Removes the listener that Start added.
        CitrusEventManager.instance.RemoveListener<PuzzleGameMainEvent>(OnGameEvent);

        base.OnDestroy();
    }

    void OnGameEvent(PuzzleGameMainEvent e)
    {
        switch(e.EventType)
        {
            case GameEventType.GAME_START_OVER:
                // After game start the camera stops clearing; after game end it clears only depth.
                _camera.clearFlags = CameraClearFlags.Nothing;
                break;
            case GameEventType.GAME_END_OVER:
                _camera.clearFlags = CameraClearFlags.Depth;
                break;
        }
    }
}
