/*
 * Wraps one tutorial config entry: Init turns its condition and action data into objects, and game
 * events then drive those actions. Init must run before Start, Exit, OnGameEvent or
 * CheckCondition. A main tutorial steps through its actions in order. A non-main one only reports
 * whether an event still passes its conditions.
 */
using System.Collections.Generic;
using System.Reflection;

public class TutorialItem
{
    public TutorialConfigData Data
    {
        get; private set;
    }

    /// <summary>
    /// Cursor into _actions, used for main tutorials; once it reaches _actions.Count the tutorial
    /// counts as finished.
    /// </summary>
    private int _actionIndex = 0;
    private readonly List<TutorialCondition> _conditions = new List<TutorialCondition>();
    private readonly List<TutorialAction> _actions = new List<TutorialAction>();

    public void Init(TutorialConfigData data)
    {
        Data = data;

        Assembly ass = Assembly.GetExecutingAssembly();

        for (int i = 0; i < data.Conditions.Length; ++i)
        {
            TutorialCondition condition = TutorialCondition.Create(data.Conditions[i]);
            _conditions.Add(condition);
        }

        for (int i = 0; i < data.Actions.Length; ++i)
        {
            TutorialAction action = TutorialAction.Create(data.Actions[i], Data.ID, i);
            _actions.Add(action);
        }
    }

    public void Start()
    {
        // The cursor is 0 right after Init, so this starts the first action.
        _actions[_actionIndex].Start();
    }

    public void Exit()
    {
        // Non-main items with at least two actions start their last one on exit; with 3 actions,
        // Start ran index 0 and Exit runs index 2.
        if (!Data.IsMainTutorial && _actions.Count > 1)
        {
            _actions[_actions.Count - 1].Start();
        }
    }

    public bool OnGameEvent(GameTutorialEvent e)
    {
        if (!Data.IsMainTutorial)
        {
            // A non-main item ends on the first event its conditions reject; true here means
            // finished.
            return !CheckCondition(e);
        }

        // One event can complete several actions in a row. Each action that reports done moves the
        // cursor and starts the next one. With 3 actions and an event that completes actions 0 and
        // 1, the cursor stops at 2, action 2 is started, and false is returned.
        while (_actionIndex < _actions.Count &&
            _actions[_actionIndex].OnGameEvent(e))
        {
            _actionIndex++;
            if (_actionIndex < _actions.Count)
            {
                _actions[_actionIndex].Start();
            }
        }
        return _actionIndex >= _actions.Count;
    }

    public bool CheckCondition(GameTutorialEvent e)
    {
        // With no conditions, any event passes.
        if (_conditions == null || _conditions.Count == 0)
        {
            return true;
        }

        for (int j = 0; j < _conditions.Count; ++j)
        {
            if (!_conditions[j].CheckCondition(e))
            {
                return false;
            }
        }
        return true;
    }
}
