/*
 * Base MonoBehaviour for a scene. Awake records the instance as the static current scene, and the
 * class holds the pool lists that derived scenes initialise. Helpers give a GameObject its own
 * sorted Canvas and GraphicRaycaster and can later switch that sorting off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UnityScene : MonoBehaviour
{
    public enum SceneType
    {
			None = 0,
			GameStarting,
			GameLoading,
			GameMainMenu,
			GamePuzzleMain,
			Count,
    };

    public SceneType CurrentSceneType = SceneType.None;

    [SerializeField]
    public List<PoolBossEx> Pools;
    public List<PoolConfig> unimportantPools;

    public const int DefaultSortingOrder = 1100;
    public Transform FaderLayer;

    private List<Canvas> OverideCanvasPool = new List<Canvas>();
    private List<GraphicRaycaster> OverideRaycasterPool = new List<GraphicRaycaster>();

    protected static UnityScene smCurrentScene = null;

    protected Transform GetFaderLayer()
    {
        return FaderLayer;
    }

    public static UnityScene GetCurrentScene()
    {
        return smCurrentScene;
    }

    /// <summary>
    /// A Canvas and a GraphicRaycaster are added only if they are missing, and both are remembered
    /// in lists. Turning the object off and on runs its components' OnDisable and OnEnable again.
    /// </summary>
    protected void AddComponentOveride(GameObject component, int sortingOrder = DefaultSortingOrder, string layerName = "PopUpMenu")
    {
        Canvas comp = component.GetComponent<Canvas>();
        if (comp == null)
        {
            comp = component.AddComponent<Canvas>();
        }

        OverideCanvasPool.Add(comp);
        comp.overrideSorting = true;
        comp.sortingLayerName = layerName;
        comp.sortingOrder = sortingOrder;

        GraphicRaycaster raycaster = component.GetComponent<GraphicRaycaster>();
        if (raycaster == null)
        {
            raycaster = component.AddComponent<GraphicRaycaster>();
        }

        OverideRaycasterPool.Add(raycaster);

        component.SetActive(false);
        component.SetActive(true);
    }

    /// <summary>
    /// This only turns off override sorting. The added components stay on their objects, and the
    /// raycaster list is not cleared.
    /// </summary>
    protected void RemoveCanvasOverrides()
    {
        foreach (Canvas canvas in OverideCanvasPool)
        {
            canvas.overrideSorting = false;
        }
        OverideCanvasPool.Clear();
    }

    /// <summary>
    /// Subclasses that override Awake must call base.Awake, as GameMain does, or GetCurrentScene
    /// will not return them.
    /// </summary>
    protected virtual void Awake()
    {
        smCurrentScene = this;
    }
}
