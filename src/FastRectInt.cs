/*
 * An integer rectangle made from a Unity Rect by rounding each field. Contains counts the min
 * edges as inside and the max edges as outside, and Center returns the float midpoint.
 */
using UnityEngine;

/// <summary>
/// 棋盘上的整数矩形（子关卡区域），max 不包含在内。
/// </summary>
public struct FastRectInt
{
    public int x;
    public int y;
    public int width;
    public int height;

    public FastRectInt(Rect rect)
    {
        x = Mathf.RoundToInt(rect.x);
        y = Mathf.RoundToInt(rect.y);
        width = Mathf.RoundToInt(rect.width);
        height = Mathf.RoundToInt(rect.height);
    }

    public int xMin { get { return x; } }
    public int yMin { get { return y; } }
    public int xMax { get { return x + width; } }
    public int yMax { get { return y + height; } }

    public bool Contains(int px, int py)
    {
        // With x = 2 and width = 3, columns 2, 3 and 4 are inside and column 5 is not.
        return px >= xMin && px < xMax && py >= yMin && py < yMax;
    }

    public Vector2 Center()
    {
        return new Vector2(x + width / 2f, y + height / 2f);
    }
}
