using UnityEngine;
using UnityEngine.UI;

/*
 * Put on a canvas: matches its CanvasScaler to the screen width or height by the screen's aspect,
 * the way SingleUICanvas does for the main UI canvas.
 */
public class CanvasSizeAdaptor : MonoBehaviour
{
    private void Awake()
    {
        var canvasScaler = GetComponent<CanvasScaler>();
        if (canvasScaler != null)
        {
            var realScreen = (float) Screen.width / Screen.height;
            canvasScaler.matchWidthOrHeight = realScreen < 1.7677778f ? 0 : 1;
        }
    }
}
