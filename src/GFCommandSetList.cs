/*
 * Fills a column of buttons with command set names. When a name is chosen by click or by a
 * ChooseCommandSet event, it stores the name as CurrentCommandSet, hides itself, then shows and
 * refills the sub-command list. An event with more than one value has its first value used here
 * and the rest re-raised as ChooseSubCommand, so one event can step through several menu levels.
 */
using PelviRio;
using UnityEngine;
using UnityEngine.UI;

public class GFCommandSetList : MonoBehaviour
{
    public GoldenFingerManager GFManager;

    public string CurrentCommandSet
    {
        get;
        private set;
    }

    public Transform ItemGroup;

    private void GFEventHandler(GoldenFingerManager.GoldenFingerEvent e)
    {
        if (e.oType == GoldenFingerManager.GoldenFingerEvent.OperationType.ChooseCommandSet)
        {
            this.ChooseCommandSet(e.values[0] as string);
            // The event object is changed in place and raised again, so later listeners see the
            // shortened value list and the new operation type.
            if (e.values.Count > 1)
            {
                e.values.RemoveAt(0);
                e.oType = GoldenFingerManager.GoldenFingerEvent.OperationType.ChooseSubCommand;
                CitrusEventManager.instance.Raise(e);
            }
        }
    }

    // Use this for initialization
    void Awake()
    {
        CitrusEventManager.instance.AddListener <GoldenFingerManager.GoldenFingerEvent>(GFEventHandler);
    }

    void Start()
    {
        ResetButtonList();
    }

    void OnDestroy()
    {
        CitrusEventManager.instance.RemoveListener<GoldenFingerManager.GoldenFingerEvent>(GFEventHandler);
    }

    public void ResetButtonList()
    {
        string[] names = GFManager.GetCommandSetNames();
        int i = 0;
        // The first child of ItemGroup is skipped. Child k (k ≥ 1) gets names[k-1], and extra
        // children are blanked; for example, 3 names and 5 children leave the last child empty.
        foreach (Transform child in this.ItemGroup)
        {
            if (i == 0)
            {
                i++;
                continue;
            }

            Text t = child.Find("Text").GetComponent<Text>();
            if (i > names.Length)
            {
                t.text = string.Empty;
            }
            else
            {
                t.text = names[i - 1];
            }
            i++;
        }
    }

    public void OnButtonClicked(Button button)
    {
        Text t = button.transform.Find("Text").GetComponent<Text>();
        string name = t.text;
        this.ChooseCommandSet(name);
    }

    public void ChooseCommandSet(string cmdSetName)
    {
        // Empty names, such as those on blanked buttons, and names with no set info are ignored,
        // and the current panel stays shown.
        if (!string.IsNullOrEmpty(cmdSetName))
        {
            GoldenFingerManager.HandlerSetInfo info = GFManager.GetHandlerSetInfo(cmdSetName);
            if (info != null)
            {
                CurrentCommandSet = cmdSetName;
                this.gameObject.SetActive(false);
                GFManager.SubCommandList.gameObject.SetActive(true);
                GFManager.SubCommandList.ResetButtonList();
            }
        }
    }
}
