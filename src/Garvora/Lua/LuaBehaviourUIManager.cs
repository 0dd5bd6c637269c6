/*
 * Keeps a single UI manager whose Lua instance is the existing global UIManager.Instance table,
 * and instantiates UI prefabs under it. A later copy hands its scene node to the first manager and
 * then destroys itself.
 */
using UnityEngine;
using XLua;

namespace Garvora.Lua
{
	[AddComponentMenu("Lua/LuaBehaviourUIManager")]
	[LuaCallCSharp(XLua.GenFlag.No)]
	public class LuaBehaviourUIManager : LuaBehaviour
	{
		[CSharpCallLua]
		public delegate void InitLuaProperties(LuaTable ins, string name, LuaBehaviour behaviour, LuaTable env);

		private static LuaBehaviourUIManager _sInstance;
		[SerializeField]
		private GameObject PreSceneNode;
		[SerializeField]
		private GameObject PreSceneNodeInstance;

		public static LuaBehaviourUIManager Instance
		{
			get { return _sInstance; }
		}

		protected void Awake()
		{
			// The surviving manager's old scene node is replaced by this copy's node, either newly
			// instantiated or the saved instance. That node is reparented under the surviving
			// manager before this object is destroyed, so it is not destroyed along with this
			// object. The copy never builds a Lua environment.
			if (_sInstance != null)
			{
				_sInstance.DestroyPreSceneNode();
				if (PreSceneNode != null && PreSceneNodeInstance == null)
				{
					_sInstance.PreSceneNodeInstance = Instantiate(PreSceneNode);
					_sInstance.PreSceneNodeInstance.transform.SetParent(_sInstance.transform, false);
				}
				if (PreSceneNodeInstance != null)
				{
					_sInstance.PreSceneNodeInstance = PreSceneNodeInstance;
					_sInstance.PreSceneNodeInstance.transform.SetParent(_sInstance.transform, false);
				}
				Destroy(gameObject);
			}
			else
			{
				_sInstance = this;
				InitLocalLuaEnv();
                if (PreSceneNode != null)
                {
					PreSceneNodeInstance = Instantiate(PreSceneNode);
					PreSceneNodeInstance.transform.SetParent(transform, false);
                }
				if (luaInsAwake == null)
					return;
				luaInsAwake(luaIns);
			}
		}

		public void DestroyPreSceneNode()
        {
			PreSceneNode = null;
			if (PreSceneNodeInstance != null)
			{
				Destroy(PreSceneNodeInstance);
				PreSceneNodeInstance = null;
			}
		}

		public void LoadAndAddUIObjectWithPath(string path, Transform parent, LuaTable data, int siblingIndex)
		{
			var obj = GameAssetManager.LoadPrefab(path);
			LoadAndAddUIObjectWithGameObject(obj, parent, data, siblingIndex);
		}

		public void LoadAndAddUIObjectWithGameObject(GameObject obj, Transform parent, LuaTable data, int siblingIndex)
		{
			var go = Instantiate(obj);
			go.transform.SetParent((parent != null) ? parent : transform, false);
			// A negative index keeps the last position that SetParent gives. Passing data requires
			// a LuaBehaviour on the root; for an active prefab its Awake already ran inside
			// Instantiate, so its hooks are set.
			if (siblingIndex >= 0)
			{
				go.transform.SetSiblingIndex(siblingIndex);
			}
			if (data != null)
			{
				var lb = go.GetComponent<LuaBehaviour>();
				lb.InitWithData(data);
			}
		}

		public void LoadAndAddUIObject(string path)
		{
			LoadAndAddUIObjectWithPath(path, null, null, -1);
		}

        protected override void InitLuaInstance()
        {
			// Reuses the global Lua table and lets its InitProperties receive the class name, this
			// component and the environment.
			luaIns = LuaManager.EnvInstance.Global.GetInPath<LuaTable>("UIManager.Instance");

			InitLuaProperties f = null;
			luaIns.Get("InitProperties", out f);
			f(luaIns, className, this, scriptEnv);

		}
	}
}
