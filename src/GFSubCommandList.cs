/*
 * Shows the commands of the current command set on buttons, with the set's name on the first item,
 * and chooses one by click or by a ChooseSubCommand event. A name is accepted only if the manager
 * finds a handler for it in the set named by the command set list's CurrentCommandSet. It is then
 * stored in CurrentCommand and the parameter toggles are refilled. An event carrying more values
 * has its first value used and the rest re-raised as EditParam. The back button hides this panel
 * and shows the command set list again.
 */
using PelviRio;
using UnityEngine;
using UnityEngine.UI;

public class GFSubCommandList : MonoBehaviour
{
    public GoldenFingerManager GFManager;
    public Transform ItemGroup;

    public string CurrentCommand
    {
        get;
        private set;
    }

    public void ResetButtonList()
    {
        string cmdSetName = this.GFManager.CommandSetList.CurrentCommandSet;
        GoldenFingerManager.HandlerSetInfo info = this.GFManager.GetHandlerSetInfo(cmdSetName);
        string[] names = this.GFManager.GetSubCommandNames(info);
        int i = 0;
        // Child 0 shows the set name. Child k shows names[k-1], and children past the name count
        // are blanked, which ChooseSubCommand then ignores.
        foreach (Transform child in ItemGroup)
        {
            if (i == 0)
            {
                Text t = child.Find("Text").GetComponent<Text>();
                t.text = info.name;
            }
            else
            {
                Text t = child.Find("Text").GetComponent<Text>();
                if (i > names.Length)
                {
                    t.text = string.Empty;
                }
                else
                {
                    t.text = names[i - 1];
                }
            }
            i++;
        }
    }

    public void OnBackButtonClicked()
    {
        this.gameObject.SetActive(false);
        GFManager.CommandSetList.gameObject.SetActive(true);
    }

    void GFEventHandler(GoldenFingerManager.GoldenFingerEvent e)
    {
        if (e.oType == GoldenFingerManager.GoldenFingerEvent.OperationType.ChooseSubCommand)
        {
            this.ChooseSubCommand(e.values[0] as string);
            // Raised after ChooseSubCommand so the parameter editor finds the new CurrentCommand.
            if (e.values.Count > 1)
            {
                e.values.RemoveAt(0);
                e.oType = GoldenFingerManager.GoldenFingerEvent.OperationType.EditParam;
                CitrusEventManager.instance.Raise(e);
            }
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

    public void OnButtonClicked(Button button)
    {
        Text t = button.transform.Find("Text").GetComponent<Text>();
        string cmdName = t.text;
        this.ChooseSubCommand(cmdName);
    }

    public void ChooseSubCommand(string cmdName)
    {
        if (!string.IsNullOrEmpty(cmdName))
        {
            string cmdSetName = this.GFManager.CommandSetList.CurrentCommandSet;
            GoldenFingerManager.HandlerSetInfo setInfo = this.GFManager.GetHandlerSetInfo(cmdSetName);
            GoldenFingerManager.HandlerInfo info = this.GFManager.GetHandlerInfo(setInfo, cmdName);
            if (info != null)
            {
                this.CurrentCommand = cmdName;
                GFManager.ParamToggleGroup.ResetToggleList();
            }
        }
    }
}
