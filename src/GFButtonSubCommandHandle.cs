/*
 * Passes this object's own Button to the sub-command list when the button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;


public class GFButtonSubCommandHandle : MonoBehaviour
{
    public GFSubCommandList SubCommandList;

    public void OnButtonClicked()
    {
        Button btn = this.GetComponent<Button>();
        this.SubCommandList.OnButtonClicked(btn);
    }
}
