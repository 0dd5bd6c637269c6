/*
 * Lists the parameters of the current command on a group of toggles and opens the parameter editor
 * for the one picked. The command is looked up from the command set list's CurrentCommandSet and
 * the sub-command list's CurrentCommand, so both must be set before ResetToggleList or
 * EditParameter runs. A parameter is picked either when a toggle turns on, which Update checks
 * every frame, or by an EditParam event whose first value is the parameter name.
 */
using System.Collections;
using System.Collections.Generic;
using PelviRio;
using UnityEngine;
using UnityEngine.UI;

public class GFParamToggleGroup : MonoBehaviour
{

    public GoldenFingerManager GFManager;

    public void ResetToggleList()
    {
        string cmdSetName = this.GFManager.CommandSetList.CurrentCommandSet;
        GoldenFingerManager.HandlerSetInfo setInfo = this.GFManager.GetHandlerSetInfo(cmdSetName);
        string cmdName = this.GFManager.SubCommandList.CurrentCommand;
        GoldenFingerManager.HandlerInfo info = this.GFManager.GetHandlerInfo(setInfo, cmdName);

        GoldenFingerManager.ParameterInfo[] paramInfos = info.Params;
        string[] names = this.GFManager.GetParameterNames(info);
        int i = 0;
        foreach (Transform child in transform)
        {
            // The first child is a title showing the command name. Later children are toggles
            // whose labels read "name: " followed by the matching ParameterInfo converted to text.
            // Children beyond the parameter count get an empty label.
            if (i == 0)
            {
                Text t = child.GetComponent<Text>();
                t.text = info.name;
            }
            else
            {
                Text t = child.Find("Label").GetComponent<Text>();
                if (i > names.Length)
                {
                    t.text = string.Empty;
                }
                else
                {
                    t.text = names[i - 1] + ": " + info.Params[i - 1];
                }
            }
            i++;
        }
    }

    void Update()
    {
        Running();
    }

    private void Running()
    {

        // Only the first active toggle is taken. OnToggleChosen turns all toggles off, so a pick
        // is handled once rather than on every frame.
        IEnumerator<Toggle> v = this.gameObject.GetComponent<ToggleGroup>().ActiveToggles().GetEnumerator();
        bool result = v.MoveNext();
        if (result == true)
        {
            this.OnToggleChosen(v.Current);
        }
    }

    void GFEventHandler(GoldenFingerManager.GoldenFingerEvent e)
    {
        if (e.oType == GoldenFingerManager.GoldenFingerEvent.OperationType.EditParam)
        {
            this.EditParameter(e.values[0] as string);
        }
    }

    // Use this for initialization
    void Awake()
    {
        CitrusEventManager.instance.AddListener<GoldenFingerManager.GoldenFingerEvent>(GFEventHandler);
    }

    void OnDestroy()
    {
        CitrusEventManager.instance.RemoveListener<GoldenFingerManager.GoldenFingerEvent>(GFEventHandler);
    }

    public void OnToggleChosen(Toggle toggle)
    {
        // Toggles are cleared first so the Update poll does not reopen the editor on the next
        // frame.
        this.GetComponent<ToggleGroup>().SetAllTogglesOff();
        Transform t = toggle.transform.Find("Label");
        Text valueText = t.GetComponent<Text>();
        string str = valueText.text;
        if (!string.IsNullOrEmpty(str))
        {
            // The name is the label text before the first colon. Blank labels and labels without a
            // colon open nothing.
            int sepIndex = str.IndexOf(':');
            if (sepIndex != -1)
            {
                string name = str.Substring(0, sepIndex);
                this.EditParameter(name);
            }
        }
    }

    public void EditParameter(string parName)
    {
        string cmdSetName = this.GFManager.CommandSetList.CurrentCommandSet;
        GoldenFingerManager.HandlerSetInfo setInfo = this.GFManager.GetHandlerSetInfo(cmdSetName);
        string cmdName = this.GFManager.SubCommandList.CurrentCommand;
        GoldenFingerManager.HandlerInfo info = this.GFManager.GetHandlerInfo(setInfo, cmdName);

        // Unknown parameter names leave the editor closed.
        GoldenFingerManager.ParameterInfo paramInfo = this.GFManager.GetParameterInfo(info, parName);
        if (paramInfo != null)
        {
            this.GFManager.ParameterEditControl.ShowWithParameterInfo(paramInfo);
        }
    }
}
