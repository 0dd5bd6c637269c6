/*
 * Exposes the character class Garvora.Construct.Person to Lua scripts. __Register fills the type's
 * method, getter and setter tables with static callbacks, and adds a constructor and the shared
 * sDebug switch to the class table. Every callback uses one protocol: the instance sits at Lua
 * stack index 1 and arguments start at index 2; the callback converts them, calls the C# member,
 * pushes any result and returns how many values it pushed. Overloads are chosen by argument count
 * and Lua type, tried top to bottom, and a call that matches none ends in an "invalid arguments"
 * Lua error. Every C# exception is caught and raised in Lua as an error carrying the exception
 * text, so no managed exception crosses into native Lua.
 */
using System;
using XLua;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;


namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds only static members. Scripts never see an instance of this class; they see the Lua
    /// tables that __Register fills, each bound to one Lua-visible name.
    /// </summary>
    public class GarvoraConstructPersonWrap 
    {
        /// <summary>
        /// Each field keeps one callback delegate for as long as the class is loaded. The native
        /// Lua side holds only a function pointer made from the delegate, so the managed delegate
        /// must stay reachable or that pointer would refer to collected code. The null checks in
        /// __Register also make later registrations reuse the same instance instead of creating a
        /// new one.
        /// </summary>
        private static XLua.LuaDLL.lua_CSFunction initFunc;
        private static XLua.LuaDLL.lua_CSFunction resetForQuestPlayFunc;
        private static XLua.LuaDLL.lua_CSFunction setColliderAvailableFunc;
        private static XLua.LuaDLL.lua_CSFunction setPositionFunc;
        private static XLua.LuaDLL.lua_CSFunction stopMoveFunc;
        private static XLua.LuaDLL.lua_CSFunction goToFunc;
        private static XLua.LuaDLL.lua_CSFunction goTo2Func;
        private static XLua.LuaDLL.lua_CSFunction goToStraightFunc;
        private static XLua.LuaDLL.lua_CSFunction showTalkFunc;
        private static XLua.LuaDLL.lua_CSFunction showFreqClickTalkFunc;
        private static XLua.LuaDLL.lua_CSFunction showComicTalkFunc;
        private static XLua.LuaDLL.lua_CSFunction stopComicTalkFunc;
        private static XLua.LuaDLL.lua_CSFunction hideTalkFunc;
        private static XLua.LuaDLL.lua_CSFunction lookAtFunc;
        private static XLua.LuaDLL.lua_CSFunction headLookAtFunc;
        private static XLua.LuaDLL.lua_CSFunction setHeadDegreeFunc;
        private static XLua.LuaDLL.lua_CSFunction setBodyDegreeFunc;
        private static XLua.LuaDLL.lua_CSFunction stopLookFunc;
        private static XLua.LuaDLL.lua_CSFunction backToBornFunc;
        private static XLua.LuaDLL.lua_CSFunction getAnimationDataFunc;
        private static XLua.LuaDLL.lua_CSFunction replaceAnimationFunc;
        private static XLua.LuaDLL.lua_CSFunction playAnimationFunc;
        private static XLua.LuaDLL.lua_CSFunction playReverseAnimationFunc;
        private static XLua.LuaDLL.lua_CSFunction isAnimationPlayingFunc;
        private static XLua.LuaDLL.lua_CSFunction isCurrentAnimationLoopingFunc;
        private static XLua.LuaDLL.lua_CSFunction getRandomAnimationFunc;
        private static XLua.LuaDLL.lua_CSFunction getDupAnimationArrayFunc;
        private static XLua.LuaDLL.lua_CSFunction setAlphaFunc;
        private static XLua.LuaDLL.lua_CSFunction setVisibleFunc;
        private static XLua.LuaDLL.lua_CSFunction unloadFunc;
        private static XLua.LuaDLL.lua_CSFunction getLookAtWorldPosFunc;
        private static XLua.LuaDLL.lua_CSFunction stopScreenplayFunc;
        private static XLua.LuaDLL.lua_CSFunction updateAnimatorFunc;
        private static XLua.LuaDLL.lua_CSFunction showLinkObjectFunc;
        private static XLua.LuaDLL.lua_CSFunction hideLinkObjectFunc;
        private static XLua.LuaDLL.lua_CSFunction lookAtCameraFunc;
        private static XLua.LuaDLL.lua_CSFunction onSpawnFunc;
        private static XLua.LuaDLL.lua_CSFunction onDespawnFunc;
        private static XLua.LuaDLL.lua_CSFunction simluteLinkTransformFunc;
        private static XLua.LuaDLL.lua_CSFunction setInteractionTargetFunc;
        private static XLua.LuaDLL.lua_CSFunction releaseInteractionTargetFunc;
        private static XLua.LuaDLL.lua_CSFunction setSortAvailableFunc;
        private static XLua.LuaDLL.lua_CSFunction setBindFacilityFunc;
        private static XLua.LuaDLL.lua_CSFunction getBindFacilityFunc;
        private static XLua.LuaDLL.lua_CSFunction setAnimationEndCallBackFunc;
        private static XLua.LuaDLL.lua_CSFunction removeAnimationEndCallBackFunc;
        private static XLua.LuaDLL.lua_CSFunction addKeyFrameEventFunc;
        private static XLua.LuaDLL.lua_CSFunction changeSkinFunc;
        private static XLua.LuaDLL.lua_CSFunction setScaleFunc;
        private static XLua.LuaDLL.lua_CSFunction addFxFunc;
        private static XLua.LuaDLL.lua_CSFunction removeAllFxFunc;
        /// <summary>
        /// Getter delegates start here. They go into the getter table under property names rather
        /// than into the method table, so a script reads person.Alpha as a field and does not call
        /// person:Alpha().
        /// </summary>
        private static XLua.LuaDLL.lua_CSFunction getPersonConfFunc;
        private static XLua.LuaDLL.lua_CSFunction getCurrentActorControllerFunc;
        private static XLua.LuaDLL.lua_CSFunction getAlphaFunc;
        private static XLua.LuaDLL.lua_CSFunction getCurrentLinkIdFunc;
        private static XLua.LuaDLL.lua_CSFunction getCurrentAnimationFunc;
        private static XLua.LuaDLL.lua_CSFunction getIsVisibleFunc;
        private static XLua.LuaDLL.lua_CSFunction getDrawableObjectFunc;
        private static XLua.LuaDLL.lua_CSFunction getMoveSpeedFunc;
        private static XLua.LuaDLL.lua_CSFunction getPersonSeekerFunc;
        private static XLua.LuaDLL.lua_CSFunction getPersonFacilityFunc;
        private static XLua.LuaDLL.lua_CSFunction getTransShadowFunc;
        private static XLua.LuaDLL.lua_CSFunction getSpriteShadowFunc;
        private static XLua.LuaDLL.lua_CSFunction getTransTalkPointFunc;
        private static XLua.LuaDLL.lua_CSFunction getIsAnimationAutoIdleFunc;
        private static XLua.LuaDLL.lua_CSFunction getUseFootShadowFunc;
        private static XLua.LuaDLL.lua_CSFunction getTransFootShadowFunc;
        private static XLua.LuaDLL.lua_CSFunction getShadowOriginAlphaFunc;
        private static XLua.LuaDLL.lua_CSFunction getAnimationMoveSpeedFunc;
        private static XLua.LuaDLL.lua_CSFunction getAnimationRunSpeedFunc;
        private static XLua.LuaDLL.lua_CSFunction getIsAppendMoveDesFunc;
        /// <summary>
        /// Setter delegates run on assignment, such as person.MoveSpeed = 2. Only 15 of the 20
        /// readable properties have one: PersonConf, Alpha, CurrentLinkId, CurrentAnimation and
        /// IsVisible get no setter and are read-only from Lua.
        /// </summary>
        private static XLua.LuaDLL.lua_CSFunction setCurrentActorControllerFunc;
        private static XLua.LuaDLL.lua_CSFunction setDrawableObjectFunc;
        private static XLua.LuaDLL.lua_CSFunction setMoveSpeedFunc;
        private static XLua.LuaDLL.lua_CSFunction setPersonSeekerFunc;
        private static XLua.LuaDLL.lua_CSFunction setPersonFacilityFunc;
        private static XLua.LuaDLL.lua_CSFunction setTransShadowFunc;
        private static XLua.LuaDLL.lua_CSFunction setSpriteShadowFunc;
        private static XLua.LuaDLL.lua_CSFunction setTransTalkPointFunc;
        private static XLua.LuaDLL.lua_CSFunction setIsAnimationAutoIdleFunc;
        private static XLua.LuaDLL.lua_CSFunction setUseFootShadowFunc;
        private static XLua.LuaDLL.lua_CSFunction setTransFootShadowFunc;
        private static XLua.LuaDLL.lua_CSFunction setShadowOriginAlphaFunc;
        private static XLua.LuaDLL.lua_CSFunction setAnimationMoveSpeedFunc;
        private static XLua.LuaDLL.lua_CSFunction setAnimationRunSpeedFunc;
        private static XLua.LuaDLL.lua_CSFunction setIsAppendMoveDesFunc;
        /// <summary>
        /// Backs the call on the class table that builds a new Person from Lua; it is passed to
        /// class registration, not to RegisterFunc.
        /// </summary>
        private static XLua.LuaDLL.lua_CSFunction createInstanceFunc;
        /// <summary>
        /// The sDebug pair works on a static C# field, so a read or write from any Lua state, or
        /// through any Person, touches one shared value.
        /// </summary>
        private static XLua.LuaDLL.lua_CSFunction getSDebugFunc;
        private static XLua.LuaDLL.lua_CSFunction setSDebugFunc;

        /// <summary>
        /// The constructor does nothing; every member is static, so no instance of the wrapper is
        /// needed for registration or for any callback.
        /// </summary>
        public GarvoraConstructPersonWrap()
        {
        }

        
        /// <summary>
        /// Builds the Lua-side tables for Person inside the state L, so every Lua state that uses
        /// Person needs its own call. The order is fixed: BeginObjectRegister leaves the method,
        /// getter and setter tables on the stack, the RegisterFunc calls fill them by position,
        /// EndObjectRegister closes them, and only then does class registration start.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator;
            // Each Lua state has its own translator, which holds that state's map between Lua
            // values and C# objects, so it is looked up from L here and not cached in a static
            // field.
            translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type;
            type = typeof(Garvora.Construct.Person);
            // The counts 51, 20 and 15 match exactly the method, getter and setter registrations
            // below, and 0 is the number of extra metamethods. Adding or removing a registration
            // should keep these numbers in step.
            Utils.BeginObjectRegister(type, L, translator, 0, 51, 20, 15, -1);
            // Every entry repeats this pattern: create the delegate only if the cached field is
            // still null, then register it. Creation happens at most once per loaded class;
            // registration happens on every call to __Register.
            if (initFunc == null) initFunc = new XLua.LuaDLL.lua_CSFunction(_m_Init);
            // Index -3 addresses the method table left by BeginObjectRegister. The string is the
            // exact name scripts must use, including unusual spellings such as
            // SimluteLinkTransform further down.
            Utils.RegisterFunc(L, -3, "Init", initFunc);
            if (resetForQuestPlayFunc == null) resetForQuestPlayFunc = new XLua.LuaDLL.lua_CSFunction(_m_ResetForQuestPlay);
            Utils.RegisterFunc(L, -3, "ResetForQuestPlay", resetForQuestPlayFunc);
            if (setColliderAvailableFunc == null) setColliderAvailableFunc = new XLua.LuaDLL.lua_CSFunction(_m_SetColliderAvailable);
            Utils.RegisterFunc(L, -3, "SetColliderAvailable", setColliderAvailableFunc);
            if (setPositionFunc == null) setPositionFunc = new XLua.LuaDLL.lua_CSFunction(_m_SetPosition);
            Utils.RegisterFunc(L, -3, "SetPosition", setPositionFunc);
            if (stopMoveFunc == null) stopMoveFunc = new XLua.LuaDLL.lua_CSFunction(_m_StopMove);
            Utils.RegisterFunc(L, -3, "StopMove", stopMoveFunc);
            if (goToFunc == null) goToFunc = new XLua.LuaDLL.lua_CSFunction(_m_GoTo);
            Utils.RegisterFunc(L, -3, "GoTo", goToFunc);
            if (goTo2Func == null) goTo2Func = new XLua.LuaDLL.lua_CSFunction(_m_GoTo2);
            Utils.RegisterFunc(L, -3, "GoTo2", goTo2Func);
            if (goToStraightFunc == null) goToStraightFunc = new XLua.LuaDLL.lua_CSFunction(_m_GoToStraight);
            Utils.RegisterFunc(L, -3, "GoToStraight", goToStraightFunc);
            if (showTalkFunc == null) showTalkFunc = new XLua.LuaDLL.lua_CSFunction(_m_ShowTalk);
            Utils.RegisterFunc(L, -3, "ShowTalk", showTalkFunc);
            if (showFreqClickTalkFunc == null) showFreqClickTalkFunc = new XLua.LuaDLL.lua_CSFunction(_m_ShowFreqClickTalk);
            Utils.RegisterFunc(L, -3, "ShowFreqClickTalk", showFreqClickTalkFunc);
            if (showComicTalkFunc == null) showComicTalkFunc = new XLua.LuaDLL.lua_CSFunction(_m_ShowComicTalk);
            Utils.RegisterFunc(L, -3, "ShowComicTalk", showComicTalkFunc);
            if (stopComicTalkFunc == null) stopComicTalkFunc = new XLua.LuaDLL.lua_CSFunction(_m_StopComicTalk);
            Utils.RegisterFunc(L, -3, "StopComicTalk", stopComicTalkFunc);
            if (hideTalkFunc == null) hideTalkFunc = new XLua.LuaDLL.lua_CSFunction(_m_HideTalk);
            Utils.RegisterFunc(L, -3, "HideTalk", hideTalkFunc);
            if (lookAtFunc == null) lookAtFunc = new XLua.LuaDLL.lua_CSFunction(_m_LookAt);
            Utils.RegisterFunc(L, -3, "LookAt", lookAtFunc);
            if (headLookAtFunc == null) headLookAtFunc = new XLua.LuaDLL.lua_CSFunction(_m_HeadLookAt);
            Utils.RegisterFunc(L, -3, "HeadLookAt", headLookAtFunc);
            if (setHeadDegreeFunc == null) setHeadDegreeFunc = new XLua.LuaDLL.lua_CSFunction(_m_SetHeadDegree);
            Utils.RegisterFunc(L, -3, "SetHeadDegree", setHeadDegreeFunc);
            if (setBodyDegreeFunc == null) setBodyDegreeFunc = new XLua.LuaDLL.lua_CSFunction(_m_SetBodyDegree);
            Utils.RegisterFunc(L, -3, "SetBodyDegree", setBodyDegreeFunc);
            if (stopLookFunc == null) stopLookFunc = new XLua.LuaDLL.lua_CSFunction(_m_StopLook);
            Utils.RegisterFunc(L, -3, "StopLook", stopLookFunc);
            if (backToBornFunc == null) backToBornFunc = new XLua.LuaDLL.lua_CSFunction(_m_BackToBorn);
            Utils.RegisterFunc(L, -3, "BackToBorn", backToBornFunc);
            if (getAnimationDataFunc == null) getAnimationDataFunc = new XLua.LuaDLL.lua_CSFunction(_m_GetAnimationData);
            Utils.RegisterFunc(L, -3, "GetAnimationData", getAnimationDataFunc);
            if (replaceAnimationFunc == null) replaceAnimationFunc = new XLua.LuaDLL.lua_CSFunction(_m_ReplaceAnimation);
            Utils.RegisterFunc(L, -3, "ReplaceAnimation", replaceAnimationFunc);
            if (playAnimationFunc == null) playAnimationFunc = new XLua.LuaDLL.lua_CSFunction(_m_PlayAnimation);
            Utils.RegisterFunc(L, -3, "PlayAnimation", playAnimationFunc);
            if (playReverseAnimationFunc == null) playReverseAnimationFunc = new XLua.LuaDLL.lua_CSFunction(_m_PlayReverseAnimation);
            Utils.RegisterFunc(L, -3, "PlayReverseAnimation", playReverseAnimationFunc);
            if (isAnimationPlayingFunc == null) isAnimationPlayingFunc = new XLua.LuaDLL.lua_CSFunction(_m_IsAnimationPlaying);
            Utils.RegisterFunc(L, -3, "IsAnimationPlaying", isAnimationPlayingFunc);
            if (isCurrentAnimationLoopingFunc == null) isCurrentAnimationLoopingFunc = new XLua.LuaDLL.lua_CSFunction(_m_IsCurrentAnimationLooping);
            Utils.RegisterFunc(L, -3, "IsCurrentAnimationLooping", isCurrentAnimationLoopingFunc);
            if (getRandomAnimationFunc == null) getRandomAnimationFunc = new XLua.LuaDLL.lua_CSFunction(_m_GetRandomAnimation);
            Utils.RegisterFunc(L, -3, "GetRandomAnimation", getRandomAnimationFunc);
            if (getDupAnimationArrayFunc == null) getDupAnimationArrayFunc = new XLua.LuaDLL.lua_CSFunction(_m_GetDupAnimationArray);
            Utils.RegisterFunc(L, -3, "GetDupAnimationArray", getDupAnimationArrayFunc);
            if (setAlphaFunc == null) setAlphaFunc = new XLua.LuaDLL.lua_CSFunction(_m_SetAlpha);
            Utils.RegisterFunc(L, -3, "SetAlpha", setAlphaFunc);
            if (setVisibleFunc == null) setVisibleFunc = new XLua.LuaDLL.lua_CSFunction(_m_SetVisible);
            Utils.RegisterFunc(L, -3, "SetVisible", setVisibleFunc);
            if (unloadFunc == null) unloadFunc = new XLua.LuaDLL.lua_CSFunction(_m_Unload);
            Utils.RegisterFunc(L, -3, "Unload", unloadFunc);
            if (getLookAtWorldPosFunc == null) getLookAtWorldPosFunc = new XLua.LuaDLL.lua_CSFunction(_m_GetLookAtWorldPos);
            Utils.RegisterFunc(L, -3, "GetLookAtWorldPos", getLookAtWorldPosFunc);
            if (stopScreenplayFunc == null) stopScreenplayFunc = new XLua.LuaDLL.lua_CSFunction(_m_StopScreenplay);
            Utils.RegisterFunc(L, -3, "StopScreenplay", stopScreenplayFunc);
            if (updateAnimatorFunc == null) updateAnimatorFunc = new XLua.LuaDLL.lua_CSFunction(_m_UpdateAnimator);
            Utils.RegisterFunc(L, -3, "UpdateAnimator", updateAnimatorFunc);
            if (showLinkObjectFunc == null) showLinkObjectFunc = new XLua.LuaDLL.lua_CSFunction(_m_ShowLinkObject);
            Utils.RegisterFunc(L, -3, "ShowLinkObject", showLinkObjectFunc);
            if (hideLinkObjectFunc == null) hideLinkObjectFunc = new XLua.LuaDLL.lua_CSFunction(_m_HideLinkObject);
            Utils.RegisterFunc(L, -3, "HideLinkObject", hideLinkObjectFunc);
            if (lookAtCameraFunc == null) lookAtCameraFunc = new XLua.LuaDLL.lua_CSFunction(_m_LookAtCamera);
            Utils.RegisterFunc(L, -3, "LookAtCamera", lookAtCameraFunc);
            if (onSpawnFunc == null) onSpawnFunc = new XLua.LuaDLL.lua_CSFunction(_m_OnSpawn);
            Utils.RegisterFunc(L, -3, "OnSpawn", onSpawnFunc);
            if (onDespawnFunc == null) onDespawnFunc = new XLua.LuaDLL.lua_CSFunction(_m_OnDespawn);
            Utils.RegisterFunc(L, -3, "OnDespawn", onDespawnFunc);
            if (simluteLinkTransformFunc == null) simluteLinkTransformFunc = new XLua.LuaDLL.lua_CSFunction(_m_SimluteLinkTransform);
            Utils.RegisterFunc(L, -3, "SimluteLinkTransform", simluteLinkTransformFunc);
            if (setInteractionTargetFunc == null) setInteractionTargetFunc = new XLua.LuaDLL.lua_CSFunction(_m_SetInteractionTarget);
            Utils.RegisterFunc(L, -3, "SetInteractionTarget", setInteractionTargetFunc);
            if (releaseInteractionTargetFunc == null) releaseInteractionTargetFunc = new XLua.LuaDLL.lua_CSFunction(_m_ReleaseInteractionTarget);
            Utils.RegisterFunc(L, -3, "ReleaseInteractionTarget", releaseInteractionTargetFunc);
            if (setSortAvailableFunc == null) setSortAvailableFunc = new XLua.LuaDLL.lua_CSFunction(_m_SetSortAvailable);
            Utils.RegisterFunc(L, -3, "SetSortAvailable", setSortAvailableFunc);
            if (setBindFacilityFunc == null) setBindFacilityFunc = new XLua.LuaDLL.lua_CSFunction(_m_SetBindFacility);
            Utils.RegisterFunc(L, -3, "SetBindFacility", setBindFacilityFunc);
            if (getBindFacilityFunc == null) getBindFacilityFunc = new XLua.LuaDLL.lua_CSFunction(_m_GetBindFacility);
            Utils.RegisterFunc(L, -3, "GetBindFacility", getBindFacilityFunc);
            if (setAnimationEndCallBackFunc == null) setAnimationEndCallBackFunc = new XLua.LuaDLL.lua_CSFunction(_m_SetAnimationEndCallBack);
            Utils.RegisterFunc(L, -3, "SetAnimationEndCallBack", setAnimationEndCallBackFunc);
            if (removeAnimationEndCallBackFunc == null) removeAnimationEndCallBackFunc = new XLua.LuaDLL.lua_CSFunction(_m_RemoveAnimationEndCallBack);
            Utils.RegisterFunc(L, -3, "RemoveAnimationEndCallBack", removeAnimationEndCallBackFunc);
            if (addKeyFrameEventFunc == null) addKeyFrameEventFunc = new XLua.LuaDLL.lua_CSFunction(_m_AddKeyFrameEvent);
            Utils.RegisterFunc(L, -3, "AddKeyFrameEvent", addKeyFrameEventFunc);
            if (changeSkinFunc == null) changeSkinFunc = new XLua.LuaDLL.lua_CSFunction(_m_ChangeSkin);
            Utils.RegisterFunc(L, -3, "ChangeSkin", changeSkinFunc);
            if (setScaleFunc == null) setScaleFunc = new XLua.LuaDLL.lua_CSFunction(_m_SetScale);
            Utils.RegisterFunc(L, -3, "SetScale", setScaleFunc);
            if (addFxFunc == null) addFxFunc = new XLua.LuaDLL.lua_CSFunction(_m_AddFx);
            Utils.RegisterFunc(L, -3, "AddFx", addFxFunc);
            if (removeAllFxFunc == null) removeAllFxFunc = new XLua.LuaDLL.lua_CSFunction(_m_RemoveAllFx);
            Utils.RegisterFunc(L, -3, "RemoveAllFx", removeAllFxFunc);
            // From here on the index is -2, the getter table. These callbacks run when a script
            // reads the name as a field, and each receives only the instance.
            if (getPersonConfFunc == null) getPersonConfFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_PersonConf);
            Utils.RegisterFunc(L, -2, "PersonConf", getPersonConfFunc);
            if (getCurrentActorControllerFunc == null) getCurrentActorControllerFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_CurrentActorController);
            Utils.RegisterFunc(L, -2, "CurrentActorController", getCurrentActorControllerFunc);
            if (getAlphaFunc == null) getAlphaFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_Alpha);
            Utils.RegisterFunc(L, -2, "Alpha", getAlphaFunc);
            if (getCurrentLinkIdFunc == null) getCurrentLinkIdFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_CurrentLinkId);
            Utils.RegisterFunc(L, -2, "CurrentLinkId", getCurrentLinkIdFunc);
            if (getCurrentAnimationFunc == null) getCurrentAnimationFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_CurrentAnimation);
            Utils.RegisterFunc(L, -2, "CurrentAnimation", getCurrentAnimationFunc);
            if (getIsVisibleFunc == null) getIsVisibleFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_IsVisible);
            Utils.RegisterFunc(L, -2, "IsVisible", getIsVisibleFunc);
            if (getDrawableObjectFunc == null) getDrawableObjectFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_drawableObject);
            Utils.RegisterFunc(L, -2, "drawableObject", getDrawableObjectFunc);
            if (getMoveSpeedFunc == null) getMoveSpeedFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_MoveSpeed);
            Utils.RegisterFunc(L, -2, "MoveSpeed", getMoveSpeedFunc);
            if (getPersonSeekerFunc == null) getPersonSeekerFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_PersonSeeker);
            Utils.RegisterFunc(L, -2, "PersonSeeker", getPersonSeekerFunc);
            if (getPersonFacilityFunc == null) getPersonFacilityFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_PersonFacility);
            Utils.RegisterFunc(L, -2, "PersonFacility", getPersonFacilityFunc);
            if (getTransShadowFunc == null) getTransShadowFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_TransShadow);
            Utils.RegisterFunc(L, -2, "TransShadow", getTransShadowFunc);
            if (getSpriteShadowFunc == null) getSpriteShadowFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_SpriteShadow);
            Utils.RegisterFunc(L, -2, "SpriteShadow", getSpriteShadowFunc);
            if (getTransTalkPointFunc == null) getTransTalkPointFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_TransTalkPoint);
            Utils.RegisterFunc(L, -2, "TransTalkPoint", getTransTalkPointFunc);
            if (getIsAnimationAutoIdleFunc == null) getIsAnimationAutoIdleFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_IsAnimationAutoIdle);
            Utils.RegisterFunc(L, -2, "IsAnimationAutoIdle", getIsAnimationAutoIdleFunc);
            if (getUseFootShadowFunc == null) getUseFootShadowFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_UseFootShadow);
            Utils.RegisterFunc(L, -2, "UseFootShadow", getUseFootShadowFunc);
            if (getTransFootShadowFunc == null) getTransFootShadowFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_TransFootShadow);
            Utils.RegisterFunc(L, -2, "TransFootShadow", getTransFootShadowFunc);
            // The Lua key keeps the leading underscore of the C# member, so scripts read and write
            // it as person._shadowOriginAlpha.
            if (getShadowOriginAlphaFunc == null) getShadowOriginAlphaFunc = new XLua.LuaDLL.lua_CSFunction(_g_get__shadowOriginAlpha);
            Utils.RegisterFunc(L, -2, "_shadowOriginAlpha", getShadowOriginAlphaFunc);
            if (getAnimationMoveSpeedFunc == null) getAnimationMoveSpeedFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_AnimationMoveSpeed);
            Utils.RegisterFunc(L, -2, "AnimationMoveSpeed", getAnimationMoveSpeedFunc);
            if (getAnimationRunSpeedFunc == null) getAnimationRunSpeedFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_AnimationRunSpeed);
            Utils.RegisterFunc(L, -2, "AnimationRunSpeed", getAnimationRunSpeedFunc);
            if (getIsAppendMoveDesFunc == null) getIsAppendMoveDesFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_IsAppendMoveDes);
            Utils.RegisterFunc(L, -2, "IsAppendMoveDes", getIsAppendMoveDesFunc);
            // Index -1 is the setter table. Every name registered here also appears among the
            // getters above, which gives these 15 properties read-write access.
            if (setCurrentActorControllerFunc == null) setCurrentActorControllerFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_CurrentActorController);
            Utils.RegisterFunc(L, -1, "CurrentActorController", setCurrentActorControllerFunc);
            if (setDrawableObjectFunc == null) setDrawableObjectFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_drawableObject);
            Utils.RegisterFunc(L, -1, "drawableObject", setDrawableObjectFunc);
            if (setMoveSpeedFunc == null) setMoveSpeedFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_MoveSpeed);
            Utils.RegisterFunc(L, -1, "MoveSpeed", setMoveSpeedFunc);
            if (setPersonSeekerFunc == null) setPersonSeekerFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_PersonSeeker);
            Utils.RegisterFunc(L, -1, "PersonSeeker", setPersonSeekerFunc);
            if (setPersonFacilityFunc == null) setPersonFacilityFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_PersonFacility);
            Utils.RegisterFunc(L, -1, "PersonFacility", setPersonFacilityFunc);
            if (setTransShadowFunc == null) setTransShadowFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_TransShadow);
            Utils.RegisterFunc(L, -1, "TransShadow", setTransShadowFunc);
            if (setSpriteShadowFunc == null) setSpriteShadowFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_SpriteShadow);
            Utils.RegisterFunc(L, -1, "SpriteShadow", setSpriteShadowFunc);
            if (setTransTalkPointFunc == null) setTransTalkPointFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_TransTalkPoint);
            Utils.RegisterFunc(L, -1, "TransTalkPoint", setTransTalkPointFunc);
            if (setIsAnimationAutoIdleFunc == null) setIsAnimationAutoIdleFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_IsAnimationAutoIdle);
            Utils.RegisterFunc(L, -1, "IsAnimationAutoIdle", setIsAnimationAutoIdleFunc);
            if (setUseFootShadowFunc == null) setUseFootShadowFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_UseFootShadow);
            Utils.RegisterFunc(L, -1, "UseFootShadow", setUseFootShadowFunc);
            if (setTransFootShadowFunc == null) setTransFootShadowFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_TransFootShadow);
            Utils.RegisterFunc(L, -1, "TransFootShadow", setTransFootShadowFunc);
            if (setShadowOriginAlphaFunc == null) setShadowOriginAlphaFunc = new XLua.LuaDLL.lua_CSFunction(_s_set__shadowOriginAlpha);
            Utils.RegisterFunc(L, -1, "_shadowOriginAlpha", setShadowOriginAlphaFunc);
            if (setAnimationMoveSpeedFunc == null) setAnimationMoveSpeedFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_AnimationMoveSpeed);
            Utils.RegisterFunc(L, -1, "AnimationMoveSpeed", setAnimationMoveSpeedFunc);
            if (setAnimationRunSpeedFunc == null) setAnimationRunSpeedFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_AnimationRunSpeed);
            Utils.RegisterFunc(L, -1, "AnimationRunSpeed", setAnimationRunSpeedFunc);
            if (setIsAppendMoveDesFunc == null) setIsAppendMoveDesFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_IsAppendMoveDes);
            Utils.RegisterFunc(L, -1, "IsAppendMoveDes", setIsAppendMoveDesFunc);
            
			// No custom indexer or array-indexer callbacks are supplied, so lookups on instances
			// resolve through the method, getter and setter tables filled above.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

            // The class table belongs to the same Type. It holds what scripts reach without an
            // instance: the constructor and the static sDebug field.
            System.Type classType;
            classType = type;
            if (createInstanceFunc == null) createInstanceFunc = new XLua.LuaDLL.lua_CSFunction(__CreateInstance);
            if (getSDebugFunc == null) getSDebugFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_sDebug);
            if (setSDebugFunc == null) setSDebugFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_sDebug);

            // The constructor delegate is handed over here and not through RegisterFunc. The last
            // two counts are the one static getter and the one static setter, the sDebug pair
            // registered next.
            Utils.BeginClassRegister(classType, L, createInstanceFunc, 1, 1, 1);
            // Static members use the same -2 getter and -1 setter positions as instance members,
            // but on the class tables, so a script writes Person.sDebug = true with no instance at
            // hand.
            Utils.RegisterFunc(L, -2, "sDebug", getSDebugFunc);

            
            Utils.RegisterFunc(L, -1, "sDebug", setSDebugFunc);

            // After this call the Lua state can construct Person objects and reach both the
            // instance tables and the class tables.
            Utils.EndClassRegister(type, L, translator);
        }
		
        /// <summary>
        /// The attribute marks the static method as callable from native code, which ahead-of-time
        /// builds such as IL2CPP require for callbacks handed to the Lua library. This callback
        /// runs when a script calls the class table, e.g. Person(). Lua passes the class table
        /// itself as the first argument, so a stack of exactly one value means the parameterless
        /// constructor was asked for.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            
            // The try covers the constructor itself, so an exception thrown while Person is being
            // built also reaches Lua as an error and not as a managed exception.
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                // Any extra argument skips this branch. For example, Person("a") gives a count of
                // 2 and falls through to the invalid-arguments error after the try block.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    Garvora.Construct.Person gen_ret = new Garvora.Construct.Person();
                    // Push hands the new object to Lua as userdata; later method calls pass that
                    // same userdata back at stack index 1.
                    translator.Push(L, gen_ret);
                    
                    // Returning 1 tells Lua that one value, the new instance, is on top of the
                    // stack as the call's result.
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // luaL_error raises a Lua error and does not return normally; the return statement
                // only satisfies the method's int signature. Joining the exception object into the
                // text keeps its type, message and stack trace in the error that the script sees.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Reached only when no branch matched, so this message reports a wrong argument list,
            // not a failure inside the constructor.
            return LuaAPI.luaL_error(L, "invalid arguments to Garvora.Construct.Person constructor!");
        }
        
        
        /// <summary>
        /// Lua call: person:Init(id). The id is read with lua_tostring, so the number 42 arrives as
        /// the string "42", while nil or a table arrives as null and is passed to Init without any
        /// check.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_Init(System.IntPtr L)
        {
            
            // Every callback below wraps its whole body in try/catch, because an exception must
            // not unwind through the native Lua frames that called it. Each catch converts the
            // exception into a Lua error in the same way.
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // FastGetCSObj reads the C# object behind the userdata at index 1 without checking
			    // its type; the cast does the checking. A call with the wrong self, or with a dot
			    // instead of a colon so that index 1 holds the first argument, ends in an
			    // exception that the catch turns into a Lua error.
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
            
                // Arguments start at index 2 because index 1 is always the instance in colon-call
                // syntax.
                string _id = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.Init( _id );
                
                
                
                // Returning 0 means the script receives no values from the call, even though Init
                // ran.
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:ResetForQuestPlay(). Wrappers without overloads never check the
        /// argument count, so extra Lua arguments are ignored rather than rejected.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_ResetForQuestPlay(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                // The call runs on the instance taken from index 1; nothing else is read from the
                // stack.
                gen_to_be_invoked.ResetForQuestPlay(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:SetColliderAvailable(flag). The flag is not type-checked.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SetColliderAvailable(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                // lua_toboolean follows Lua truthiness: only nil and false give false.
                // SetColliderAvailable(0) therefore passes true, because 0 is truthy in Lua, and a
                // missing argument passes false.
                bool _available = LuaAPI.lua_toboolean(L, 2);
                
                gen_to_be_invoked.SetColliderAvailable( _available );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:SetPosition(v). There is a single signature, so nothing is tested
        /// before the conversion.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SetPosition(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                // translator.Get converts index 2 into a Vector3. A value it cannot convert makes
                // Get throw, and the catch reports that as a Lua error.
                UnityEngine.Vector3 _position;translator.Get(L, 2, out _position);
                
                gen_to_be_invoked.SetPosition( _position );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:StopMove(), which takes no arguments beyond the instance.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_StopMove(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.StopMove(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// GoTo accepts four shapes, told apart by argument count (self included) and by type: (v,
        /// fn), (v), (v, bool, fn) and (v, bool). The branches are tried in order and the first
        /// match wins. For example, person:GoTo(v, true) has a count of 3; the first branch needs a
        /// value convertible to a delegate at index 3, which a boolean is not, so control reaches
        /// the last branch and calls GoTo(v, true, null).
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_GoTo(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                // The count includes self at index 1, so person:GoTo(v) gives 2, not 1.
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Assignable only tests whether each value could be converted; the actual reads
                // happen afterwards, inside the branch that matched.
                if(gen_param_count == 3&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& translator.Assignable<System.Action>(L, 3)) 
                {
                    UnityEngine.Vector3 _destination;translator.Get(L, 2, out _destination);
                    // GetDelegate wraps the Lua function in a C# Action. When the Person later
                    // invokes it, control passes back into Lua, possibly long after this wrapper
                    // has returned.
                    System.Action _callback = translator.GetDelegate<System.Action>(L, 3);
                    
                    gen_to_be_invoked.GoTo( _destination, _callback );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 2&& translator.Assignable<UnityEngine.Vector3>(L, 2)) 
                {
                    UnityEngine.Vector3 _destination;translator.Get(L, 2, out _destination);
                    
                    // The omitted callback becomes an explicit null, so the two-argument GoTo
                    // receives no completion action.
                    gen_to_be_invoked.GoTo( _destination, (System.Action)null );
                    
                    
                    
                    return 0;
                }
                // The flag must be a real Lua boolean. GoTo(v, nil, fn) or GoTo(v, 1, fn) matches
                // no branch and ends in the invalid-arguments error below.
                if(gen_param_count == 4&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN&& translator.Assignable<System.Action>(L, 4)) 
                {
                    UnityEngine.Vector3 _destination;translator.Get(L, 2, out _destination);
                    bool _flag = LuaAPI.lua_toboolean(L, 3);
                    System.Action _callback = translator.GetDelegate<System.Action>(L, 4);
                    
                    gen_to_be_invoked.GoTo( _destination, _flag, _callback );
                    
                    
                    
                    return 0;
                }
                // Tested after the (v, fn) branch of the same count, so a boolean at index 3 ends
                // up here only because the delegate test on that slot failed first.
                if(gen_param_count == 3&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN) 
                {
                    UnityEngine.Vector3 _destination;translator.Get(L, 2, out _destination);
                    bool _flag = LuaAPI.lua_toboolean(L, 3);
                    
                    // The callback slot is filled with null, the same as in the shorter form
                    // without a flag.
                    gen_to_be_invoked.GoTo( _destination, _flag, (System.Action)null );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Reached when no branch matched, for example with five arguments or with a
            // destination that cannot become a Vector3.
            return LuaAPI.luaL_error(L, "invalid arguments to Garvora.Construct.Person.GoTo!");
        }
        
        /// <summary>
        /// GoTo2 follows GoTo's scheme with three vectors: counts 5 and 4 take (a, b, c[, fn]), and
        /// counts 6 and 5 take (a, b, c, bool[, fn]). Both the delegate form and the boolean form
        /// have a count of 5; the delegate form is tested first, so person:GoTo2(a, b, c, false)
        /// reaches the fourth branch only after the delegate check on index 5 fails.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_GoTo2(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // All three vectors are tested before any is read, so a wrong value at index 3 or
                // 4 rejects the whole branch rather than failing halfway through.
                if(gen_param_count == 5&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& translator.Assignable<UnityEngine.Vector3>(L, 3)&& translator.Assignable<UnityEngine.Vector3>(L, 4)&& translator.Assignable<System.Action>(L, 5)) 
                {
                    UnityEngine.Vector3 _first;translator.Get(L, 2, out _first);
                    UnityEngine.Vector3 _second;translator.Get(L, 3, out _second);
                    UnityEngine.Vector3 _third;translator.Get(L, 4, out _third);
                    // The callback sits at index 5 here, directly after the third vector.
                    System.Action _callback = translator.GetDelegate<System.Action>(L, 5);
                    
                    gen_to_be_invoked.GoTo2( _first, _second, _third, _callback );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 4&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& translator.Assignable<UnityEngine.Vector3>(L, 3)&& translator.Assignable<UnityEngine.Vector3>(L, 4)) 
                {
                    UnityEngine.Vector3 _first;translator.Get(L, 2, out _first);
                    UnityEngine.Vector3 _second;translator.Get(L, 3, out _second);
                    UnityEngine.Vector3 _third;translator.Get(L, 4, out _third);
                    
                    // Without a callback, null is passed so that the four-argument GoTo2 runs with
                    // no completion action.
                    gen_to_be_invoked.GoTo2( _first, _second, _third, (System.Action)null );
                    
                    
                    
                    return 0;
                }
                // Six values: self, three vectors, a strict boolean and a callback at index 6.
                if(gen_param_count == 6&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& translator.Assignable<UnityEngine.Vector3>(L, 3)&& translator.Assignable<UnityEngine.Vector3>(L, 4)&& LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TBOOLEAN&& translator.Assignable<System.Action>(L, 6)) 
                {
                    UnityEngine.Vector3 _first;translator.Get(L, 2, out _first);
                    UnityEngine.Vector3 _second;translator.Get(L, 3, out _second);
                    UnityEngine.Vector3 _third;translator.Get(L, 4, out _third);
                    bool _flag = LuaAPI.lua_toboolean(L, 5);
                    System.Action _callback = translator.GetDelegate<System.Action>(L, 6);
                    
                    gen_to_be_invoked.GoTo2( _first, _second, _third, _flag, _callback );
                    
                    
                    
                    return 0;
                }
                // This is the last chance for a count of 5; a value at index 5 that is neither a
                // function nor a boolean falls through to the error below.
                if(gen_param_count == 5&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& translator.Assignable<UnityEngine.Vector3>(L, 3)&& translator.Assignable<UnityEngine.Vector3>(L, 4)&& LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TBOOLEAN) 
                {
                    UnityEngine.Vector3 _first;translator.Get(L, 2, out _first);
                    UnityEngine.Vector3 _second;translator.Get(L, 3, out _second);
                    UnityEngine.Vector3 _third;translator.Get(L, 4, out _third);
                    bool _flag = LuaAPI.lua_toboolean(L, 5);
                    
                    gen_to_be_invoked.GoTo2( _first, _second, _third, _flag, (System.Action)null );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Raised for any other shape, such as passing only two vectors.
            return LuaAPI.luaL_error(L, "invalid arguments to Garvora.Construct.Person.GoTo2!");
        }
        
        /// <summary>
        /// Unlike GoTo, the flag is required here. Only count 4 (v, bool, fn) and count 3 (v, bool)
        /// match, so person:GoToStraight(v) fails with invalid arguments.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_GoToStraight(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // A strict boolean at index 3 is required in both branches; nil or a number there
                // matches neither.
                if(gen_param_count == 4&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN&& translator.Assignable<System.Action>(L, 4)) 
                {
                    UnityEngine.Vector3 _destination;translator.Get(L, 2, out _destination);
                    bool _flag = LuaAPI.lua_toboolean(L, 3);
                    System.Action _callback = translator.GetDelegate<System.Action>(L, 4);
                    
                    gen_to_be_invoked.GoToStraight( _destination, _flag, _callback );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 3&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN) 
                {
                    UnityEngine.Vector3 _destination;translator.Get(L, 2, out _destination);
                    bool _flag = LuaAPI.lua_toboolean(L, 3);
                    
                    // The missing callback is passed as null.
                    gen_to_be_invoked.GoToStraight( _destination, _flag, null );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            return LuaAPI.luaL_error(L, "invalid arguments to Garvora.Construct.Person.GoToStraight!");
        }
        
        /// <summary>
        /// Lua call: person:ShowTalk(text, flag, fn). There are no overloads, so nothing is
        /// type-checked: the text goes through lua_tostring, the flag through truthiness and the
        /// callback through GetDelegate.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_ShowTalk(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                // A number is turned into its string form, e.g. 5 becomes "5"; nil gives null.
                string _text = LuaAPI.lua_tostring(L, 2);
                // A missing or nil flag reads as false; any other value, including 0 or an empty
                // string, reads as true.
                bool _flag = LuaAPI.lua_toboolean(L, 3);
                // The callback is taken from index 4, after the text and the flag, so all three
                // must be passed in that order.
                System.Action _callback = translator.GetDelegate<System.Action>(L, 4);
                
                gen_to_be_invoked.ShowTalk( _text, _flag, _callback );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:ShowFreqClickTalk(text). The text follows the same lua_tostring rules
        /// as in ShowTalk.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_ShowFreqClickTalk(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                string _text = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.ShowFreqClickTalk( _text );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:ShowComicTalk(text). Only the text is read; any further Lua arguments
        /// are ignored.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_ShowComicTalk(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                string _text = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.ShowComicTalk( _text );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:StopComicTalk(), with no arguments.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_StopComicTalk(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.StopComicTalk(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:HideTalk(), with no arguments.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_HideTalk(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.HideTalk(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// LookAt accepts three shapes: (target, bool), (v, bool, bool) and (v, bool). The
        /// interface branch comes first, so at a count of 3 an object implementing ILookAtTarget is
        /// taken as a target, while a value convertible to Vector3 falls to the last branch, which
        /// fills the second flag with false.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_LookAt(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& translator.Assignable<Garvora.Construct.ILookAtTarget>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN) 
                {
                    // GetObject converts index 2 to the interface type, and the cast succeeds only
                    // for objects that implement ILookAtTarget.
                    Garvora.Construct.ILookAtTarget _target = (Garvora.Construct.ILookAtTarget)translator.GetObject(L, 2, typeof(Garvora.Construct.ILookAtTarget));
                    bool _flag = LuaAPI.lua_toboolean(L, 3);
                    
                    gen_to_be_invoked.LookAt( _target, _flag );
                    
                    
                    
                    return 0;
                }
                // Count 4 can only be the vector form with two flags, and both must be real
                // booleans.
                if(gen_param_count == 4&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN&& LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TBOOLEAN) 
                {
                    UnityEngine.Vector3 _position;translator.Get(L, 2, out _position);
                    bool _flag = LuaAPI.lua_toboolean(L, 3);
                    bool _secondFlag = LuaAPI.lua_toboolean(L, 4);
                    
                    gen_to_be_invoked.LookAt( _position, _flag, _secondFlag );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 3&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN) 
                {
                    UnityEngine.Vector3 _position;translator.Get(L, 2, out _position);
                    bool _flag = LuaAPI.lua_toboolean(L, 3);
                    
                    // The shorter vector form passes false for the second flag, so LookAt(v, true)
                    // behaves like LookAt(v, true, false).
                    gen_to_be_invoked.LookAt( _position, _flag, false );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Reached, for example, when the flag is missing, since every shape here requires at
            // least one boolean.
            return LuaAPI.luaL_error(L, "invalid arguments to Garvora.Construct.Person.LookAt!");
        }
        
        /// <summary>
        /// HeadLookAt offers the same choice between a target and a vector as LookAt. Both forms
        /// take exactly one strict boolean and there is no two-flag variant, so a count of 4 is
        /// rejected.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_HeadLookAt(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // The target form is tested first, as in LookAt, so an object that implements
                // ILookAtTarget always goes to the target overload.
                if(gen_param_count == 3&& translator.Assignable<Garvora.Construct.ILookAtTarget>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN) 
                {
                    Garvora.Construct.ILookAtTarget _target = (Garvora.Construct.ILookAtTarget)translator.GetObject(L, 2, typeof(Garvora.Construct.ILookAtTarget));
                    bool _flag = LuaAPI.lua_toboolean(L, 3);
                    
                    gen_to_be_invoked.HeadLookAt( _target, _flag );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 3&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN) 
                {
                    UnityEngine.Vector3 _position;translator.Get(L, 2, out _position);
                    bool _flag = LuaAPI.lua_toboolean(L, 3);
                    
                    // The vector overload receives the flag unchanged, with nothing added.
                    gen_to_be_invoked.HeadLookAt( _position, _flag );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            return LuaAPI.luaL_error(L, "invalid arguments to Garvora.Construct.Person.HeadLookAt!");
        }
        
        /// <summary>
        /// Lua call: person:SetHeadDegree(degree, flag). lua_tonumber gives 0 for values that are
        /// neither numbers nor numeric strings, so SetHeadDegree(nil, true) passes 0 rather than
        /// failing.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SetHeadDegree(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                // The double is narrowed to float, so 0.1 arrives as 0.100000001; whole-number
                // angles such as 90 pass through unchanged.
                float _degree = (float)LuaAPI.lua_tonumber(L, 2);
                bool _flag = LuaAPI.lua_toboolean(L, 3);
                
                gen_to_be_invoked.SetHeadDegree( _degree, _flag );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Stricter than SetHeadDegree: index 2 must have Lua type number, so a numeric string such
        /// as "90" fails to match and raises invalid arguments.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SetBodyDegree(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // The four-argument form needs a number followed by two strict booleans.
                if(gen_param_count == 4&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN&& LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TBOOLEAN) 
                {
                    float _degree = (float)LuaAPI.lua_tonumber(L, 2);
                    bool _flag = LuaAPI.lua_toboolean(L, 3);
                    bool _secondFlag = LuaAPI.lua_toboolean(L, 4);
                    
                    gen_to_be_invoked.SetBodyDegree( _degree, _flag, _secondFlag );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN) 
                {
                    float _degree = (float)LuaAPI.lua_tonumber(L, 2);
                    bool _flag = LuaAPI.lua_toboolean(L, 3);
                    
                    // The three-argument form supplies false for the second flag.
                    gen_to_be_invoked.SetBodyDegree( _degree, _flag, false );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Reached, for example, by SetBodyDegree(90) with no flag, since both shapes require
            // one.
            return LuaAPI.luaL_error(L, "invalid arguments to Garvora.Construct.Person.SetBodyDegree!");
        }
        
        /// <summary>
        /// Lua call: person:StopLook(flag). A missing flag reads as false.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_StopLook(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                bool _flag = LuaAPI.lua_toboolean(L, 2);
                
                gen_to_be_invoked.StopLook( _flag );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:BackToBorn(), with no arguments.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_BackToBorn(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.BackToBorn(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:GetAnimationData(name). It returns one value, the AnimationData object,
        /// pushed through the translator's general object path.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_GetAnimationData(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                string _name = LuaAPI.lua_tostring(L, 2);
                
                    Garvora.Construct.AnimationData gen_ret = gen_to_be_invoked.GetAnimationData( _name );
                    // Push puts the result on the stack, and returning 1 makes it the script's
                    // return value.
                    translator.Push(L, gen_ret);
                    
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:ReplaceAnimation(name, replacement). Both strings go through
        /// lua_tostring, so either can arrive as null when nil is passed.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_ReplaceAnimation(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                string _name = LuaAPI.lua_tostring(L, 2);
                string _replacement = LuaAPI.lua_tostring(L, 3);
                
                gen_to_be_invoked.ReplaceAnimation( _name, _replacement );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// PlayAnimation accepts five shapes. At a count of 2, a list of names is tried before a
        /// single name: a value the translator accepts as IList&lt;string&gt; goes to the list
        /// overload, while a string or nil goes to the single-name one. A number at index 2 matches
        /// neither. Counts 3 to 5 add one, two or three strict booleans after the name.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_PlayAnimation(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& translator.Assignable<System.Collections.Generic.IList<string>>(L, 2)) 
                {
                    // GetObject converts the Lua value at index 2 into the list type that
                    // Assignable just approved.
                    System.Collections.Generic.IList<string> _names = (System.Collections.Generic.IList<string>)translator.GetObject(L, 2, typeof(System.Collections.Generic.IList<string>));
                    
                    gen_to_be_invoked.PlayAnimation( _names );
                    
                    
                    
                    return 0;
                }
                // Nil is accepted as a name here and reaches PlayAnimation as null.
                if(gen_param_count == 2&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)) 
                {
                    string _name = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.PlayAnimation( _name );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 3&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN) 
                {
                    string _name = LuaAPI.lua_tostring(L, 2);
                    bool _flag = LuaAPI.lua_toboolean(L, 3);
                    
                    gen_to_be_invoked.PlayAnimation( _name, _flag );
                    
                    
                    
                    return 0;
                }
                // With two flags, both must be real booleans; PlayAnimation("a", true, nil) has a
                // count of 4 but fails this test and ends in the error below.
                if(gen_param_count == 4&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN&& LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TBOOLEAN) 
                {
                    string _name = LuaAPI.lua_tostring(L, 2);
                    bool _flag = LuaAPI.lua_toboolean(L, 3);
                    bool _secondFlag = LuaAPI.lua_toboolean(L, 4);
                    
                    gen_to_be_invoked.PlayAnimation( _name, _flag, _secondFlag );
                    
                    
                    
                    return 0;
                }
                // The longest form passes three flags in argument order.
                if(gen_param_count == 5&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN&& LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TBOOLEAN&& LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TBOOLEAN) 
                {
                    string _name = LuaAPI.lua_tostring(L, 2);
                    bool _flag = LuaAPI.lua_toboolean(L, 3);
                    bool _secondFlag = LuaAPI.lua_toboolean(L, 4);
                    bool _thirdFlag = LuaAPI.lua_toboolean(L, 5);
                    
                    gen_to_be_invoked.PlayAnimation( _name, _flag, _secondFlag, _thirdFlag );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Reached for counts above 5, for a non-string name, or for any flag that isn't a
            // boolean.
            return LuaAPI.luaL_error(L, "invalid arguments to Garvora.Construct.Person.PlayAnimation!");
        }
        
        /// <summary>
        /// Lua call: person:PlayReverseAnimation(name). It has a single signature, so the name is
        /// not type-checked.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_PlayReverseAnimation(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                string _name = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.PlayReverseAnimation( _name );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:IsAnimationPlaying(name). The result is pushed as a Lua boolean, so the
        /// script receives true or false directly.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_IsAnimationPlaying(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                string _name = LuaAPI.lua_tostring(L, 2);
                
                    bool gen_ret = gen_to_be_invoked.IsAnimationPlaying( _name );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:IsCurrentAnimationLooping(). It reads no arguments and returns one
        /// boolean.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_IsCurrentAnimationLooping(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                
                    bool gen_ret = gen_to_be_invoked.IsCurrentAnimationLooping(  );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:GetRandomAnimation(name). It returns one string value built from the C#
        /// string result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_GetRandomAnimation(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                string _name = LuaAPI.lua_tostring(L, 2);
                
                    string gen_ret = gen_to_be_invoked.GetRandomAnimation( _name );
                    LuaAPI.lua_pushstring(L, gen_ret);
                    
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:GetDupAnimationArray(name). The string[] result is handed to Lua
        /// through the translator's general object push.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_GetDupAnimationArray(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                string _name = LuaAPI.lua_tostring(L, 2);
                
                    string[] gen_ret = gen_to_be_invoked.GetDupAnimationArray( _name );
                    translator.Push(L, gen_ret);
                    
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:SetAlpha(alpha, flag). The alpha passes through lua_tonumber, so a
        /// missing value gives 0; 0.5 survives the narrowing to float exactly, while 0.3 becomes
        /// 0.300000012.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SetAlpha(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                float _alpha = (float)LuaAPI.lua_tonumber(L, 2);
                // The flag follows truthiness, like the other unchecked flags in this class.
                bool _flag = LuaAPI.lua_toboolean(L, 3);
                
                gen_to_be_invoked.SetAlpha( _alpha, _flag );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// In both forms the visible argument must be a real boolean. SetVisible(1) or
        /// SetVisible(nil) raises invalid arguments, unlike SetColliderAvailable, which accepts any
        /// value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SetVisible(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TBOOLEAN) 
                {
                    bool _visible = LuaAPI.lua_toboolean(L, 2);
                    
                    gen_to_be_invoked.SetVisible( _visible );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TBOOLEAN&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN) 
                {
                    bool _visible = LuaAPI.lua_toboolean(L, 2);
                    bool _flag = LuaAPI.lua_toboolean(L, 3);
                    
                    // With a count of 3, both values must be booleans; the second is passed on as
                    // the extra flag.
                    gen_to_be_invoked.SetVisible( _visible, _flag );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            return LuaAPI.luaL_error(L, "invalid arguments to Garvora.Construct.Person.SetVisible!");
        }
        
        /// <summary>
        /// Lua call: person:Unload(). It takes no arguments and returns nothing.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_Unload(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.Unload(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:GetLookAtWorldPos(). It returns one Vector3.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_GetLookAtWorldPos(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                
                    UnityEngine.Vector3 gen_ret = gen_to_be_invoked.GetLookAtWorldPos(  );
                    // The typed Vector3 push takes the struct directly instead of passing it
                    // through the general object overload used by the other getters.
                    translator.PushUnityEngineVector3(L, gen_ret);
                    
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:StopScreenplay(). It returns the boolean result of the C# call.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_StopScreenplay(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                
                    bool gen_ret = gen_to_be_invoked.StopScreenplay(  );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:UpdateAnimator(deltaTime). A missing or non-numeric delta gives 0.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_UpdateAnimator(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                float _deltaTime = (float)LuaAPI.lua_tonumber(L, 2);
                
                gen_to_be_invoked.UpdateAnimator( _deltaTime );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// ShowLinkObject accepts (id), (id, bool) and (id, bool, gameObject). In all three forms
        /// the id must be a string or nil, and nil reaches the C# side as null.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_ShowLinkObject(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)) 
                {
                    string _linkId = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.ShowLinkObject( _linkId );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 3&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN) 
                {
                    string _linkId = LuaAPI.lua_tostring(L, 2);
                    bool _flag = LuaAPI.lua_toboolean(L, 3);
                    
                    gen_to_be_invoked.ShowLinkObject( _linkId, _flag );
                    
                    
                    
                    return 0;
                }
                // The fourth value must be convertible to a GameObject, and GetObject then reads
                // it with that type.
                if(gen_param_count == 4&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN&& translator.Assignable<UnityEngine.GameObject>(L, 4)) 
                {
                    string _linkId = LuaAPI.lua_tostring(L, 2);
                    bool _flag = LuaAPI.lua_toboolean(L, 3);
                    UnityEngine.GameObject _linkObject = (UnityEngine.GameObject)translator.GetObject(L, 4, typeof(UnityEngine.GameObject));
                    
                    gen_to_be_invoked.ShowLinkObject( _linkId, _flag, _linkObject );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Reached, for example, when the id is a number or when the flag is not a boolean.
            return LuaAPI.luaL_error(L, "invalid arguments to Garvora.Construct.Person.ShowLinkObject!");
        }
        
        /// <summary>
        /// HideLinkObject accepts three shapes. A count of 1 passes no arguments. At a count of 2 a
        /// boolean is tested before a string, so HideLinkObject(true) and HideLinkObject("id")
        /// reach different overloads, and HideLinkObject(nil) reaches the string overload with
        /// null.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_HideLinkObject(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Self alone means the overload that takes no parameters.
                if(gen_param_count == 1)
                {
                    
                    gen_to_be_invoked.HideLinkObject(  );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TBOOLEAN) 
                {
                    bool _flag = LuaAPI.lua_toboolean(L, 2);
                    
                    gen_to_be_invoked.HideLinkObject( _flag );
                    
                    
                    
                    return 0;
                }
                // Tested only after the boolean test failed, so this branch receives strings and
                // nil only.
                if(gen_param_count == 2&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)) 
                {
                    string _linkId = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.HideLinkObject( _linkId );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            return LuaAPI.luaL_error(L, "invalid arguments to Garvora.Construct.Person.HideLinkObject!");
        }
        
        /// <summary>
        /// Lua call: person:LookAtCamera(duration, fn). The duration passes through lua_tonumber,
        /// so a missing value gives 0.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_LookAtCamera(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                float _duration = (float)LuaAPI.lua_tonumber(L, 2);
                // The Lua function becomes an Action that the Person can invoke after this wrapper
                // has returned.
                System.Action _callback = translator.GetDelegate<System.Action>(L, 3);
                
                gen_to_be_invoked.LookAtCamera( _duration, _callback );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:OnSpawn(), with no arguments.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_OnSpawn(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.OnSpawn(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:OnDespawn(), with no arguments.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_OnDespawn(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.OnDespawn(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:SimluteLinkTransform(linkId, position, value). It reads a string, a
        /// Vector3 and a number in that order and returns one Transform.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SimluteLinkTransform(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                string _linkId = LuaAPI.lua_tostring(L, 2);
                // The Vector3 is taken from index 3, after the link id; a value that can't be
                // converted stops the call before SimluteLinkTransform runs.
                UnityEngine.Vector3 _position;translator.Get(L, 3, out _position);
                // The last argument goes through lua_tonumber, so a missing value gives 0.
                float _value = (float)LuaAPI.lua_tonumber(L, 4);
                
                    UnityEngine.Transform gen_ret = gen_to_be_invoked.SimluteLinkTransform( _linkId, _position, _value );
                    translator.Push(L, gen_ret);
                    
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:SetInteractionTarget(other, position). The target is read as a Person
        /// from index 2 and the position as a Vector3 from index 3.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SetInteractionTarget(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                // GetObject converts index 2 to Person, and the cast fails for any other object,
                // which surfaces as a Lua error.
                Garvora.Construct.Person _target = (Garvora.Construct.Person)translator.GetObject(L, 2, typeof(Garvora.Construct.Person));
                UnityEngine.Vector3 _position;translator.Get(L, 3, out _position);
                
                gen_to_be_invoked.SetInteractionTarget( _target, _position );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:ReleaseInteractionTarget(), with no arguments.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_ReleaseInteractionTarget(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.ReleaseInteractionTarget(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:SetSortAvailable(flag, value). The flag follows truthiness and the
        /// value passes through lua_tonumber, so a missing value gives 0.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SetSortAvailable(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                bool _available = LuaAPI.lua_toboolean(L, 2);
                float _value = (float)LuaAPI.lua_tonumber(L, 3);
                
                gen_to_be_invoked.SetSortAvailable( _available, _value );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:SetBindFacility(facility). Index 2 is read as a Facility.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SetBindFacility(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                Garvora.Construct.Facility _facility = (Garvora.Construct.Facility)translator.GetObject(L, 2, typeof(Garvora.Construct.Facility));
                
                gen_to_be_invoked.SetBindFacility( _facility );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Lua call: person:GetBindFacility(). It returns one value, the Facility the Person
        /// reports.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_GetBindFacility(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                
                    Garvora.Construct.Facility gen_ret = gen_to_be_invoked.GetBindFacility(  );
                    translator.Push(L, gen_ret);
                    
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Lua call: person:SetAnimationEndCallBack(name, fn). The Lua function becomes an
        /// Action&lt;string&gt;, so later it receives one string argument when the Person invokes
        /// it.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SetAnimationEndCallBack(System.IntPtr L)
        {

            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                string _name = LuaAPI.lua_tostring(L, 2);
                // Converting a Lua function to this delegate type requires xLua to have a bridge
                // for Action<string>; without one the conversion throws, and the catch below turns
                // that into a Lua error.
                System.Action<string> _callback = translator.GetDelegate<System.Action<string>>(L, 3);

                gen_to_be_invoked.SetAnimationEndCallBack(_name, _callback);



                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Lua call: person:RemoveAnimationEndCallBack(name). Only the name is read, and a nil name
        /// arrives as null.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_RemoveAnimationEndCallBack(System.IntPtr L)
        {

            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                string _name = LuaAPI.lua_tostring(L, 2);

                gen_to_be_invoked.RemoveAnimationEndCallBack(_name);



                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }



        /// <summary>
        /// Lua call: person:AddKeyFrameEvent(name, fn). The Lua function becomes an
        /// Action&lt;AnimationKeyFrameData&gt;, so it receives one such object each time the Person
        /// invokes it.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_AddKeyFrameEvent(System.IntPtr L)
        {

            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                string _name = LuaAPI.lua_tostring(L, 2);
                // As with Action<string> above, xLua needs a bridge for this delegate type before
                // it can convert the Lua function.
                System.Action<AnimationKeyFrameData> _callback = translator.GetDelegate<System.Action<AnimationKeyFrameData>>(L, 3);

                gen_to_be_invoked.AddKeyFrameEvent(_name, _callback);



                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Lua call: person:ChangeSkin(skin). The skin name goes through lua_tostring, so a number
        /// becomes its string form.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_ChangeSkin(System.IntPtr L)
        {

            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                string _skin = LuaAPI.lua_tostring(L, 2);

                gen_to_be_invoked.ChangeSkin(_skin);



                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Lua call: person:SetScale(x, y). Each value passes through lua_tonumber on its own, so
        /// SetScale(2) calls SetScale(2, 0) rather than scaling both axes by 2.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SetScale(System.IntPtr L)
        {

            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                float _scaleX = (float)LuaAPI.lua_tonumber(L, 2);
                float _scaleY = (float)LuaAPI.lua_tonumber(L, 3);

                gen_to_be_invoked.SetScale(_scaleX, _scaleY);



                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Lua call: person:AddFx(fx). Index 2 is read and cast as an FxObject.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_AddFx(System.IntPtr L)
        {

            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                Garvora.Construct.FxObject _fx = (Garvora.Construct.FxObject)translator.GetObject(L, 2, typeof(Garvora.Construct.FxObject));

                gen_to_be_invoked.AddFx(_fx);



                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Lua call: person:RemoveAllFx(), with no arguments.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_RemoveAllFx(System.IntPtr L)
        {

            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);

                gen_to_be_invoked.RemoveAllFx();



                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        
        /// <summary>
        /// Getter callbacks push inside the try and return 1 after it. When an exception occurs,
        /// the catch's luaL_error leaves the function, so the final return runs only after a
        /// successful push.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_PersonConf(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                // The configuration object goes through the general object push, so Lua receives a
                // reference to it.
                translator.Push(L, gen_to_be_invoked.PersonConf);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_CurrentActorController(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                // Reading this property returns the current ActorController, which a script can
                // replace through the matching setter.
                translator.Push(L, gen_to_be_invoked.CurrentActorController);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_Alpha(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                // Alpha is widened from float to double for Lua, so 0.1f reads back as
                // 0.10000000149011612 and an exact equality test against 0.1 in Lua is false.
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.Alpha);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_CurrentLinkId(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                // CurrentLinkId reaches the script as a Lua string.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.CurrentLinkId);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_CurrentAnimation(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                // CurrentAnimation is pushed the same way, as a string.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.CurrentAnimation);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_IsVisible(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                // IsVisible reaches the script as a Lua boolean.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsVisible);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Static getter: it needs neither a translator nor an instance and reads the shared field
        /// directly.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_sDebug(System.IntPtr L)
        {
            
            try {
                LuaAPI.lua_pushboolean(L, Garvora.Construct.Person.sDebug);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_drawableObject(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                // drawableObject is pushed as an object reference; the setter further down can
                // replace it.
                translator.Push(L, gen_to_be_invoked.drawableObject);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_MoveSpeed(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                // MoveSpeed is widened from float to double, like Alpha.
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.MoveSpeed);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_PersonSeeker(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                // PersonSeeker is pushed as an object, so scripts reach the A* Seeker component
                // through it.
                translator.Push(L, gen_to_be_invoked.PersonSeeker);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_PersonFacility(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.PersonFacility);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_TransShadow(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                // TransShadow, SpriteShadow, TransTalkPoint and TransFootShadow are all pushed as
                // object references.
                translator.Push(L, gen_to_be_invoked.TransShadow);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_SpriteShadow(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.SpriteShadow);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_TransTalkPoint(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.TransTalkPoint);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_IsAnimationAutoIdle(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                // IsAnimationAutoIdle reaches the script as a Lua boolean.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsAnimationAutoIdle);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_UseFootShadow(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.UseFootShadow);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_TransFootShadow(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.TransFootShadow);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get__shadowOriginAlpha(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                // The underscore-named float is pushed like every other number, widened to double.
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked._shadowOriginAlpha);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_AnimationMoveSpeed(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                // AnimationMoveSpeed and AnimationRunSpeed follow the same float-to-double rule.
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.AnimationMoveSpeed);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_AnimationRunSpeed(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.AnimationRunSpeed);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_IsAppendMoveDes(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
                // IsAppendMoveDes reaches the script as a Lua boolean.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsAppendMoveDes);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Setter callbacks receive the instance at index 1 and the assigned value at index 2, and
        /// return 0 because an assignment yields no value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_CurrentActorController(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
				// GetObject converts the value to ActorController, and the cast rejects any other
				// type with an exception that the catch turns into a Lua error.
				gen_to_be_invoked.CurrentActorController = (Garvora.Construct.ActorController)translator.GetObject(L, 2, typeof(Garvora.Construct.ActorController));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Static setter: the value sits at index 1 because there is no instance. Any truthy value
        /// switches it on, so Person.sDebug = 1 stores true and Person.sDebug = nil stores false.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_sDebug(System.IntPtr L)
        {
            
            try {
				Garvora.Construct.Person.sDebug = LuaAPI.lua_toboolean(L, 1);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_drawableObject(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
				// The value must be convertible to DrawableObject; any other type fails the cast
				// and becomes a Lua error.
				gen_to_be_invoked.drawableObject = (Garvora.Construct.DrawableObject)translator.GetObject(L, 2, typeof(Garvora.Construct.DrawableObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_MoveSpeed(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
				// A non-numeric assignment such as person.MoveSpeed = "fast" stores 0 without an
				// error, while a numeric string such as "2.5" stores 2.5.
				gen_to_be_invoked.MoveSpeed = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_PersonSeeker(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
				// The Seeker type is the A* Pathfinding Project component; GetObject reads index 2
				// with that type before assignment.
				gen_to_be_invoked.PersonSeeker = (Pathfinding.Seeker)translator.GetObject(L, 2, typeof(Pathfinding.Seeker));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_PersonFacility(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
				// Same Facility type as SetBindFacility takes, but this writes the PersonFacility
				// property directly instead of calling that method.
				gen_to_be_invoked.PersonFacility = (Garvora.Construct.Facility)translator.GetObject(L, 2, typeof(Garvora.Construct.Facility));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_TransShadow(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
				// The shadow transform is assigned directly; the value must be convertible to
				// Transform.
				gen_to_be_invoked.TransShadow = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_SpriteShadow(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
				// SpriteRenderer is required here; a Transform or GameObject fails the cast.
				gen_to_be_invoked.SpriteShadow = (UnityEngine.SpriteRenderer)translator.GetObject(L, 2, typeof(UnityEngine.SpriteRenderer));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_TransTalkPoint(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
				// The talk point is assigned as a Transform, like the shadow transforms.
				gen_to_be_invoked.TransTalkPoint = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_IsAnimationAutoIdle(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
				// Truthiness rule: person.IsAnimationAutoIdle = 0 stores true.
				gen_to_be_invoked.IsAnimationAutoIdle = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_UseFootShadow(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
				// UseFootShadow follows the same truthiness rule, so only nil and false store
				// false.
				gen_to_be_invoked.UseFootShadow = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_TransFootShadow(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
				// The foot-shadow transform is assigned like TransShadow.
				gen_to_be_invoked.TransFootShadow = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set__shadowOriginAlpha(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
				// The value passes through lua_tonumber and is narrowed to float; a missing or
				// non-numeric value stores 0.
				gen_to_be_invoked._shadowOriginAlpha = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_AnimationMoveSpeed(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
				// Narrowed to float, so 1.1 is stored as 1.10000002 and reads back in Lua as
				// 1.100000023841858.
				gen_to_be_invoked.AnimationMoveSpeed = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_AnimationRunSpeed(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
				// Same number conversion as AnimationMoveSpeed; a non-numeric value stores 0.
				gen_to_be_invoked.AnimationRunSpeed = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_IsAppendMoveDes(System.IntPtr L)
        {
            
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.Person gen_to_be_invoked = (Garvora.Construct.Person)translator.FastGetCSObj(L, 1);
				// Boolean by truthiness, like the other flag setters; assigning nil stores false.
				gen_to_be_invoked.IsAppendMoveDes = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
