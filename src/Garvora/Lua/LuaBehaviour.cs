/*
 * Runs a Lua object behind a Unity component. On Awake it fills a per-component Lua table with
 * self, the child components it finds, manual injections and typed parameter tables. It then asks
 * Lua to build the instance from that table and caches the instance's lifecycle functions as
 * delegates. Unity callbacks and the public methods forward to those delegates, each doing nothing
 * when Lua defines no such function. OnDestroy runs the Lua handler first, then drops the
 * delegates and disposes both tables.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Scripting;
using XLua;

namespace Garvora.Lua
{
	[LuaCallCSharp(XLua.GenFlag.No)]
	[AddComponentMenu("Lua/LuaBehaviour")]
	public class LuaBehaviour : MonoBehaviour
	{
		[SerializeField] protected string scriptName;
		/// <summary>
		/// Passed as the class name to the Lua factory, or to InitProperties in the manager
		/// subclass, when the instance is created.
		/// </summary>
		[SerializeField] protected string className;

		/// <summary>
		/// Name/value pairs copied into the environment table; an entry is skipped when its name is
		/// already present there.
		/// </summary>
		[SerializeField] protected Injection[] injections;

		/// <summary>
		/// When true, Awake rescans the hierarchy and overwrites the serialized component arrays
		/// below before injecting them.
		/// </summary>
		public bool IsAutoInjection = false;

		public UnityEngine.UI.Image[] ImageInjection;
		public UnityEngine.UI.ImageEx[] ImageExInjection;
		public UnityEngine.UI.RawImage[] RawImageInjection;
		public UnityEngine.UI.Button[] ButtonInjection;
		public UnityEngine.UI.Text[] TextInjection;
		public TextMeshProUGUI[] TextMeshInjection;
		public UnityEngine.Transform[] TransformInjection;
		public UnityEngine.RectTransform[] RectTransformInjection;
		public TMP_InputField[] TextMeshInputInjection;

		/// <summary>
		/// Typed parameters land in sub-tables of the environment: strings under ps, ints pi,
		/// booleans pb, doubles pd and curves pc. For example, a string parameter Title is read in
		/// Lua as ps.Title.
		/// </summary>
		[SerializeField] protected StringInjection[] stringParams;
		[SerializeField] protected IntInjection[] intParams;
		[SerializeField] protected BooleanInjection[] booleanParams;
		[SerializeField] protected DoubleInjection[] doubleParams;
		[SerializeField] protected AnimationCurveInjection[] curveParams;

		protected LuaTable      luaIns;
		protected Action<LuaTable> luaInsAwake;
		protected Action<LuaTable> luaInsStart;
		protected Action<LuaTable> luaInsUpdate;
		protected Action<LuaTable> luaInsOnEnable;
		protected Action<LuaTable> luaInsOnDisable;
		protected Action<LuaTable> luaInsOnDestroy;
		protected Action<LuaTable, LuaTable> luaInsInitWithData;
		protected Action<LuaTable> luaInsOnShow;
		protected LuaTable      scriptEnv;

		private List<Transform> _childList = new List<Transform>();

		[CSharpCallLua]
		public delegate LuaTable LuaClassFactory(string name, LuaBehaviour behaviour, LuaTable scriptEnv);

		internal static XLua.LuaEnv luaEnv
		{
			get { return LuaManager.EnvInstance; }
			private set { }
		}

		/// <summary>
		/// Calls Lua InitWithData as (instance, data); does nothing if Lua defined no such
		/// function.
		/// </summary>
		public void InitWithData(LuaTable luaTable)
		{
			if (luaInsInitWithData == null) return;
			luaInsInitWithData(luaIns, luaTable);
		}

		public void Get<TValue>(string name, out TValue func)
		{
			scriptEnv.Get(name, out func);
		}

		public void GetFromLuaInstance<TValue>(string name, out TValue func)
		{
			luaIns.Get(name, out func);
		}
		
		/// <summary>
		/// Clears and refills one shared list on each call, so a list returned earlier by this
		/// method or by GetChildrenOf is overwritten by the next call.
		/// </summary>
		public List<Transform> GetChildren()
		{
			_childList.Clear();
			for (int i = 0;i < transform.childCount;i++)
			{
				_childList.Add(transform.GetChild(i));
			}
			return _childList;
		}
		public List<Transform> GetChildrenOf(Transform trans)
		{
			_childList.Clear();
			for (int i = 0;i < trans.childCount;i++)
			{
				_childList.Add(trans.GetChild(i));
			}
			return _childList;
		}

		/// <summary>
		/// Returns null when the key is absent; otherwise converts the stored value to a
		/// GameObject.
		/// </summary>
		public GameObject GetGameObject(string name)
        {
			GameObject result = null;
			if (scriptEnv.ContainsKey(name))
			{
				result = scriptEnv.Get<GameObject>(name);
			}
			return result;
        }
		public LuaTable GetLuaInstance()
        {
			return luaIns;
        }

		protected virtual void InitLuaInstance()
		{
			// Fetches the global Lua function UIManager.CreateUIInstance and builds the instance
			// from the class name, this component and the filled environment.
			var luaclassObject = LuaManager.EnvInstance.Global.GetInPath<LuaClassFactory>("UIManager.CreateUIInstance");
			luaIns = luaclassObject(className, this, scriptEnv);
		}

		protected virtual void InitLocalLuaEnv()
		{
			scriptEnv = LuaManager.Instance.NewTable();
			scriptEnv.Set("self", this);

			if (IsAutoInjection)
			{
				// Rescans first, so the arrays injected below reflect the live hierarchy rather
				// than what was saved.
				CheckAutoInjection();
				// Keys are prefix_objectName, so a Button on OK becomes Button_OK. Image, ImageEx
				// and RawImage share the Image prefix, and Text and TextMeshPro share Text, so
				// when object names are equal the later call's component replaces the earlier one.
				DoComponentInjection(scriptEnv, "Image", ImageInjection);
				DoComponentInjection(scriptEnv, "Image", ImageExInjection);
				DoComponentInjection(scriptEnv, "Image", RawImageInjection);
				DoComponentInjection(scriptEnv, "Button", ButtonInjection);
				DoComponentInjection(scriptEnv, "Text", TextInjection);
				DoComponentInjection(scriptEnv,"Transform", TransformInjection);
				DoComponentInjection(scriptEnv,"RectTransform", RectTransformInjection);
				DoComponentInjection(scriptEnv,"Text", TextMeshInjection);
				DoComponentInjection(scriptEnv, "TextInput", TextMeshInputInjection);

			}

			// Runs after component injection, so an entry named like an auto-injected key such as
			// Button_OK is skipped.
			for (int i = 0;i < injections.Length;i++)
			{
				var _inj = injections[i];
				if (!scriptEnv.ContainsKey(_inj.name))
					scriptEnv.Set(_inj.name, _inj.value);
			}
			if (stringParams != null)
            {
				if (stringParams.Length > 0)
				{
					if (!scriptEnv.ContainsKey("ps"))
					{
						var ps = LuaManager.EnvInstance.NewTable();
						scriptEnv.Set("ps", ps);
					}
				}
				for (int i = 0; i < stringParams.Length; i++)
				{
					var _inj = stringParams[i];
					// The check looks at top-level environment keys, not the ps sub-table, so a
					// parameter named like an existing top-level key is not written.
					if (!scriptEnv.ContainsKey(_inj.name))
					{
						scriptEnv.SetInPath("ps." + _inj.name, _inj.value);
					}
				}

			}

			if (intParams != null)
			{
				if (intParams.Length > 0)
				{
					if (!scriptEnv.ContainsKey("pi"))
					{
						var ps = LuaManager.EnvInstance.NewTable();
						scriptEnv.Set("pi", ps);
					}
				}
				for (int i = 0; i < intParams.Length; i++)
				{
					var _inj = intParams[i];
					if (!scriptEnv.ContainsKey(_inj.name))
					{
						scriptEnv.SetInPath("pi." + _inj.name, _inj.value);
					}
				}

			}

			if (booleanParams != null)
			{
				if (booleanParams.Length > 0)
				{
					if (!scriptEnv.ContainsKey("pb"))
					{
						var ps = LuaManager.EnvInstance.NewTable();
						scriptEnv.Set("pb", ps);
					}
				}
				for (int i = 0; i < booleanParams.Length; i++)
				{
					var _inj = booleanParams[i];
					if (!scriptEnv.ContainsKey(_inj.name))
					{
						scriptEnv.SetInPath("pb." + _inj.name, _inj.value);
					}
				}

			}

			if (doubleParams != null)
			{
				if (doubleParams.Length > 0)
				{
					if (!scriptEnv.ContainsKey("pd"))
					{
						var ps = LuaManager.EnvInstance.NewTable();
						scriptEnv.Set("pd", ps);
					}
				}
				for (int i = 0; i < doubleParams.Length; i++)
				{
					var _inj = doubleParams[i];
					if (!scriptEnv.ContainsKey(_inj.name))
					{
						scriptEnv.SetInPath("pd." + _inj.name, _inj.value);
					}
				}

			}

			if (curveParams != null)
			{
				if (curveParams.Length > 0)
				{
					if (!scriptEnv.ContainsKey("pc"))
					{
						var ps = LuaManager.EnvInstance.NewTable();
						scriptEnv.Set("pc", ps);
					}
				}
				for (int i = 0; i < curveParams.Length; i++)
				{
					var _inj = curveParams[i];
					if (!scriptEnv.ContainsKey(_inj.name))
					{
						scriptEnv.SetInPath("pc." + _inj.name, _inj.value);
					}
				}

			}

			// Set without a check after all injections, so these names always refer to this
			// component's own objects.
			scriptEnv.Set("transform", transform);
			scriptEnv.Set("gameObject", gameObject);

			InitLuaInstance();
			
			// A function missing on the Lua instance comes back null, and every forwarding method
			// checks for that.
			luaIns.Get("Awake", out luaInsAwake);
			luaIns.Get("Start", out luaInsStart);
			luaIns.Get("OnEnable", out luaInsOnEnable);
			luaIns.Get("OnDisable", out luaInsOnDisable);
			luaIns.Get("Update", out luaInsUpdate);
			luaIns.Get("OnDestroy", out luaInsOnDestroy);
			luaIns.Get("InitWithData", out luaInsInitWithData);
			luaIns.Get("OnShow", out luaInsOnShow);
		}

		protected void Awake()
		{
			// Unity calls OnEnable after Awake, so the delegates fetched here are set before
			// OnEnable and Start forward to them.
			InitLocalLuaEnv();
			if (luaInsAwake == null) return;
			luaInsAwake(luaIns);
		}
		protected void Start()
		{
			if (luaInsStart == null) return;
			luaInsStart(luaIns);
		}
		protected void Update()
		{
			if (luaInsUpdate == null) return;
			luaInsUpdate(luaIns);
		}
		protected void OnEnable()
		{
			if (luaInsOnEnable == null) return;
			luaInsOnEnable(luaIns);
		}
		protected void OnDisable()
		{
			if (luaInsOnDisable == null) return;
			luaInsOnDisable(luaIns);
		}
		public void OnShow()
		{
			if (luaInsOnShow == null) return;
			luaInsOnShow(luaIns);
		}
		

		virtual protected void SetActionsNull()
		{
			luaInsOnDestroy = null;
			luaInsAwake = null;
			luaInsUpdate = null;
			luaInsStart = null;
			luaInsOnEnable = null;
			luaInsOnDisable = null;
			luaInsOnShow = null;
			luaInsInitWithData = null;
		}

		/// <summary>
		/// The null checks cover a component that never built its environment, such as a duplicate
		/// manager destroyed in its own Awake.
		/// </summary>
		protected void OnDestroy()
		{
			if (luaInsOnDestroy != null)
				luaInsOnDestroy(luaIns);
			SetActionsNull();
			if (luaIns != null)
				luaIns.Dispose();
			luaIns = null;
			if (scriptEnv != null)
				scriptEnv.Dispose();
			injections = null;
		}

		[ContextMenu("自动添加注入信息")]
		public void CheckAutoInjection()
		{
			CheckComponentInjection(out ImageInjection, null);
			CheckComponentInjection(out ImageExInjection, null);
			CheckComponentInjection(out ButtonInjection, null);
			CheckComponentInjection(out TextInjection, null);
			CheckComponentInjection(out TransformInjection, "Trans");
			CheckComponentInjection(out RectTransformInjection, "RectTrans");
			CheckComponentInjection(out TextMeshInjection, null);
			CheckComponentInjection(out RawImageInjection, null);
			CheckComponentInjection(out TextMeshInputInjection, null);
		}
		void CheckComponentInjection<T>(out T[] array, string prefix) where T: Component
		{
			// The true argument includes inactive children; the component's own object is included
			// as well.
			var arr = GetComponentsInChildren<T>(true);
			List<T> components = new List<T>();
            for (int i = 0;i < arr.Length;i++)
            {
				if (arr[i].gameObject.name.StartsWith("_"))
					continue;
				// With a prefix, only matching names are kept: a Transform on TransRoot becomes
				// Transform_TransRoot. RectTransforms also match Transform, so their objects need
				// names starting with Trans to be kept there.
				if (string.IsNullOrEmpty(prefix) || arr[i].gameObject.name.StartsWith(prefix))
				{
					components.Add(arr[i]);
				}
			}
			array = components.ToArray();
		}

		void DoComponentInjection(LuaTable table, string prefix, Component[] comps)
		{
			for (int i = 0; i < comps.Length; i++)
			{
				var cp = comps[i];
				string cpName = prefix+ "_" + cp.gameObject.name;
				table.Set(cpName, cp);
			}
		}
		/// <summary>
		/// Builds a slash path relative to this component, without its own name; for example, B
		/// under A under this component gives A/B.
		/// </summary>
		string FindHierarchy(Transform trans)
		{
			string str = trans.gameObject.name;
			for (Transform transform = trans.parent; transform != null && transform != this.transform; transform = transform.parent)
			{
				str = transform.gameObject.name + "/" + str;
			}
			return str;
		}
		[ContextMenu("自动添加脚本名")]
		void AutoFillScriptName()
		{
			// For example, an object named Shop gets the scriptName UI.Shop.
			scriptName = "UI." + gameObject.name;
		}
	}
}
