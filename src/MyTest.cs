/*
 * Creates an xLua environment, registers a loader that reads modules from Resources, runs require
 * 'testLua', then copies the globals table, myList and testVal into C# types and calls the Lua
 * myMax through a delegate. The loader must be added before DoString, because require resolves
 * testLua through it.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;

public class MyTable
{
    public float v1;
    public float v2;

    /// <summary>
    /// Returns the sum plus one; for example, (2, 3) gives 6.
    /// </summary>
    public static int TestFunc(int a, int b) { return a+b+1; }
}

public class MyTest : MonoBehaviour
{
    public int _life;
    public Color _color;

    private LuaEnv luaenv;

    // Start is called before the first frame update
    void Start()
    {
        luaenv = new XLua.LuaEnv();
        luaenv.AddLoader(MyLoader);
        luaenv.DoString("require 'testLua'", "chunk");
        var table = luaenv.Global.Get<Dictionary<string, float>>("table");
        var myList = luaenv.Global.Get<List<int>>("myList");

        int testVal = 0;
        luaenv.Global.Get("testVal", out testVal);

        var myMax = luaenv.Global.GetInPath<LuaMax>("myMax");
        var a2 = myMax.Invoke(3, 5);

        myMax = null;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnDestroy()
    {
        if (luaenv != null)
        {
            luaenv.Dispose();
            luaenv = null;
        }
    }

    /// <summary>
    /// require passes the module name here, so 'testLua' loads the TextAsset at Resources path
    /// luaScripts/testLua.lua and returns its raw bytes.
    /// </summary>
    private byte[] MyLoader(ref string filePath)
    {
        var lua = Resources.Load<TextAsset>("luaScripts/" + filePath + ".lua");
        return lua.bytes;
    }
}
