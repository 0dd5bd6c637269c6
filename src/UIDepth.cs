/*
 * Reassigns the sorting orders of all renderers under this object so they start at SortingOrder
 * and keep their relative layering, with no gaps between layers.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;

/// <summary>
/// UI控件添加此节点，控制层级，以UI的ORDER为基础
/// </summary>
[LuaCallCSharp(GenFlag.No)]
public class UIDepth : MonoBehaviour
{
    [SerializeField] public int SortingOrder = 0;

    private void Start()
    {
        SetDepth();
    }

    [ContextMenu("Reset")]
    public void SetDepth()
    {
        Renderer[] rends = GetComponentsInChildren<Renderer>();
        List<Renderer> temp = new List<Renderer>();
        for (int i = 0; i < rends.Length; i++)
        {
            temp.Add(rends[i]);
        }

        if (temp.Count == 0)
        {
            return;
        }

        // Example: orders 5, 5, 8, 20 with SortingOrder 100 become 100, 100, 101, 102; equal
        // orders stay equal.
        temp.Sort(delegate(Renderer x, Renderer y) { return x.sortingOrder - y.sortingOrder; });


        int lastOrder = temp[0].sortingOrder;
        int newOrder = SortingOrder;
        for (int i = 0; i < temp.Count; i++)
        {
            if (temp[i].sortingOrder != lastOrder)
            {
                lastOrder = temp[i].sortingOrder;
                newOrder++;
            }

            temp[i].sortingOrder = newOrder;
        }
    }
}
