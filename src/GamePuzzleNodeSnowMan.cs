/*
 * Handles an HP node shown as pizzas on plates. Each HP loss flies one pizza out, with flights
 * spaced at least PizzaFlyInterval apart. Once HP falls below 1, the plate moves into the shadow
 * layer and its animation plays. Awake records where the pizzas and plates start, and Reset
 * restores them and returns Plates[0] to its first parent and sibling slot. Unload waits three
 * seconds before stopping the animations and unloading.
 */
using System.Collections.Generic;
using PelviRio;
using UnityEngine;
using UnityEngine.UI;

public class GamePuzzleNodeSnowMan : GamePuzzleHPNode
{
    public Image[] Pizzas;
    public Image[] Plates;
    public Animation[] PizzaAni;
    public Animation PlateAni;
    [TooltipAttribute("收集的间隔")]
    public float PizzaFlyInterval;
    [TooltipAttribute("收集的变大最终scale")]
    public Vector3 collectFinalScale;
    [TooltipAttribute("变大的时长")]
    public float scaleTime;

    private List<Vector3> _pizzaInitPos = new List<Vector3>();
    private List<Vector3> _plateInitPos = new List<Vector3>();
    /// <summary>
    /// Start time of the latest pizza flight, whether it has played or is only scheduled.
    /// </summary>
    private float _lastPizzaFlyTime = -1.0f;
    /// <summary>
    /// Null until the plate animation first runs; Reset uses it to undo the reparenting.
    /// </summary>
    private Transform _plateInitParent;
    private int _plateInitSibling;

    protected override void Awake()
    {
        base.Awake();
        InitPizzasPostion();
    }

    public override void Reset()
    {
        base.Reset();
        if (_plateInitParent != null)
        {
            Plates[0].transform.SetParent(_plateInitParent);
            Plates[0].transform.SetSiblingIndex(_plateInitSibling);
            _plateInitParent = null;
        }
        ResetPizzas();
    }

    public override void SetHPScene()
    {

    }

    protected override Sprite GetCurrentHPTexture()
    {
        return null;
    }

    protected override void OnHPDown()
    {
        Singleton<WwiseAudioManager>.Instance.PostEvent(PopEvent);
        // With 4 pizzas, HitPoint 3 picks PizzaAni[0] and HitPoint 0 picks PizzaAni[3], so
        // HitPoint must be from 0 to Pizzas.Length - 1.
        GameObject pizza = PizzaAni[Pizzas.Length - NodeInstance.HitPoint - 1].gameObject;
        FlyToTarget flyToTarget = pizza.GetComponent<FlyToTarget>();
        float time = Time.time;
        flyToTarget.SetConfig(collectFinalScale, scaleTime);
        // Spacing: with a 0.2 s interval, last flight at 10.0 and now 10.05, the flight is
        // scheduled 0.15 s later at 10.2 and becomes the new last; another hit at 10.1 waits until
        // 10.4.
        if (time < _lastPizzaFlyTime + PizzaFlyInterval)
        {
            Singleton<UnityTimer>.Instance.StartTimer(_lastPizzaFlyTime + PizzaFlyInterval - Time.time,flyToTarget.PlayPizzaFlyAnimation);
            _lastPizzaFlyTime += PizzaFlyInterval;
        }
        else
        {
            // No flight is pending within the interval, so this one plays at once.
            _lastPizzaFlyTime = time;
            flyToTarget.PlayPizzaFlyAnimation();
        }
        ClickAni.Play();

        // Fires when the last pizza has gone.
        if (NodeInstance.HitPoint < 1)
        {
            PlayPizzaPlateAnimation();
        }
    }


    public void PlayPizzaPlateAnimation()
    {
        // Saved only on the first call, so repeated calls keep the original parent until Reset
        // restores it and clears the field.
        if (_plateInitParent == null)
        {
            _plateInitParent = Plates[0].transform.parent;
            _plateInitSibling = Plates[0].transform.GetSiblingIndex();
        }
        // The node moves to the shadow layer as its first child, and Plates[0] becomes the second
        // child of Plates[1].
        transform.SetParent(GameMain.Instance.ShadowLayer);
        Plates[0].transform.SetParent(Plates[1].transform);
        transform.SetSiblingIndex(0);
        Plates[0].transform.SetSiblingIndex(1);
        PlateAni.Play();
    }

    public override void Unload()
    {
        // The stops, the reparenting and base.Unload all run inside the timer, three seconds after
        // the call.
        SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(3.0f, () =>
        {
            // Pizzas is indexed by PizzaAni's length, so both arrays must be the same size.
            for (int i = 0; i < PizzaAni.Length; i++)
            {
                PizzaAni[i].Stop();
                Pizzas[i].transform.SetParent(PresentationObj.transform);
            }
            PlateAni.Stop();
            ClickAni.Stop();
            base.Unload();

        });
    }

    private void InitPizzasPostion()
    {
        for (int i = 0; i < Pizzas.Length; i++)
        {
            _pizzaInitPos.Add(Pizzas[i].transform.localPosition);
        }
        for (int i = 0; i < Plates.Length; i++)
        {
            _plateInitPos.Add(Plates[i].transform.localPosition);
        }
    }

    private void ResetPizzas()
    {
        for (int i = 0; i < Pizzas.Length; i++)
        {
            // Restores the positions that Awake recorded, in the same order.
            Pizzas[i].transform.localPosition = _pizzaInitPos[i];
            Pizzas[i].transform.localScale = Vector3.one;
            Pizzas[i].enabled = true;
        }
        for (int i = 0; i < Plates.Length; i++)
        {
            Plates[i].transform.localPosition = _plateInitPos[i];
        }

    }

    public void AdjustGameNodePosition(List<PuzzleSubSnowMan> subNodes)
    {
        Vector3 tempVec = Vector3.zero;
        for (int i = 0; i < subNodes.Count; i++)
        {
            tempVec += subNodes[i].SceneNode.transform.position;
        }
        // Averages the sub-nodes' world positions; sub-nodes at (0,0,0) and (2,0,0) put the node
        // at (1,0,0). The list must not be empty.
        transform.position = tempVec / subNodes.Count;
    }

    public override void DoInfluenceAni(InfluenceParam influPara)
    {
        // Click plays this node's own sound and animation, Wind uses the base behaviour, and other
        // types do nothing.
        if (influPara.InfluType == InfluenceType.Click)
        {
            Singleton<WwiseAudioManager>.Instance.PostEvent(ClickEvent);
            ClickAni.Play();
        }
        else if (influPara.InfluType == InfluenceType.Wind)
        {
            base.DoInfluenceAni(influPara);
        }
    }
}
