/*
 * Runs an in-game command panel built from an inspector-set tree: named command sets, each holding
 * named handlers whose UnityEvent runs with typed, preset parameters. The lookup methods list
 * names and find entries by exact name for the selection lists. On Apply, the current set and
 * command names are read from CommandSetList and SubCommandList, the matching handler is stored in
 * CurrentHandlerInfo, and its UnityEvent is invoked. The handler methods below read their
 * parameters from CurrentHandlerInfo, so they work only when called through that invoke. The
 * object survives scene loads and opens its panel on GoldenFingerEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using PelviRio;
using SubjectNerd.Utilities;
using Garvora.Construct;

public class GoldenFingerManager : MonoBehaviour
{
    /// <summary>
    /// One command set: a display name, used as the lookup key, plus the handlers listed under it.
    /// </summary>
    [Serializable]
    public class HandlerSetInfo
    {
        public string name;
        public HandlerInfo[] Handlers;
    }

    /// <summary>
    /// Handler is the UnityEvent fired on Apply; the order of Params matters because handler
    /// methods read them by index.
    /// </summary>
    [Serializable]
    public class HandlerInfo
    {
        public string name;
        public UnityEvent Handler;
        public ParameterInfo[] Params;
    }

    public enum ParamType
    {
        Long,
        Double,
        Bool,
        String,
        DateTime
    };

    public enum ValueSource
    {
        InputField,
        Dropdown,
        Slider
    }

    /// <summary>
    /// Holds one value slot per type, but only the slot that matches paramType is read by ToString;
    /// valueDateTime is kept as text.
    /// </summary>
    [Serializable]
    public class ParameterInfo
    {
        public string name;
        public ParamType paramType;
        public ValueSource valueSource;
        public long valueLong;
        public double valueDouble;
        public bool valueBool;
        public string valueDateTime;
        public string valueString;
        /// <summary>
        /// Optional object whose GFBoolDefinition component supplies the display labels for a Bool
        /// value.
        /// </summary>
        public GameObject valueRestriction = null;

        /// <summary>
        /// Returns the active value as text: for a Bool true with a definition whose trueName is
        /// "On" it gives "On", and with no definition "True". It returns null for a String whose
        /// valueString is null, or for a paramType that no case handles.
        /// </summary>
        public override string ToString()
        {
            base.ToString();
            string result = null;
            switch (this.paramType)
            {
                case ParamType.Long:
                    result = this.valueLong.ToString();
                    break;
                case ParamType.Double:
                    result = this.valueDouble.ToString();
                    break;
                case ParamType.Bool:
                    if (this.valueRestriction != null)
                    {
                        GFBoolDefinition definition = this.valueRestriction.GetComponent<GFBoolDefinition>();
                        if (definition != null)
                        {
                            result = this.valueBool ? definition.trueName : definition.falseName;
                        }
                    }
                    // Falls back to the bool's own text when there is no restriction object or it
                    // lacks a GFBoolDefinition.
                    if (result == null)
                    {
                        result = this.valueBool.ToString();
                    }
                    break;
                case ParamType.String:
                    result = this.valueString;
                    break;
                case ParamType.DateTime:
                    result = this.valueDateTime.ToString();
                    break;
            }
            return result;
        }
    }

    /// <summary>
    /// The configured command tree; GetCommandSetNames returns names in this array order.
    /// </summary>
    [SerializeField]
    [Reorderable]
    private HandlerSetInfo[] GoldenFingerHandlers;
    [SerializeField]
    public GFCommandSetList CommandSetList;
    [SerializeField]
    public GFSubCommandList SubCommandList;
    [SerializeField]
    public GFParamToggleGroup ParamToggleGroup;
    [SerializeField]
    public GFParameterEditControl ParameterEditControl;
    [SerializeField]
    private GameObject MainPanel;
    /// <summary>
    /// Null until the first successful Apply, so any handler method called earlier throws on
    /// .Params.
    /// </summary>
    private HandlerInfo CurrentHandlerInfo = null;

    public string[] GetCommandSetNames()
    {
        string[] names = new string[this.GoldenFingerHandlers.Length];
        for (int i = 0; i < names.Length; ++i )
        {
            names[i] = this.GoldenFingerHandlers[i].name;
        }
        return names;
    }

    /// <summary>
    /// Array.Find returns the first entry whose name matches exactly (case-sensitive), or null;
    /// with duplicate names, later entries can never be found.
    /// </summary>
    public HandlerSetInfo GetHandlerSetInfo(string name)
    {
        HandlerSetInfo handlerSetInfo = Array.Find<HandlerSetInfo>(GoldenFingerHandlers, delegate(HandlerSetInfo info) {
            return name == info.name;
        });
        return handlerSetInfo;
    }

    /// <summary>
    /// setInfo must be non-null, so check the result of GetHandlerSetInfo first.
    /// </summary>
    public string[] GetSubCommandNames(HandlerSetInfo setInfo)
    {
        string[] names = new string[setInfo.Handlers.Length];
        for (int i = 0; i < names.Length; ++i)
        {
            names[i] = setInfo.Handlers[i].name;
        }
        return names;
    }

    /// <summary>
    /// Same first-match, null-if-absent rule as GetHandlerSetInfo; throws if setInfo is null.
    /// </summary>
    public HandlerInfo GetHandlerInfo(HandlerSetInfo setInfo, string name)
    {
        HandlerInfo handlerInfo = Array.Find<HandlerInfo>(setInfo.Handlers, delegate (HandlerInfo info) {
            return name == info.name;
        });
        return handlerInfo;
    }

    public string[] GetParameterNames(HandlerInfo info)
    {
        string[] names = new string[info.Params.Length];
        for (int i = 0; i < names.Length; ++i)
        {
            names[i] = info.Params[i].name;
        }
        return names;
    }

    public ParameterInfo GetParameterInfo(HandlerInfo handlerInfo, string name)
    {
        ParameterInfo paramInfo = Array.Find<ParameterInfo>(handlerInfo.Params, delegate (ParameterInfo info) {
            return name == info.name;
        });
        return paramInfo;
    }

    public class FingerResponse
    {
        private ResponseCode code;
        private string message;
    };

    public enum ResponseCode
    {
        OK,
        Error
    };

    /// <summary>
    /// Other operation types are ignored here. For OpenMainPanel with values [a, b, c], the panel
    /// opens and the same event object is raised again as ChooseCommandSet with [b, c]. Note that
    /// this changes the caller's list.
    /// </summary>
    private void GFEventHandler(GoldenFingerEvent e)
    {
        if (e.oType == GoldenFingerEvent.OperationType.OpenMainPanel)
        {
            this.ShowMainPanel();
            if (e.values.Count > 1)
            {
                e.values.RemoveAt(0);
                e.oType = GoldenFingerEvent.OperationType.ChooseCommandSet;
                CitrusEventManager.instance.Raise(e);
            }
        }
    }

    /// <summary>
    /// DontDestroyOnLoad keeps the panel and its event subscription alive across scene changes.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        CitrusEventManager.instance.AddListener<GoldenFingerEvent>(GFEventHandler, false);
    }

    /// <summary>
    /// Pairs with the AddListener call in Awake.
    /// </summary>
    void OnDestroy()
    {
        CitrusEventManager.instance.RemoveListener<GoldenFingerEvent>(GFEventHandler);
    }

    public void OnExitButtonClicked()
    {
        MainPanel.SetActive(false);
    }

    /// <summary>
    /// CommandSetList.CurrentCommandSet must name an existing set, or GetHandlerInfo throws on the
    /// null set. If no handler matches, nothing runs and the panel stays open.
    /// </summary>
    public void OnApplyButtonClicked()
    {
        HandlerSetInfo setInfo = this.GetHandlerSetInfo(CommandSetList.CurrentCommandSet);
        string handlerName = SubCommandList.CurrentCommand;
        HandlerInfo handlerInfo = this.GetHandlerInfo(setInfo, handlerName);
        if (handlerInfo != null )
        {
            // Set before Invoke because the invoked handler methods read their parameters from
            // this field.
            this.CurrentHandlerInfo = handlerInfo;
            handlerInfo.Handler.Invoke();
            MainPanel.SetActive(false);
        }
    }

    public void ShowMainPanel()
    {
        MainPanel.SetActive(true);
    }

    /// <summary>
    /// Each handler below reads Params by fixed position, so the configured HandlerInfo must list
    /// its parameters in that order and of those types.
    /// </summary>
    public void SetGameLevel()
    {
        ParameterInfo[] paramInfo = this.CurrentHandlerInfo.Params;
        // The cast from long keeps only the low 32 bits in the default unchecked context, so
        // 4294967297 becomes 1.
        int level = (int)paramInfo[0].valueLong;
        GameLevelManager.SetFixedCurrentLevel(level, true);
    }

    public void SetForceTestLevel()
    {
        // Params[0] holds the level and Params[1] the on/off flag.
        ParameterInfo[] paramInfo = this.CurrentHandlerInfo.Params;
        int level = (int)paramInfo[0].valueLong;
        bool isUse = paramInfo[1].valueBool;
        GameLevelManager.ForceTestLevel = level;
        GameLevelManager.UseForceTestLevel = isUse;
    }

    public void SelectMatchStyle()
    {
        ParameterInfo[] paramInfo = this.CurrentHandlerInfo.Params;
        UserInfoManager manager = SimpleSingleton<UserInfoManager>.Instance;
        // The new value is saved right after assignment through SaveAllData.
        manager.Setting.Style = (int)paramInfo[0].valueLong;
        manager.Setting.SaveAllData();
    }

    public void SelectMatchPanBlock()
    {
        ParameterInfo[] paramInfo = this.CurrentHandlerInfo.Params;
        UserInfoManager manager = SimpleSingleton<UserInfoManager>.Instance;
        manager.Setting.PanKind = (int)paramInfo[0].valueLong;
        manager.Setting.SaveAllData();
    }

    public void ToggleFreeSwitch()
    {
        ParameterInfo[] paramInfo = this.CurrentHandlerInfo.Params;
        bool value = paramInfo[0].valueBool;
        UserSetting.FreeSwitch = value;
    }

    public void ModifyStarCount()
    {
        ParameterInfo[] paramInfo = this.CurrentHandlerInfo.Params;
        int count = (int)paramInfo[0].valueLong;
        UserInfoManager userinfo = SimpleSingleton<UserInfoManager>.Instance;
        bool ret = userinfo.ModifyStar(count);
    }

    /// <summary>
    /// The stored total is count times unit, e.g. 5 and 1000 give 5000. The product is computed as
    /// int, so a large result wraps around.
    /// </summary>
    public void SetStarCount()
    {
        ParameterInfo[] paramInfo = this.CurrentHandlerInfo.Params;
        int count = (int)paramInfo[0].valueLong;
        int unit = (int)paramInfo[1].valueLong;
        count = count * unit;
        UserInfoManager userinfo = SimpleSingleton<UserInfoManager>.Instance;
        userinfo.SetStar(count);
    }

    public void ModifyGoldCount()
    {
        ParameterInfo[] paramInfo = this.CurrentHandlerInfo.Params;
        int count = (int)paramInfo[0].valueLong;
        UserInfoManager userinfo = SimpleSingleton<UserInfoManager>.Instance;
        bool ret = userinfo.ModifyGold(count);
    }

    /// <summary>
    /// Same count times unit rule as SetStarCount, applied to gold.
    /// </summary>
    public void SetGoldCount()
    {
        ParameterInfo[] paramInfo = this.CurrentHandlerInfo.Params;
        int count = (int)paramInfo[0].valueLong;
        int unit = (int)paramInfo[1].valueLong;
        count = count * unit;
        UserInfoManager userinfo = SimpleSingleton<UserInfoManager>.Instance;
        userinfo.SetGold(count);
    }

    /// <summary>
    /// Params[0] is the absolute life count passed to SetLife.
    /// </summary>
    public void SetHeartCount()
    {
        ParameterInfo[] paramInfo = this.CurrentHandlerInfo.Params;
        int count = (int)paramInfo[0].valueLong;
        UserInfoManager userinfo = SimpleSingleton<UserInfoManager>.Instance;
        userinfo.SetLife(count);
    }

    public void SetUserSettingEnabled()
    {
        ParameterInfo[] paramInfo = this.CurrentHandlerInfo.Params;
        bool enabled = paramInfo[0].valueBool;
        // Each config setter assigns the value first, then calls its matching Save method so the
        // change persists.
        GameSetting.GetGameConfig().EnableUserSettingForGameSetting = enabled;
        GameSetting.GetGameConfig().SaveEnableUserSettingForGameSetting();
    }

    public void SetNetworkAvailable()
    {
        ParameterInfo[] paramInfo = this.CurrentHandlerInfo.Params;
        bool enabled = paramInfo[0].valueBool;
        GameSetting.GetGameConfig().IsNetworkAvailable = enabled;
        GameSetting.GetGameConfig().SaveIsNetworkAvailable();
    }

    public void SetHotfixAvailable()
    {
        ParameterInfo[] paramInfo = this.CurrentHandlerInfo.Params;
        bool enabled = paramInfo[0].valueBool;
        GameSetting.GetGameConfig().IsHotFixAvailable = enabled;
        GameSetting.GetGameConfig().SaveIsHotFixAvailable();
    }

    public void SetTutorialEnabled()
    {
        ParameterInfo[] paramInfo = this.CurrentHandlerInfo.Params;
        bool enabled = paramInfo[0].valueBool;
        GameSetting.GetGameConfig().EnableTutorial = enabled;
        GameSetting.GetGameConfig().SaveEnableTutorial();
    }

    /// <summary>
    /// Params[0] is an index into GameSetting.IpAddress; an index outside its bounds throws.
    /// </summary>
    public void SetServerAddress()
    {
        ParameterInfo[] paramInfo = this.CurrentHandlerInfo.Params;
        int index = (int)paramInfo[0].valueLong;
        GameSetting.GetGameConfig().GameServerAddress = GameSetting.IpAddress[index];
        GameSetting.GetGameConfig().SaveGameServerAddress();
    }

    /// <summary>
    /// T and V set a field and return this so calls chain, e.g. new
    /// GoldenFingerEvent().T(OperationType.OpenMainPanel).V(list). GFEventHandler reads
    /// values.Count, so an OpenMainPanel event needs V called first.
    /// </summary>
    public class GoldenFingerEvent : CitrusGameEvent
    {
        public enum OperationType
        {
            OpenMainPanel,
            ChooseCommandSet,
            ChooseSubCommand,
            EditParam
        }

        public OperationType oType;
        public List<object> values;
        public GoldenFingerEvent T(OperationType t)
        {
            oType = t;
            return this;
        }

        public GoldenFingerEvent V(List<object> parameters)
        {
            this.values = parameters;
            return this;
        }
    };
}
