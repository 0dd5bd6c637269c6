/*
 * Draws a memory readout near the top of the screen on each GUI pass, formatting three values to
 * three decimals.
 */
using UnityEngine;

public class MemoryShow : PelviRio.Singleton<MemoryShow>
{
    public static float GetResidentMemory()
    {
        return 0;
    }

    public static float GetUsedMemory()
    {
        return 0;
    }

    public static float GetAvailableMemory()
    {
        return 0;
    }

    void OnGUI()
    {
        GUIStyle style = new GUIStyle();
        style.normal.background = null;
        style.normal.textColor = new Color(0f, 0.3f, 1f);
        // Example: a 1000-pixel-high screen gives font size 28 and an x offset of 420.
        style.fontSize = (int)(Screen.height * 0.028f);
        GUI.Label(new Rect(15 * style.fontSize, 0, 200, 200), string.Format("MEM:{0:0.000}/{1:0.000}/{2:0.000}", GetResidentMemory(),
                GetUsedMemory(), GetAvailableMemory()), style);
    }
}
