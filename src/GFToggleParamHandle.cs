/*
 * Reports this Toggle to the parameter toggle group when it turns on; turning off is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class GFToggleParamHandle : MonoBehaviour
{
    public GFParamToggleGroup ParamToggleGroup;

    public void OnToggleStateChanged(bool check)
    {
        if (check == true)
        {
            Toggle t = this.GetComponent<Toggle>();
            this.ParamToggleGroup.OnToggleChosen(t);
        }
    }
}
