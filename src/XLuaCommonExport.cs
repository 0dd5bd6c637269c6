using PelviRio;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Garvora.Lua;
using XLua;
using Garvora.Athena;

public static class XLuaCommonExport {
    [LuaCallCSharp]
    [ReflectionUse]
    public static List<Type> dotween_lua_call_cs_list = new List<Type> (){
        typeof(DG.Tweening.AutoPlay),
        typeof(DG.Tweening.AxisConstraint),
        typeof(DG.Tweening.Ease),
        typeof(DG.Tweening.LogBehaviour),
        typeof(DG.Tweening.LoopType),
        typeof(DG.Tweening.PathMode),
        typeof(DG.Tweening.PathType),
        typeof(DG.Tweening.RotateMode),
        typeof(DG.Tweening.ScrambleMode),
        typeof(DG.Tweening.TweenType),
        typeof(DG.Tweening.UpdateType),
        typeof(DG.Tweening.DOTween),
        typeof(DG.Tweening.DOVirtual),
        typeof(DG.Tweening.EaseFactory),
        typeof(DG.Tweening.Tweener),
        typeof(DG.Tweening.Tween),
        typeof(DG.Tweening.Sequence),
        typeof(DG.Tweening.TweenParams),
        typeof(DG.Tweening.Core.ABSSequentiable),
        typeof(DG.Tweening.Core.TweenerCore<UnityEngine.Vector3, UnityEngine.Vector3, DG.Tweening.Plugins.Options.VectorOptions>),
        
        typeof(DG.Tweening.TweenCallback),
        typeof(DG.Tweening.TweenExtensions),
        typeof(DG.Tweening.TweenSettingsExtensions),
        typeof(DG.Tweening.ShortcutExtensions),
        typeof(DG.Tweening.ShortcutExtensions43),
        typeof(DG.Tweening.ShortcutExtensions46),
        typeof(DG.Tweening.ShortcutExtensions50),
        typeof(DG.Tweening.DOTweenPath),
        typeof(DG.Tweening.DOTweenVisualManager),

        //====== Athena ======
        typeof(Garvora.Athena.LoginHelper),
        typeof(Garvora.Athena.PayHelper),
        typeof(Garvora.Athena.BAHelper),
    };

    [LuaCallCSharp]
    [ReflectionUse]
    public static List<Type> luaCallCSList = new List<Type> (){
        #region 基础库
        typeof(System.Object),
        typeof(UnityEngine.Object),
        typeof(Vector2),
        typeof(Vector3),
        typeof(Vector4),
        typeof(Quaternion),
        typeof(Color),
        typeof(Ray),
        typeof(Bounds),
        typeof(Ray2D),
        typeof(Time),
        typeof(GameObject),
        typeof(UnityEngine.Component),
        typeof(Behaviour),
        typeof(Transform),
        typeof(Resources),
        typeof(TextAsset),
        typeof(Keyframe),
        typeof(AnimationCurve),
        typeof(AnimationClip),
        typeof(MonoBehaviour),
        typeof(ParticleSystem),
        typeof(MeshRenderer),
        typeof(SkinnedMeshRenderer),
        typeof(Renderer),
        typeof(WWW),
        typeof(WaitForSeconds),
        typeof(List<int>),
        typeof(Action<string>),
        typeof(UnityEngine.Debug),
        typeof(UnityEngine.Mathf),

        typeof(Collider2D),
        typeof(CapsuleCollider2D),
        typeof(BoxCollider2D),
        typeof(Animator),
        typeof(ScrollRect),
        typeof(Canvas),
        typeof(CanvasGroup),
        typeof(Image),
        typeof(Button),
        typeof(Text),
        typeof(RectTransform),
        typeof(RectTransform.Axis),
        typeof(ImageEx),
        typeof(RawImage),
        typeof(Shadow),

        typeof(AnimationCurve),
        typeof(CurveUtility),

        typeof(List<LevelData.LevelTarget>),

        #endregion

        #region Spine

        typeof(Spine.TrackEntry),
        typeof(Spine.Unity.SkeletonAnimation),
        typeof(Spine.AnimationState),
        typeof(Spine.AnimationStateData),
        typeof(Spine.Skeleton),
        typeof(Spine.Animation),

        #endregion

        #region PelviRio
        typeof(PelviRio.UnityTimer),
        #endregion
        
        #region Garvora

        typeof(AnimationPositionLerp),

        typeof(List<Transform>),
        
        #region BoostManager
        typeof(PuzzleBoostManager),
        #endregion
        
        #region GameMain & Local List
        typeof(GameMain),
        typeof(PuzzleGameMain),

        #endregion
        #endregion

        #region TextMeshPro

        typeof(TextMeshProUGUI),
        typeof(TMP_TextInfo),

        #endregion
    };

    [CSharpCallLua]
    public static List<Type> CSharpCallLua = new List<Type> (){
        typeof(System.Action),
        typeof(System.Func<double, double, double>),
        typeof(System.Action<string>),
        typeof(System.Action<int>),
        typeof(System.Action<double>),
        typeof(System.Action<object>),
        typeof(System.Action<bool>),
        typeof(System.Action<GameObject>),
        typeof(System.Action<Transform>),
        typeof(System.Action<LuaTable>),
        typeof(System.Action<LuaTable,LuaTable>),
        typeof(System.Action<bool,string>),
        typeof(UnityAction),
        typeof(UnityAction<string,int>),
        typeof(System.Collections.IEnumerator),
        typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector3>),
        typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector3>),
        typeof(Spine.AnimationState.TrackEntryDelegate),
        typeof(Spine.AnimationState.TrackEntryEventDelegate),
        typeof(IAudioConfig),
    };

    [BlackList]
    public static List<List<string>> BlackList = new List<List<string>>()  {
                new List<string>(){"UnityEngine.WWW", "GetMovieTexture"},
                new List<string>(){"UnityEngine.WWW", "movie"},
                new List<string>(){"UnityEngine.Texture2D", "alphaIsTransparency"},
                new List<string>(){"UnityEngine.Security", "GetChainOfTrustValue"},
                new List<string>(){"UnityEngine.CanvasRenderer", "onRequestRebuild"},
                new List<string>(){"UnityEngine.Light", "areaSize"},
                new List<string>(){"UnityEngine.AnimatorOverrideController", "PerformOverrideClipListCleanup"},
                #if !UNITY_WEBPLAYER
                new List<string>(){"UnityEngine.Application", "ExternalEval"},
                #endif
                new List<string>(){"UnityEngine.GameObject", "networkView"}, //4.6.2 not support
                new List<string>(){"UnityEngine.Component", "networkView"},  //4.6.2 not support
                new List<string>(){"System.IO.FileInfo", "GetAccessControl", "System.Security.AccessControl.AccessControlSections"},
                new List<string>(){"System.IO.FileInfo", "SetAccessControl", "System.Security.AccessControl.FileSecurity"},
                new List<string>(){"System.IO.DirectoryInfo", "GetAccessControl", "System.Security.AccessControl.AccessControlSections"},
                new List<string>(){"System.IO.DirectoryInfo", "SetAccessControl", "System.Security.AccessControl.DirectorySecurity"},
                new List<string>(){"System.IO.DirectoryInfo", "CreateSubdirectory", "System.String", "System.Security.AccessControl.DirectorySecurity"},
                new List<string>(){"System.IO.DirectoryInfo", "Create", "System.Security.AccessControl.DirectorySecurity"},
                new List<string>(){"UnityEngine.MonoBehaviour", "runInEditMode"},
                #region UI组件事件
                
                new List<string>(){"UnityEngine.UI.Text", "OnRebuildRequested"},
                
                #endregion

                #region Garvora Game

                new List<string>(){"GameLevelManager", "DefinedInGameMainLevel"},
                new List<string>(){"GameLevelManager", "UseLevelString"},
                new List<string>(){"GameLevelManager", "DefinedInGameMainLevelString"},
                #endregion
            };
}
