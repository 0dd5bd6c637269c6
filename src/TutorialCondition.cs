/*
 * Wraps a Lua condition table built from a parsed config string; CheckCondition asks that table
 * whether a tutorial event satisfies the condition.
 */
#region using

using PelviRio;
using Garvora.Lua;
using XLua;

#endregion

#region TutorialCondition

public class TutorialCondition
{
    #region delegates

    [CSharpCallLua]
    public delegate bool LuaCheckCondition(LuaTable self, GameTutorialEvent e);

    [CSharpCallLua]
    public delegate LuaTable LuaConditionFactory(string name, string[] param);

    #endregion
    

    #region private fields

    private LuaTable _luaCondition;

    #endregion
    

    #region public methods

    public static TutorialCondition Create(string configStr)
    {
        var config = TutorialConfigString.Parse(configStr);

        var result = new TutorialCondition();

        // Unlike actions, conditions receive only the class name and parameters, with no tutorial
        // or action ids.
        var factory = LuaManager.EnvInstance.Global.GetInPath<LuaConditionFactory>("TutorialCondition.CreateInstance");
        result._luaCondition = factory(config.className, config.param.ToArray());

        return result;
    }

    public bool CheckCondition(GameTutorialEvent e)
    {
        // The Lua function is looked up on each check and called with the table as self.
        var checkCondition = _luaCondition.GetInPath<LuaCheckCondition>("CheckCondition");
        return checkCondition(_luaCondition, e);
    }

    #endregion
}

#endregion
