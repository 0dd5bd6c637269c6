/*
 * Exposes TutorialBlackBoard's static members to Lua through xLua. The object tables are
 * registered empty, so instances built from Lua get no members from this wrapper. Everything goes
 * into the class table: string flags that can be set, tested and reset, a list of limited blocks
 * that can be added or cleared, and a check of whether a block can be clicked. Each callback reads
 * its arguments from stack index 1, calls the static member and pushes at most one result. A
 * thrown C# exception becomes a Lua error.
 */
using System;
using System.Collections.Generic;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class TutorialBlackBoardWrap
    {
        /// <summary>
        /// Cached delegates, built on first registration and reused afterwards. Static fields keep
        /// them reachable while native Lua code may call them.
        /// </summary>
        private static XLua.LuaDLL.lua_CSFunction createInstanceFunc;
        private static XLua.LuaDLL.lua_CSFunction setFlagFunc;
        private static XLua.LuaDLL.lua_CSFunction hasFlagFunc;
        private static XLua.LuaDLL.lua_CSFunction resetFlagFunc;
        private static XLua.LuaDLL.lua_CSFunction addLimitedBlocksFunc;
        private static XLua.LuaDLL.lua_CSFunction clearLimitedBlocksFunc;
        private static XLua.LuaDLL.lua_CSFunction isBlockCanClickFunc;
        public TutorialBlackBoardWrap() {            
        }
        
        public static void __Register(System.IntPtr L) {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(TutorialBlackBoard);
			// All counts are zero because no instance methods, getters or setters are registered.
			// The Begin and End pair is still called before the class registration.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1
			);
			Utils.EndObjectRegister(type, L, translator, 
			null, 
			null, 
			null, 
			null, 
			null);

			System.Type classType = type;
			System.IntPtr ldParrent = L;
			if (createInstanceFunc==null)
			createInstanceFunc = new XLua.LuaDLL.lua_CSFunction(__CreateInstance);
			// The constructor delegate runs when Lua calls the class. Each static below is
			// registered at -4, the class table, and is called with a dot.
			Utils.BeginClassRegister(classType, ldParrent, createInstanceFunc, 7, 0, 0);
			System.IntPtr ldSetFlag0 = L;
			int refTargetSetFlag2 = -4;
			string nameSetFlag3 = "SetFlag";
			if (setFlagFunc==null)
			setFlagFunc = new XLua.LuaDLL.lua_CSFunction(_m_SetFlag_xlua_st_);
			Utils.RegisterFunc(ldSetFlag0, refTargetSetFlag2, nameSetFlag3, setFlagFunc);

			System.IntPtr ldHasFlag4 = L;
			int refTargetHasFlag6 = -4;
			string nameHasFlag7 = "HasFlag";
			if (hasFlagFunc==null)
			hasFlagFunc = new XLua.LuaDLL.lua_CSFunction(_m_HasFlag_xlua_st_);
			Utils.RegisterFunc(ldHasFlag4, refTargetHasFlag6, nameHasFlag7, hasFlagFunc);

			System.IntPtr ldResetFlag8 = L;
			int refTargetResetFlag10 = -4;
			string nameResetFlag11 = "ResetFlag";
			if (resetFlagFunc==null)
			resetFlagFunc = new XLua.LuaDLL.lua_CSFunction(_m_ResetFlag_xlua_st_);
			Utils.RegisterFunc(ldResetFlag8, refTargetResetFlag10, nameResetFlag11, resetFlagFunc);

			System.IntPtr ldAddLimitedBlocks12 = L;
			int refTargetAddLimitedBlocks14 = -4;
			string nameAddLimitedBlocks15 = "AddLimitedBlocks";
			if (addLimitedBlocksFunc==null)
			addLimitedBlocksFunc = new XLua.LuaDLL.lua_CSFunction(_m_AddLimitedBlocks_xlua_st_);
			Utils.RegisterFunc(ldAddLimitedBlocks12, refTargetAddLimitedBlocks14, nameAddLimitedBlocks15, addLimitedBlocksFunc);

			System.IntPtr ldClearLimitedBlocks16 = L;
			int refTargetClearLimitedBlocks18 = -4;
			string nameClearLimitedBlocks19 = "ClearLimitedBlocks";
			if (clearLimitedBlocksFunc==null)
			clearLimitedBlocksFunc = new XLua.LuaDLL.lua_CSFunction(_m_ClearLimitedBlocks_xlua_st_);
			Utils.RegisterFunc(ldClearLimitedBlocks16, refTargetClearLimitedBlocks18, nameClearLimitedBlocks19, clearLimitedBlocksFunc);

			System.IntPtr ldIsBlockCanClick20 = L;
			int refTargetIsBlockCanClick22 = -4;
			string nameIsBlockCanClick23 = "IsBlockCanClick";
			if (isBlockCanClickFunc==null)
			isBlockCanClickFunc = new XLua.LuaDLL.lua_CSFunction(_m_IsBlockCanClick_xlua_st_);
			Utils.RegisterFunc(ldIsBlockCanClick20, refTargetIsBlockCanClick22, nameIsBlockCanClick23, isBlockCanClickFunc);
			Utils.EndClassRegister(type, L, translator);
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L) {
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The stack holds only the class table when no constructor arguments are given.
                // Any extra argument makes the count larger than 1 and leads to the error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    TutorialBlackBoard gen_ret = new TutorialBlackBoard();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                // Reports the exception text to the Lua caller as a Lua error; every callback here
                // does the same.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            return LuaAPI.luaL_error(L, "invalid arguments to TutorialBlackBoard constructor!");
        }
        
        
        
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetFlag_xlua_st_(System.IntPtr L)
        {
            try
            {
                
                {
                    // The flag name is read as a string from index 1. SetFlag, HasFlag and
                    // ResetFlag each take only this one argument.
                    string _flag = LuaAPI.lua_tostring(L, 1);
                    
                    TutorialBlackBoard.SetFlag( _flag );
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HasFlag_xlua_st_(System.IntPtr L)
        {
            try
            {
                
                {
                    string _flag = LuaAPI.lua_tostring(L, 1);
                    
                        bool gen_ret = TutorialBlackBoard.HasFlag( _flag );
                        // Returns a single Lua boolean telling whether the flag is set.
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ResetFlag_xlua_st_(System.IntPtr L)
        {
            try
            {
                
                {
                    string _flag = LuaAPI.lua_tostring(L, 1);
                    
                    TutorialBlackBoard.ResetFlag( _flag );
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddLimitedBlocks_xlua_st_(System.IntPtr L)
        {
            try
            {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                {
                    // The argument must be something the translator can turn into a List<int>.
                    // Otherwise the cast throws, and the catch reports a Lua error.
                    System.Collections.Generic.List<int> _blockIdList = (System.Collections.Generic.List<int>)translator.GetObject(L, 1, typeof(System.Collections.Generic.List<int>));
                    
                    TutorialBlackBoard.AddLimitedBlocks( _blockIdList );
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ClearLimitedBlocks_xlua_st_(System.IntPtr L)
        {
            try
            {
                
                {
                    
                    // Takes no arguments, and the stack is not read.
                    TutorialBlackBoard.ClearLimitedBlocks(  );
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsBlockCanClick_xlua_st_(System.IntPtr L)
        {
            try
            {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                {
                    // Lua passes the block object itself at index 1, not an id. A value of another
                    // type fails the cast and ends as a Lua error.
                    PuzzleBlockInstance _puzzleBlockInstance = (PuzzleBlockInstance)translator.GetObject(L, 1, typeof(PuzzleBlockInstance));
                    
                        bool gen_ret = TutorialBlackBoard.IsBlockCanClick( _puzzleBlockInstance );
                        // The click check comes back as one Lua boolean.
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
    }
}
