/*
 * Exposes GameTargetType to Lua scripts as a table of named values plus a converter. __Register
 * builds that table once per Lua state: it creates an empty per-value part, adds one entry per
 * enum member, and adds the __CastFrom function. __CastFrom turns a Lua number or member name into
 * a GameTargetType and pushes it back to Lua, raising a Lua error on anything else. Both methods
 * look up the same translator from the state pointer L and keep no state of their own.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using XLua;

    /// <summary>
    /// Has only static members and stores nothing between calls, so each method gets what it needs
    /// from L.
    /// </summary>
    public class GameTargetTypeWrap
    {
        /// <summary>
        /// Registers the object half and then the class half for GameTargetType; the two Begin/End
        /// pairs must not overlap, and every class entry must sit between BeginClassRegister and
        /// EndClassRegister.
        /// </summary>
        public static void __Register(IntPtr L)
        {
            // The translator is looked up from L on every call rather than cached, so each Lua
            // state gets its own.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The object half is opened and closed with no members, so a GameTargetType value seen
            // from Lua has no methods or fields of its own.
            Utils.BeginObjectRegister(typeof(GameTargetType), L, translator, 0, 0, 0, 0, -1);
            Utils.EndObjectRegister(typeof(GameTargetType), L, translator, null, null, null, null, null);
            // Opens the class table that the following RegisterObject and RegisterFunc calls fill,
            // with no constructor passed.
            Utils.BeginClassRegister(typeof(GameTargetType), L, null, 0x1b, 0, 0);
            // Each Lua key is the exact member name paired with that member's value, so a script
            // reading GameTargetType.Egg gets the Egg value; adding a member to the enum means
            // adding a line here and a matching branch in __CastFrom.
            Utils.RegisterObject(L, translator, -4, "None", GameTargetType.None);
            Utils.RegisterObject(L, translator, -4, "Blue", GameTargetType.Blue);
            Utils.RegisterObject(L, translator, -4, "Green", GameTargetType.Green);
            Utils.RegisterObject(L, translator, -4, "Cyan", GameTargetType.Cyan);
            Utils.RegisterObject(L, translator, -4, "Red", GameTargetType.Red);
            Utils.RegisterObject(L, translator, -4, "Yellow", GameTargetType.Yellow);
            Utils.RegisterObject(L, translator, -4, "Purple", GameTargetType.Purple);
            Utils.RegisterObject(L, translator, -4, "DropCollect", GameTargetType.DropCollect);
            Utils.RegisterObject(L, translator, -4, "Egg", GameTargetType.Egg);
            Utils.RegisterObject(L, translator, -4, "Cake", GameTargetType.Cake);
            Utils.RegisterObject(L, translator, -4, "Foam", GameTargetType.Foam);
            Utils.RegisterObject(L, translator, -4, "Score", GameTargetType.Score);
            Utils.RegisterObject(L, translator, -4, "EggHouse", GameTargetType.EggHouse);
            Utils.RegisterObject(L, translator, -4, "PropBlocker", GameTargetType.PropBlocker);
            Utils.RegisterObject(L, translator, -4, "MagicBall", GameTargetType.MagicBall);
            Utils.RegisterObject(L, translator, -4, "ItemHV", GameTargetType.ItemHV);
            Utils.RegisterObject(L, translator, -4, "ItemArea", GameTargetType.ItemArea);
            Utils.RegisterObject(L, translator, -4, "ItemAll", GameTargetType.ItemAll);
            Utils.RegisterObject(L, translator, -4, "ItemCross", GameTargetType.ItemCross);
            Utils.RegisterObject(L, translator, -4, "LockedPig", GameTargetType.LockedPig);
            Utils.RegisterObject(L, translator, -4, "SnowMan", GameTargetType.SnowMan);
            Utils.RegisterObject(L, translator, -4, "ClearGrass", GameTargetType.ClearGrass);
            Utils.RegisterObject(L, translator, -4, "Nut", GameTargetType.Nut);
            Utils.RegisterObject(L, translator, -4, "ClearIce", GameTargetType.ClearIce);
            Utils.RegisterObject(L, translator, -4, "FindHidden", GameTargetType.FindHidden);
            // Count is registered like every other member, so scripts can read it by name too.
            Utils.RegisterObject(L, translator, -4, "Count", GameTargetType.Count);
            // Publishes the converter under the key __CastFrom on the same class table.
            Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
            // Closes the class table and must come after every value and the converter have been
            // added.
            Utils.EndClassRegister(typeof(GameTargetType), L, translator);
        }

        /// <summary>
        /// Marks this static method as a native Lua callback, which ahead-of-time compiled Unity
        /// builds need before Lua can call it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int __CastFrom(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // Only the first argument is examined, and any further arguments are ignored.
            LuaTypes types = LuaDLL.Lua.lua_type(L, 1);
            // A number is cast directly with no range check: 3 gives the member whose underlying
            // value is 3, and an integer that matches no member still comes back as a
            // GameTargetType without any error.
            if (types == LuaTypes.LUA_TNUMBER)
            {
                translator.PushGameTargetType(L, (GameTargetType) LuaDLL.Lua.xlua_tointeger(L, 1));
                return 1;
            }
            // Nil, booleans, tables and every other non-number, non-string type raise a Lua error
            // that names the type; luaL_error does not return to the script, and the return only
            // satisfies the int result.
            if (types != LuaTypes.LUA_TSTRING)
            {
                return LuaDLL.Lua.luaL_error(L, "invalid lua type for GameTargetType! Expect number or string, got + " + types);
            }
            // Names are compared one by one in the order they were registered; the first exact
            // match pushes that member and returns 1, the number of results left on the Lua stack.
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "None"))
            {
                translator.PushGameTargetType(L, GameTargetType.None);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Blue"))
            {
                translator.PushGameTargetType(L, GameTargetType.Blue);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Green"))
            {
                translator.PushGameTargetType(L, GameTargetType.Green);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Cyan"))
            {
                translator.PushGameTargetType(L, GameTargetType.Cyan);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Red"))
            {
                translator.PushGameTargetType(L, GameTargetType.Red);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Yellow"))
            {
                translator.PushGameTargetType(L, GameTargetType.Yellow);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Purple"))
            {
                translator.PushGameTargetType(L, GameTargetType.Purple);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "DropCollect"))
            {
                translator.PushGameTargetType(L, GameTargetType.DropCollect);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Egg"))
            {
                translator.PushGameTargetType(L, GameTargetType.Egg);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Cake"))
            {
                translator.PushGameTargetType(L, GameTargetType.Cake);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Foam"))
            {
                translator.PushGameTargetType(L, GameTargetType.Foam);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Score"))
            {
                translator.PushGameTargetType(L, GameTargetType.Score);
                return 1;
            }
            // EggHouse has its own branch, so the text "EggHouse" produces EggHouse and never
            // matches the earlier Egg test.
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "EggHouse"))
            {
                translator.PushGameTargetType(L, GameTargetType.EggHouse);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "PropBlocker"))
            {
                translator.PushGameTargetType(L, GameTargetType.PropBlocker);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "MagicBall"))
            {
                translator.PushGameTargetType(L, GameTargetType.MagicBall);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "ItemHV"))
            {
                translator.PushGameTargetType(L, GameTargetType.ItemHV);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "ItemArea"))
            {
                translator.PushGameTargetType(L, GameTargetType.ItemArea);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "ItemAll"))
            {
                translator.PushGameTargetType(L, GameTargetType.ItemAll);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "ItemCross"))
            {
                translator.PushGameTargetType(L, GameTargetType.ItemCross);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "LockedPig"))
            {
                translator.PushGameTargetType(L, GameTargetType.LockedPig);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "SnowMan"))
            {
                translator.PushGameTargetType(L, GameTargetType.SnowMan);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "ClearGrass"))
            {
                translator.PushGameTargetType(L, GameTargetType.ClearGrass);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Nut"))
            {
                translator.PushGameTargetType(L, GameTargetType.Nut);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "ClearIce"))
            {
                translator.PushGameTargetType(L, GameTargetType.ClearIce);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "FindHidden"))
            {
                translator.PushGameTargetType(L, GameTargetType.FindHidden);
                return 1;
            }
            // Count is also accepted by name, in step with its registration above.
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Count"))
            {
                translator.PushGameTargetType(L, GameTargetType.Count);
                return 1;
            }
            // A string that matches no name, such as a misspelled one, raises a Lua error that
            // does not mention the string itself.
            return LuaDLL.Lua.luaL_error(L, "invalid string for GameTargetType!");
        }
    }
}
