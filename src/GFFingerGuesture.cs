/*
 * On a long press, makes this Image fully opaque and clickable for three seconds, then makes it
 * transparent and unclickable again. showedFinger stops repeated presses from starting another
 * timer while the image is shown.
 */
using PelviRio;
using UnityEngine;
using UnityEngine.UI;

public class GFFingerGuesture : MonoBehaviour
{

    private bool showedFinger;

    void OnLongPress()
    {
        if (!this.showedFinger)
        {
            this.showedFinger = true;
            this.GetComponent<Image>().raycastTarget = true;
            Color c = this.GetComponent<Image>().color;
            c.a = 1f;
            this.GetComponent<Image>().color = c;

            UnityTimer.Start(null, 3f, () =>
            {
                this.GetComponent<Image>().raycastTarget = false;
                c = this.GetComponent<Image>().color;
                c.a = 0f;
                this.GetComponent<Image>().color = c;
                showedFinger = false;
            });
        }
    }
}
