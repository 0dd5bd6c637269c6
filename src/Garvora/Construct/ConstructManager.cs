/*
 * Runs the construct scene for the game: it loads the scene's managers in order, opens the Lua
 * PanelConstruct panel, places the main actor and camera, and picks an opening screenplay. It also
 * tears all of that down again when the scene is left. The loading work goes through coroutines
 * chained one after another (CrCheckBeforeLoad, then CrLoadGameData, then OnSceneEnterInternal),
 * and each step waits on the IsLoading flags of other managers before it goes on. Calls into the
 * Lua panel go through delegates that are bound when the scene is entered, so UI calls made before
 * that are skipped without a sound. Other code shares reference counters for the weather
 * render-texture cameras and image, the comic playback state, a click-rate tracker and the audio
 * helpers that spawn pooled emitters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using XLua;
using Garvora.Lua;
using PelviRio;
using DG.Tweening;

namespace Garvora.Construct
{
    /// <summary>
    /// The xLua LuaCallCSharp attribute exposes this type to Lua, so Lua scripts can call its
    /// public members, such as ShowComic and the talk helpers.
    /// </summary>
    [LuaCallCSharp]
    public class ConstructManager : Singleton<ConstructManager>, ISceneSwitchListener
    {
        /// <summary>
        /// This plane has normal Vector3.back and passes through the origin, so it is the z = 0
        /// plane. Raycast uses it to turn a screen point into a point on the construct's flat
        /// ground.
        /// </summary>
        private static Plane         sHitPlane     = new Plane(Vector3.back, Vector3.zero);
        /// <summary>
        /// Being static, this flag outlives any one instance of the manager. Once it is set, later
        /// StartGameLoading calls skip the login and config pre-check and go straight to
        /// CrLoadGameData.
        /// </summary>
        private static bool          _isPreChecked = false;

        private CameraControl        _cameraControl;
        private Camera               _uiCamera;
        private UICamera             _nguiCamera;
        private Camera               _gameCameraRT;              // 天气系统
        private UIDraggableCamera    _draggableCamera;
        
        private Action<string>       _onComicFinish;             // 播放连环画结束回调
        private bool                 _isComicProcessing;         // 是否正在播放连环画
        private bool                 _isCameraAvailableBeforeComic;     // 播放连环画前相机的状态

        /// <summary>
        /// Each of these delegates is read from the Lua PanelConstruct instance in
        /// OnSceneEnterInternal. Until then they are null, and every PanelConstruct* wrapper
        /// returns without doing anything.
        /// </summary>
        private PanelConstruct_ShowTalk         panelShowTalk         = null;
        private PanelConstruct_ShowPersonTalk   panelShowPersonTalk   = null;
        private PanelConstruct_HideTalk         panelHideTalk         = null;
        private PanelConstruct_ShowWarning      panelShowWarning      = null;
        private PanelConstruct_SetArrowVisible  panelSetArrowVisible  = null;
        private PanelConstruct_SetScreenplayBlock  panelSetScreenplayBlock  = null;
        private PanelConstruct_ShowNewQuestNotification panelShowNewQuestNotification = null;  // 任务提示
        private PanelConstruct_SetRenderTexture     panelSetRenderTexture      = null;    // 天气系统
        private PanelConstruct_SetLaterEffectVisible    panelSetLateEffectVisible    = null;    // 即效性
        private PanelConstruct_SetPanelRenderTexture    panelSetPanelRenderTexture   = null;    // 黑渐入入开始后续剧情时兄底
        private PanelConstruct_SetRtImageVisible        panelSetRtImageVisible       = null;    // 天气系统

        public  List<String> ConstructFacilityTestList;
        
        public  string               MainActor = "Dawson";        // 当前构造物中的主角（目前一共就一个主角）
        private LuaTable             _panelConstructInstance;     // Lua中PanelConstruct的实列,供C#调用Lua Panel上的方法

        /// <summary>
        /// Every read goes through PersonManager.AddPerson with the current MainActor name. The
        /// result therefore depends on what AddPerson returns for a name it already knows.
        /// </summary>
        public Person                MainActorPerson
        {
            get { return PersonManager.Instance.AddPerson(MainActor); }
        }
        
        /// <summary>
        /// The CameraControl is found lazily as a component on the same GameObject as the NGUI
        /// UICamera, which is located by CheckCameraComponent.
        /// </summary>
        public  CameraControl        CameraCtrl 
        {
            get {
                CheckCameraComponent();
                return _cameraControl;
            }
        }

        /// <summary>
        /// The camera is looked up once by its scene path and then cached. The cache is never
        /// cleared in this class.
        /// </summary>
        public  Camera               UICamera
        {
            get {
                if (_uiCamera == null)
                {
                    _uiCamera = GameObject.Find("Canvas/UICamera").GetComponent<Camera>();
                }
                return _uiCamera;
            }
        }

        /// <summary>
        /// Returns the cachedCamera of the NGUI UICamera under UIRoot/GameCamera. It returns null
        /// only if no UICamera component was found on that object.
        /// </summary>
        public Camera                GameCamera
        {
            get {
                CheckCameraComponent();
                return _nguiCamera != null ? _nguiCamera.cachedCamera : null;
            }
        }

        /// <summary>
        /// Cached after the first path lookup. OnSceneExit sets the cache back to null, so the next
        /// construct scene looks the camera up again in the new hierarchy.
        /// </summary>
        public Camera                GameCameraRT        // 天气系统
        {
            get
            {
                if (_gameCameraRT == null)
                {
                    _gameCameraRT = GameObject.Find("UIRoot/GameCamera/GameCameraRT").GetComponent<Camera>();
                }
                return _gameCameraRT;
            }
        }
        
        public bool                  IsComicProcessing
        {
            get { return _isComicProcessing; }
        }

        /// <summary>
        /// CheckCondition is called on this object before the opening screenplay starts, and Reset
        /// is called when the construct scene is exited.
        /// </summary>
        private PuzzleResultToConstruct _puzzleResult = new PuzzleResultToConstruct();
        public  PuzzleResultToConstruct PuzzleResult {get { return _puzzleResult; }}
        /// <summary>
        /// A pool of candidate opening screenplays. GetRandomStartScreenplay draws one from it only
        /// when SetStartScreenplay has not named a screenplay for the next scene entry.
        /// </summary>
        private List<string> _startScreenplayList = new List<string>();

        /// <summary>
        /// Unprojects the middle of the screen through the game camera with a screen z of 0. For
        /// example, at 1920x1080 the screen point is (960, 540, 0).
        /// </summary>
        public Vector3 ScreenCenterWorldPosition
        {
            get { return ScreenToWorld(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f)); }
        }

        /// <summary>
        /// Stays true until the first scene entry gets to its end. It chooses between the fixed
        /// start position and the position near where the actor left, and between CheckSendData and
        /// FetchMail.
        /// </summary>
        private bool _isFirstEnter = true;
        /// <summary>
        /// Set to false the first time the rebuy panel is opened, so an unhandled purchase
        /// interrupts only one scene entry.
        /// </summary>
        private bool _needCheckUnfinishPurchase = true;
            
        // settings
        [NonSerialized]
        public bool   IsFacilityClickBlink = false;         // 设施点击闪烁
        
        // 调试用开关/参数
        public bool   IsScenePreview          = false;
        public string StartPositionStr        = string.Empty;  // 起始点坐标 形如"123,456"
        public bool   IsJumpScreenplay;
        public bool   IsComicSkiping;
        
        /// <summary>
        /// A comic that is already playing makes any further request a no-op, so the second
        /// caller's callback is never invoked. The camera input state is saved and turned off here,
        /// and OnComicFinish puts it back.
        /// </summary>
        public void ShowComic(string pComicId, Action<string> pOnComicFinish)
        {
            if (_isComicProcessing)
            {
                return;
            }

            _isComicProcessing = true;
            // The enabled state is saved before input is turned off, so finishing the comic
            // restores whatever state was there before, which is not always "enabled".
            _isCameraAvailableBeforeComic = IsCameraAvailable();
            SetCameraAvailable(false); // 禁用主摄像机
            _onComicFinish = pOnComicFinish;
            LuaTable param = LuaManager.Instance.NewTable();
            param.Set("ComicId", pComicId);
            // Lua gets the private OnComicFinish wrapper instead of the caller's delegate, so the
            // camera state and the processing flag are always restored before the flag is cleared.
            param.Set("OnFinish", new Action<string>(OnComicFinish));
            LuaManager.OpenLuaPanel("PanelComic", param);
            // The parameter table is released as soon as OpenLuaPanel returns, so its contents are
            // only valid during that call.
            LuaManager.SafeDisposeLuaTable(ref param);
        }

        /// <summary>
        /// Packs the repair data, the screenplay flag and the three callbacks into a Lua table,
        /// opens PanelRepairSelect with it, and then releases the table.
        /// </summary>
        public void ShowRepairSelect(RepairData repairData, bool isInScreenplay, Action<int> OnIndexChange, Action<int> OnConfirm, Action OnCancel)
        {
            LuaTable data = LuaManager.Instance.NewTable();
            data.Set("RepairData", repairData);
            data.Set("IsInScreenplay", isInScreenplay);
            data.Set("OnIndexChange", OnIndexChange);
            data.Set("OnConfirm", OnConfirm);
            data.Set("OnCancel", OnCancel);
            LuaManager.OpenLuaPanel("PanelRepairSelect", data);
            LuaManager.SafeDisposeLuaTable(ref data);
        }

        // 触发Lua事件
        public void DispatchEvent(string eventName, LuaTable tabMsg)
        {
            LuaManager.FireLuaEvent(eventName, tabMsg);
        }

        // 临时重启游戏
        public void RestartApplication()
        {
            ApplicationRestarter.Instance.RestartGame();
        }
        
        // 将3D场景坐标转换为NGUI的UI Root下的坐标
        public Vector3 WorldToCanvas(Vector3 worldPos)
        {
            // Converts world to screen with the game camera, then screen to world with the UI
            // camera. This puts a 3D scene point at the same spot on the UI layer, and the z value
            // is then flattened to 0.
            CheckCameraComponent();
            Vector3 screenPos = this.GameCamera.WorldToScreenPoint(worldPos);
            Vector3 ret = this.UICamera.ScreenToWorldPoint(screenPos);
            ret.z = 0f;
            return ret;
        }
        
        public Vector3 WorldToScreen(Vector3 worldPos)
        {
            CheckCameraComponent();
            return this.GameCamera.WorldToScreenPoint(worldPos);
        }
        
        public Vector3 ScreenToWorld(Vector3 screenPos)
        {
            CheckCameraComponent();
            return this.GameCamera.ScreenToWorldPoint(screenPos);
        }
        
        // 构造物界面对话
        public void PanelConstructShowTalk(string content, Transform transTalker)
        {
            // Both short overloads pass true for pIsAutoDestroy, and this one also passes no
            // completion callback.
            PanelConstructShowTalk(content, transTalker, null, true);
        }

        public void PanelConstructShowTalk(string content, Transform transTalker, Action onTalkComplete)
        {
            PanelConstructShowTalk(content, transTalker, onTalkComplete, true);
        }
        
        public void PanelConstructShowTalk(string content, Transform transTalker, Action onTalkComplete, bool pIsAutoDestroy)
        {
            // The text is translated first. Then the two-character sequence backslash-n becomes a
            // real newline, and '|' splits the text into separate talk lines. For example,
            // "Hi|Bye" becomes the lines "Hi" and "Bye".
            content = TranslateManager.Instance.Translate(content);
            content = content.Replace("\\n", "\n");
            string[] lines = content.Split('|');
            // The check comes after translation and splitting, so that work still runs when the
            // panel is not yet bound.
            if (panelShowTalk == null)
            {
                return;
            }
            // The Lua instance is passed as the first argument because the delegate is a method of
            // the Lua panel object.
            panelShowTalk(_panelConstructInstance, lines, transTalker, onTalkComplete, pIsAutoDestroy);
        }
        
        public void PanelConstructPersonTalk(string content, Person person, Action onTalkComplete, bool pIsAutoDestroy)
        {
            content = TranslateManager.Instance.Translate(content);
            content = content.Replace("\\n", "\n");
            string[] lines = content.Split('|');
            if (panelShowPersonTalk == null)
            {
                return;
            }
            panelShowPersonTalk(_panelConstructInstance, lines, person, onTalkComplete, pIsAutoDestroy);
        }

        /// <summary>
        /// The remaining panel wrappers follow the same pattern: return at once if the Lua method
        /// was not bound, otherwise forward the arguments along with the panel instance.
        /// </summary>
        public void PanelConstructHideTalk(Transform transTalker)
        {
            if (panelHideTalk == null)
            {
                return;
            }
            panelHideTalk(_panelConstructInstance, transTalker);
        }
        
        public void PanelConstructShowWarning(string content, Vector3 worldPos)
        {
            if (panelShowWarning == null)
            {
                return;
            }
            panelShowWarning(_panelConstructInstance, content, worldPos);
        }
        
        public void PanelConstructSetArrowVisible(bool pVisible, Vector3 worldPos)
        {
            if (panelSetArrowVisible == null)
            {
                return;
            }
            panelSetArrowVisible(_panelConstructInstance, pVisible, worldPos);
        }

        public void PanelConstructSetScreenplayBlock(bool isBlock)
        {
            if (panelSetScreenplayBlock == null)
            {
                return;
            }
            panelSetScreenplayBlock(_panelConstructInstance, isBlock);
        }

        public void ShowNewQuestNotification(string questID, int index, bool isLeft)
        {
            if (panelShowNewQuestNotification == null)
            {
                return;
            }
            panelShowNewQuestNotification(_panelConstructInstance, questID, index, isLeft);
        }

        private Region _currentCameraRegion;
        /// <summary>
        /// Finds the ground region under the screen centre, passing the last region found along
        /// with the point. The result is stored so that Update can compare it with the previous
        /// check.
        /// </summary>
        public Region GetCameraRegion()
        {
            _currentCameraRegion = RegionManager.Instance.FindGroundRegion(_currentCameraRegion, ScreenToWorld(new Vector3(Screen.width/2f, Screen.height/2f, 0f)));
            return _currentCameraRegion;
        }

        // 缝纫机一样的秘技
        private float _highFreqClickTextTime = 0.0f;
        /// <summary>
        /// After any frequent-click reaction has been shown, new reactions are blocked for this
        /// many seconds.
        /// </summary>
        private const float HighFreqClickTextInterval = 1.5f;
        public int HighFreqClickCount = 0;
        public float _lastClickTime = 0.0f;
        /// <summary>
        /// Two clicks count as one run when the second comes no more than this many seconds after
        /// the first.
        /// </summary>
        public const float ContinousClickTime = 0.3f;

        /// <summary>
        /// Adds a click to the current run or starts a new run. For example, clicks at 1.0, 1.2 and
        /// 1.45 seconds give counts of 1, 2 and 3. A click at 2.0 seconds is more than 0.3 seconds
        /// after 1.45, so the count goes back to 1.
        /// </summary>
        public void DoWhileClick()
        {
            float time = Time.time;
            if (time <= _lastClickTime + ContinousClickTime)
            {
                HighFreqClickCount++;
            }
            else
            {
                HighFreqClickCount = 1;
            }
            _lastClickTime = time;
        }

        /// <summary>
        /// Reports the run length only while the run is still live. More than 0.3 seconds after the
        /// last click it returns 0, even though HighFreqClickCount keeps its old value.
        /// </summary>
        public int GetHighFreqClickCount()
        {
            if(Time.time <= _lastClickTime + ContinousClickTime)
            {
                return HighFreqClickCount;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Picks a random line from a config sheet and has the main actor say it. A count of 2 uses
        /// the double-click sheet, and a count of 3 or more uses the high-frequency sheet.
        /// </summary>
        public void ShowHighFrequenceClickText(int clickCount)
        {
            // A reaction shown within the last 1.5 seconds blocks this call.
            if (Time.time < (_highFreqClickTextTime + HighFreqClickTextInterval))
            {
                return;
            }
            
            // Counts of 0 or 1 show nothing, but they still fall through and reset the cooldown
            // timestamp below.
            if (clickCount == 2)
            {
                PersonDoubleClickReactionData[] sheet = SimpleSingleton<ConfManager>.Instance.LoadPersonDoubleClickReactionSheet().DataArray;
                int clickIndex = RandomManager.Instance.RandomInt(0, sheet.Length);
                MainActorPerson.ShowFreqClickTalk(TranslateManager.Instance.Translate(sheet[clickIndex].TalkText));
            }
            else if (clickCount >= 3)
            {
                PersonHighFreqClickReactionData[] sheet = SimpleSingleton<ConfManager>.Instance.LoadPersonHighFreqClickReactionSheet().DataArray;
                int clickIndex = RandomManager.Instance.RandomInt(0, sheet.Length);
                MainActorPerson.ShowFreqClickTalk(TranslateManager.Instance.Translate(sheet[clickIndex].TalkText));
            }

            // The timestamp is updated whenever the cooldown check passes, not only when a line is
            // shown.
            _highFreqClickTextTime = Time.time;
        }

        /// <summary>
        /// Replaces z with the game camera's z, so an audio emitter sits at the listener's depth
        /// and only its x and y offsets differ.
        /// </summary>
        public Vector3 WorldPositionToAudioPosition(Vector3 position)
        {
            position.z = GameCamera.transform.position.z;
            return position;
        }
        
        // 暂停游戏
        public void PauseGameplay()
        {
            // Pausing hides every person first, then pauses the auto plot and the screenplay.
            // ResumeGameplay runs these steps in a different order.
            PersonManager.Instance.SetAllPersonVisible(false);
            AutoPlotAIManager.Instance.DOPauseAutoPlot();
            ScreenplayManager.Instance.DoPause();
        }
        
        public void ResumeGameplay()
        {
            // The screenplay is resumed first, then the people are shown again, and finally the
            // auto plot resumes.
            ScreenplayManager.Instance.DoResume();
            PersonManager.Instance.SetAllPersonVisible(true);
            AutoPlotAIManager.Instance.DOResumeAutoPlot();
        }

        public bool IsPointInCamera(Vector3 point)
        {
            return this.CameraCtrl.IsInCamera(point);
        }
        public bool IsBoundsInCamera(Bounds bounds)
        {
            return this.CameraCtrl.IsInCamera(bounds);
        }

        // 即效性事件
        public void SetLaterEffectVisible(bool isVisible, Vector3 worldPos, string strContent, Action onComplete = null)
        {
            // The world point is converted to canvas space before the null check, so the camera
            // lookup runs even when the Lua method is not bound.
            Vector3 pos = WorldToCanvas(worldPos);
            pos.z = 0f;
            if (panelSetLateEffectVisible == null)
            {
                return;
            }

            panelSetLateEffectVisible(
                _panelConstructInstance,
                isVisible,
                pos,
                strContent,
                onComplete
            );
        }


        // 天气系统
        private float _currentDarkDayIntensity;
        /// <summary>
        /// The counter lets several users keep the render-texture cameras on at once. They turn off
        /// only when the count drops back to zero or below.
        /// </summary>
        private int   _rtCameraAvailableCount;     // 天气系统: GameCamera强度大于0时，以下相机置为可用
        private bool  _rtCameraVisible;
        private int   _rtImageAvailableCount;      // 天气系统: GameCamera强度大于0时，以下概念置为可用
        private bool  _rtImageVisible;

        /// <summary>
        /// Tweens the alpha of the RT camera's background colour to the new intensity over 0.5
        /// seconds, and turns the weather render-texture path on or off when the intensity crosses
        /// zero. The contrast tween below runs even when the intensity has not changed.
        /// </summary>
        public void SetDarkDayIntensity(float intensity)
        {
            if (intensity != _currentDarkDayIntensity)
            {
                // Only a move between zero and non-zero changes availability. For example, a move
                // from 0.3 to 0.5 leaves the counters alone.
                bool _prevAvailable = _currentDarkDayIntensity != 0f;
                bool _nowAvailable = intensity != 0f;
                if (_prevAvailable != _nowAvailable)
                {
                    if (_nowAvailable)
                    {
                        // Each counter goes up by one when the intensity leaves zero. The matching
                        // decrements happen only after the fade-out tween completes.
                        SetCameraRTAvailable(true);
                        SetImageRTVisible(true);
                    }
                }

                // Color.clear with its alpha replaced gives a transparent black. This tweens the
                // camera's background alpha to the intensity.
                Color color = Color.clear;
                color.a = intensity;
                Tweener tween = GameCameraRT.DOColor(color, 0.5f);
                // When the intensity goes back to zero, the cameras and the image are released
                // only in the tween's OnComplete. This lets the fade to transparent play out
                // before they are deactivated.
                if (_prevAvailable != _nowAvailable && _nowAvailable == false)
                {
                    tween.OnComplete(() => {
                        SetCameraRTAvailable(false);
                        SetImageRTVisible(false);
                    });
                }
                _currentDarkDayIntensity = intensity;
            }
            //设置相机亮度
            BrightnessSaturationAndContrast _brightSaturationContrast = GameCamera.GetComponent<BrightnessSaturationAndContrast>();
            // Mathf.Lerp clamps its factor to the range 0 to 1, so the contrast is 1 + 0.6 ×
            // intensity / 0.6 up to a maximum of 1.6. For example, an intensity of 0.3 gives 1.3,
            // and 0.6 or more gives 1.6.
            _brightSaturationContrast.DOContrast(Mathf.Lerp(1f, 1.6f, intensity / 0.6f), 0.5f);
        }

        /// <summary>
        /// This is reference counted. For example, two true calls followed by one false call leave
        /// the count at 1, so the cameras stay active. GameObjects are switched only when the
        /// available state actually changes.
        /// </summary>
        public void SetCameraRTAvailable(bool isAvailable)
        {
            if (isAvailable)
            {
                _rtCameraAvailableCount++;
            }
            else
            {
                _rtCameraAvailableCount--;
            }
            bool available = _rtCameraAvailableCount > 0;
            // The cached visibility check avoids calling SetActive again when the count changes
            // but stays on the same side of zero.
            if (_rtCameraVisible == available)
            {
                return;
            }
            UICameraRT.gameObject.SetActive(available);
            GameCameraRT.gameObject.SetActive(available);
            _rtCameraVisible = available;
        }

        /// <summary>
        /// Uses the same counting rule as SetCameraRTAvailable, but the visibility of the image is
        /// set through the Lua panel.
        /// </summary>
        public void SetImageRTVisible(bool isAvailable)
        {
            if (isAvailable)
            {
                _rtImageAvailableCount++;
            }
            else
            {
                _rtImageAvailableCount--;
            }
            bool available = _rtImageAvailableCount > 0;
            if (_rtImageVisible == available)
            {
                return;
            }

            // When the Lua method is missing, the cached visibility is still updated, so the C#
            // state can differ from the panel's.
            if (panelSetRtImageVisible != null)
            {
                panelSetRtImageVisible(_panelConstructInstance, available);
            }
            _rtImageVisible = available;
        }

        // 单次
        // 请求外部切换剧本
        private string   _startScreenplayName;
        /// <summary>
        /// Stores a one-time screenplay name for the next scene entry. OnSceneEnterInternal clears
        /// it after starting that screenplay, and while it is set, the random start list is not
        /// used.
        /// </summary>
        public void SetStartScreenplay(string name)
        {
            _startScreenplayName = name;
        }

        /// <summary>
        /// Runs ReloadCoroutine on this MonoBehaviour, so the reload stops if this object is
        /// destroyed or disabled.
        /// </summary>
        public void Reload(System.Action onComplete)
        {
            StartCoroutine(ReloadCoroutine(onComplete));
        }

        /// <summary>
        /// Rebuilds the region manager and reloads quests and repairs without leaving the scene.
        /// Each stage waits on the previous manager's IsLoading flag, and the main info is sent to
        /// Lua at the end.
        /// </summary>
        private IEnumerator ReloadCoroutine(System.Action onComplete)
        {
            // 销毁区域管理器重建
            FxManager.Instance.UnloadAll();
            RegionManager.Instance.SpriteManager.Unload();
            // DestroyImmediate removes the old object before its replacement is instantiated in
            // the same frame. Destroy would leave it alive until the end of the frame.
            UnityEngine.Object.DestroyImmediate(RegionManager.Instance.gameObject);
            GameObject prefab = GameAssetManager.LoadPrefabSync("Assets/AssetConstruct/Resources/Prefab/Region/RegionManagerFrame.prefab");
            GameObject regionGO = GameObject.Instantiate(prefab);
            
            // 因为销毁了RegionManager在这里加载上,可能会出现问题
            RegionManager.Instance.LoadRegions();
            RegionManager.Instance.BindResources();
            yield return null;

            RegionManager.Instance.LoadData();
            // LoadData is asynchronous, so Reset and the renderer reload must wait until IsLoading
            // becomes false.
            yield return new WaitUntil(() =>{return !RegionManager.Instance.IsLoading;});
            
            RegionManager.Instance.Reset();
            RegionManager.Instance.ReloadFacilityRenderer();
            yield return null;
            RegionManager.Instance.DoWhileEnterContruct();
            yield return null;
            // Plots are cleared after the regions have been entered again and before the quests
            // are rebuilt.
            AutoPlotAIManager.Instance.ClearAllPlots();

            // 清理并重建任务
            QuestManager.Instance.InitQuest();
            yield return new WaitUntil(() =>{return !QuestManager.Instance.IsLoading;});

            RepairManager.Instance.LoadData();
            yield return new WaitUntil(() => {return !RepairManager.Instance.IsLoading;});

            TutorialManager.Reset();
            
            // Sends the current star, level and gold values so the Lua UI can refresh its header
            // after the reload.
            LuaTable tabMaininfo = LuaManager.Instance.NewTable();
            tabMaininfo.Set("Star", UserInfoManager.Instance.Star);
            tabMaininfo.Set("Level", UserInfoManager.Instance.Info.Level);
            tabMaininfo.Set("Gold", UserInfoManager.Instance.Gold);
            LuaManager.FireLuaEvent("OnMainInfoChanged", tabMaininfo);
            LuaManager.SafeDisposeLuaTable(ref tabMaininfo);

            // The callback runs only after every wait above has finished. A null callback is
            // allowed.
            if(onComplete != null){
                onComplete();
            }
        }

        // 设置开始默认播放的剧本
        public void AddStartScreenplay(string screenplayName)
        {
            // Duplicate names are ignored, so each screenplay has an equal chance in
            // GetRandomStartScreenplay.
            if (!_startScreenplayList.Contains(screenplayName))
            {
                _startScreenplayList.Add(screenplayName);
            }
        }

        public void RemoveStartScreenplay(string screenplayName)
        {
            _startScreenplayList.Remove(screenplayName);
        }

        /// <summary>
        /// Returns string.Empty when the pool is empty. OnSceneEnterInternal treats an empty name
        /// as "no opening screenplay".
        /// </summary>
        private string GetRandomStartScreenplay()
        {
            if (_startScreenplayList.Count == 0)
            {
                return string.Empty;
            }
            int index = RandomManager.Instance.RandomInt(0, _startScreenplayList.Count);
            return _startScreenplayList[index];
        }

        /// <summary>
        /// This parameterless form is passed to LuaManager as the loading callback in Start.
        /// </summary>
        public void StartGameLoading()
        {
            StartGameLoading(null);
        }
        
        // 游戏加载
        // 1. 构造物摄像机相关加载
        // 2. 区域管理器, 加载场景, 基础设施等
        private void StartGameLoading(Action onLoadingComplete)
        {
            Debug.LogWarning("StartGameLoading " + Time.time);
            // The first call in the process runs the full pre-check, which includes login and
            // config. Every later call only reloads the construct data.
            if (!_isPreChecked)
            {
                _isPreChecked = true;
                StartCoroutine(CrCheckBeforeLoad(onLoadingComplete));
            }
            else
            {
                StartCoroutine(CrLoadGameData(onLoadingComplete));
            }
            
        }

        /// <summary>
        /// Runs the one-time startup chain: login, config preload, Lua startup, user data, path
        /// data and repair data. It then unloads unused assets and continues straight into
        /// CrLoadGameData in the same coroutine.
        /// </summary>
        private IEnumerator CrCheckBeforeLoad(Action onLoadingComplete)
        {
            MultiThreadAsyncLoader.Instance.Touch();
            yield return null;
            // The loading bar is reported at 5 here and at 10 after the configs are loaded.
            // CrLoadGameData then goes on from 10 to 100.
            BroadCastLoadingProgress(5, null);
            Debug.LogWarning("[Ronin Start Loading]: Login Start " + Time.time);
            
            // The config is initialised once with false before login and again with true after the
            // user data has been loaded.
            UserInfoManager.Instance.InitConfig(false);
            LoginManager.Instance.Login();

            Debug.LogWarning("[Ronin Start Loading]: PreloadConfig Start " + Time.time);
            yield return ConfManager.Instance.PreloadConfig();

            PortraitTextureEditor.Instance.LoadData();
            ScreenplayManager.Instance.LoadScreenplayInfo();
            Debug.LogWarning("[Ronin Start Loading]: PreloadConfig Finish " + Time.time);
            
            BroadCastLoadingProgress(10, null);
            Debug.LogWarning("[Ronin Start Loading]: LuaManager Start " + Time.time);
            // Reading Instance and discarding it forces the Lua manager to be created at this
            // point in the sequence.
            var _ = LuaManager.Instance;
            yield return null;
            Debug.LogWarning("[Ronin Start Loading]: LuaManager Finish " + Time.time);

            Debug.LogWarning("[Ronin Start Loading]: Load User Info Start " + Time.time);
            // Login started earlier and runs alongside the config preload. The user data is read
            // only after its download flag clears.
            yield return new WaitUntil(() => {return !LoginManager.Instance.IsDownloading;});
            UserInfoManager.Instance.LoadData();
            UserInfoManager.Instance.InitConfig(true);
            Debug.LogWarning("[Ronin Start Loading]: Load User Info Finish " + Time.time);
            
            Debug.LogWarning("[Ronin Start Loading]: PathManager Start " + Time.time);
            yield return PathManager.Init();
            Debug.LogWarning("[Ronin Start Loading]: PathManager Finish " + Time.time);

            RepairManager.Instance.LoadData();
            yield return new WaitUntil(() => {return !RepairManager.Instance.IsLoading;});

            Debug.LogWarning("[Ronin Start Loading]: Clear Login Resources Start " + Time.time);
            // Unloads assets that are no longer referenced before the construct data is loaded.
            Resources.UnloadUnusedAssets(); // Clear Login Resources
            yield return null;
            Debug.LogWarning("[Ronin Start Loading]: Clear Login Resources Finish " + Time.time);
            // Yielding the nested coroutine runs the data load inside this coroutine, so
            // onLoadingComplete fires only once, at its end.
            yield return CrLoadGameData(onLoadingComplete);
        }

        // 开始加载构造物
        private IEnumerator CrLoadGameData(Action onLoadingComplete)
        {
            Debug.LogWarning("UserInfoManager.Instance.UDID = " + UserInfoManager.Instance.Info.UDID);
            BroadCastLoadingProgress(10, null);
            
            // PathManager is switched on here and switched off again in OnSceneExit.
            PathManager.Instance.SetEnable(true);

            Debug.LogWarning("[Ronin Start Loading]: Create RegionManger Start " + Time.time);
            // The region manager survives only while it is not destroyed. OnSceneExit destroys it,
            // so a new construct entry creates it again from the prefab.
            if (!RegionManager.IsInstanceExist)
            {
                GameObject prefab = GameAssetManager.LoadPrefabSync("Assets/AssetConstruct/Resources/Prefab/Region/RegionManagerFrame.prefab");
                GameObject regionGO = GameObject.Instantiate(prefab);
                RegionManager.Instance.LoadRegions();
                RegionManager.Instance.BindResources();
                // It stays inactive until OnSceneEnterInternal activates it after the Lua panel is
                // open.
                RegionManager.Instance.gameObject.SetActive(false);

                yield return null;
            }
            Debug.LogWarning("[Ronin Start Loading]: Create RegionManger Finish " + Time.time);
            BroadCastLoadingProgress(20, null);

            Debug.LogWarning("[Ronin Start Loading]: Create RegionManger LoadData Start " + Time.time);
            RegionManager.Instance.LoadData();
            // The progress values 30 and 40 are sent back to back after the region data has
            // finished loading.
            yield return new WaitUntil(() => {return !RegionManager.Instance.IsLoading;});
            Debug.LogWarning("[Ronin Start Loading]: Create RegionManger LoadData End " + Time.time);
            BroadCastLoadingProgress(30, null);
            
            BroadCastLoadingProgress(40, null);
            ConstructFxEditor.Instance.LoadConstructFxSetData();
            RegionManager.Instance.Reset();
            Debug.LogWarning("[Ronin Start Loading]: Create QuestManager Init Start " + Time.time);
            QuestManager.Instance.InitQuest();
            yield return new WaitUntil(() =>{return !QuestManager.Instance.IsLoading;});
            BroadCastLoadingProgress(50, null);
            Debug.LogWarning("[Ronin Start Loading]: Create QuestManager Init Finish " + Time.time);

            Debug.LogWarning("[Ronin Start Loading]: Create RepairManager Init Start " + Time.time);
            RepairManager.Instance.SecLoadData();
            Debug.LogWarning("[Ronin Start Loading]: Create RepairManager Init Finish " + Time.time);
            
            // The tutorial manager is touched only when tutorials are enabled in the game
            // settings.
            if (GameSetting.Instance.EnableTutorial)
            {
                TutorialManager.Instance.Touch();
            }

            Debug.LogWarning("[Ronin Start Loading]: Create RegionManager ReloadFacilityRenderer Start " + Time.time);
            RegionManager.Instance.ReloadFacilityRenderer();
            yield return null;
            Debug.LogWarning("[Ronin Start Loading]: Create RegionManager ReloadFacilityRenderer Finish " + Time.time);
            
            BroadCastLoadingProgress(100, null);
            // Setting this flag starts UserInfoManager.Tick in Update from the next frame on.
            _isFirstLoaded = true;
            
            if (onLoadingComplete != null)
            {
                onLoadingComplete();
            }

            // The GameStart tutorial event is raised after onLoadingComplete has run.
            PelviRio.CitrusEventManager.instance.Raise(new GameTutorialEvent()
            {
             TutorialEventType = TutorialEventEnum.GameStart
            });
        }
        
        
        // 暂时按这个仓促的方式加载
        public void OnSceneEnter(string sceneName, string prevScene)
        {
            // Runs as a coroutine so the entry steps can be spread over several frames.
            StartCoroutine(OnSceneEnterInternal(sceneName, prevScene));
        }
        
        private IEnumerator OnSceneEnterInternal(string sceneName, string prevScene)
        {
            // Every scene other than the two construct scenes is ignored.
            if (sceneName != "ConstructEditor" &&
                sceneName != "ConstructGame")
            {
                yield break;
            }

            // The start position is computed before the camera moves so that the camera is centred
            // one unit above where the actor will be placed.
            Vector3 startPosition = CalcMainActorStartPosition(_isFirstEnter, _mainActorPositionSave);

            Debug.LogWarning("[Ronin Start Loading]: CameraCtrl Start " + Time.time);
            // A later entry fetches mail, and the first entry checks for game data to send.
            if (!_isFirstEnter)
            {
                MailManager.Instance.FetchMail();
            }
            else
            {
                GameDataManager.Instance.CheckSendData();
            }
            CameraCtrl.CameraMoveTo(startPosition + Vector3.up * 1f, false);
            CameraCtrl.CameraZoom(6.651f, false);

            yield return null;
            Debug.LogWarning("[Ronin Start Loading]: PanelConstruct Start " + Time.time);
            // The panel's Lua instance and its methods are cached here. Every PanelConstruct*
            // wrapper, the RT image and the late-effect calls depend on this binding.
            Transform transPanel = LuaManager.OpenLuaPanel("PanelConstruct");
            LuaBehaviour behaviour = transPanel.GetComponent<LuaBehaviour>();
            _panelConstructInstance = behaviour.GetLuaInstance();
            behaviour.GetFromLuaInstance("ShowTalk",           out panelShowTalk);
            behaviour.GetFromLuaInstance("ShowPersonTalk",     out panelShowPersonTalk);
            behaviour.GetFromLuaInstance("HideTalk",           out panelHideTalk);
            behaviour.GetFromLuaInstance("ShowWarning",        out panelShowWarning);
            behaviour.GetFromLuaInstance("SetArrowVisible",    out panelSetArrowVisible);
            behaviour.GetFromLuaInstance("SetScreenplayBlock", out panelSetScreenplayBlock);
            behaviour.GetFromLuaInstance("ShowNewQuestNotification", out panelShowNewQuestNotification);
            behaviour.GetFromLuaInstance("SetRenderTexture",         out panelSetRenderTexture);
            behaviour.GetFromLuaInstance("SetLaterEffectVisible",    out panelSetLateEffectVisible);
            behaviour.GetFromLuaInstance("SetPanelRenderTexture",    out panelSetPanelRenderTexture);
            behaviour.GetFromLuaInstance("SetRtImageVisible",        out panelSetRtImageVisible);
            
            //OpenLuaPanel之后初始化天气系统
            InitRenderTextureCamera();
            
            yield return null;

            // For this one opening screenplay, the late effect is shown at the viewport centre and
            // then hidden on the following frame, before the regions are activated.
            if (_startScreenplayName == "guestroom_d1_opening_act")
            {
                Vector3 pos = GameCamera.ScreenToWorldPoint(GameCamera.ViewportToScreenPoint(new Vector3(0.5f, 0.5f, 0f)));
                this.SetLaterEffectVisible(true, pos, string.Empty, null);
                yield return null;
                this.SetLaterEffectVisible(false, pos, string.Empty, null);
                yield return null;
            }

            Debug.LogWarning("[Ronin Start Loading]: RegionManager Start " + Time.time);
            // The region manager was deactivated when it was created or when the scene was last
            // exited. It becomes active again only once the panel is ready.
            RegionManager.Instance.gameObject.SetActive(true);
            RegionManager.Instance.DoWhileEnterContruct();

            yield return null;
            Debug.LogWarning("[Ronin Start Loading]: Person Start " + Time.time);
            // The main actor is created or fetched and placed at the position computed at the
            // start of the entry.
            Person person = PersonManager.Instance.AddPerson(MainActor);
            person.SetPosition(startPosition);

            yield return null;

            // 直接播放不遵循次序，第一次采用特殊逻辑
            UnityTimer.Instance.StartTimer(0.128f, delegate {
                WwiseAudioManager.Instance.PlayBgm(WwiseAudioManager.BgmType.Construct);
            });

            Debug.LogWarning("[Ronin Start Loading]: AutoPlotAIManager Start " + Time.time);
            // In scene preview mode the auto plot object is switched off for this entry.
            if (IsScenePreview)
            {
                AutoPlotAIManager.Instance.gameObject.SetActive(false);
            }

            // A stored unhandled order id opens the rebuy panel and ends the entry here. In that
            // case no screenplay starts, and _isFirstEnter and _isInConstruct keep their earlier
            // values.
            if (_needCheckUnfinishPurchase && UserInfoManager.Instance.Info.UnhandledOrderId != string.Empty)
            {
                _needCheckUnfinishPurchase = false;
                LuaManager.OpenLuaPanel("PanelRebuy");
                yield break;
            }

            Debug.LogWarning("[Ronin Start Loading]: _startScreenplayName Start " + Time.time);
            // 以下为播剧情相关逻辑
            // 如果没有被外来切断，就随机播放一个剧情
            if (string.IsNullOrEmpty(_startScreenplayName))
            {
                // The random pick only fills an empty name. An explicit SetStartScreenplay value
                // always wins.
                _startScreenplayName = GetRandomStartScreenplay();
            }

            // A quest screenplay takes priority. When DoEnterScene reports one, the opening
            // screenplay is not started, and its name stays stored for the next entry.
            bool isQuestScreenplaying = QuestManager.Instance.DoEnterScene(); // 任务剧情优先
            if (!isQuestScreenplaying) // 不产生冲突
            {
                // The puzzle result is checked only when no quest screenplay is running, before
                // the opening screenplay starts.
                _puzzleResult.CheckCondition();
                if (!string.IsNullOrEmpty(_startScreenplayName))
                {
                    Debug.LogWarning("起始剧情：" + _startScreenplayName);
                    ScreenplayManager.Instance.StartScreenplay(_startScreenplayName);
                    // The name is cleared after use so that the same screenplay does not start
                    // again on the next entry.
                    _startScreenplayName = string.Empty;
                }
            }

            yield return null;
            Debug.LogWarning("[Ronin Start Loading]: _startScreenplayName Finish " + Time.time);
            // The memory book animation check runs only on entries after the first.
            if (!_isFirstEnter)
            {
                QuestManager.Instance.CheckMemoryBookAnimation();
            }

            PelviRio.CitrusEventManager.instance.Raise(new GameTutorialEvent()
            {
                TutorialEventType = TutorialEventEnum.EnterConstructGame
            });
            // These final flags turn on the one-second region check in Update and mark later
            // entries as returning visits.
            Application.targetFrameRate = 50;
            _isFirstEnter = false;
            _isInConstruct = true;
        }

        /// <summary>
        /// Seconds before a positional audio emitter is despawned. It is passed as AutoDespawnTime.
        /// </summary>
        private const float AudioGameObjectDestroyTime = 5f;

        public void SendAudioEvent(string eventName, GameObject source)
        {
            AkSoundEngine.PostEvent(eventName, source);
        }

        public void SendAudioEvent(string eventName, Vector3 position)
        {
            // Spawns a pooled emitter at the world position and posts the event on it, so the
            // sound stays at that point after the caller moves on.
            AkSoundEngine.PostEvent(eventName, GetAudioGameObject(position, AudioGameObjectDestroyTime).gameObject);
        }
        
        // 用于一个通用型的声音，无持续性（没有根物体），只播放一次，但是监听者是MainCamera
        public void SendAudioEvent(string eventName)
        {
            // 这样做的理由，就是为了让声音监听者始终是常驻者
            AkSoundEngine.PostEvent(eventName, GameCamera.gameObject);
        }

        /// <summary>
        /// The Wwise switch is set on the emitter object before the event is posted, so the event
        /// plays with that switch state.
        /// </summary>
        public void SendAudioEvent( string eventName, string switchGroup, string switchState, Vector3 position)
        {
            AudioGameObject go = GetAudioGameObject(position, AudioGameObjectDestroyTime);
            GameObject gameObj = go.gameObject;
            AkSoundEngine.SetSwitch(switchGroup, switchState, gameObj);
            AkSoundEngine.PostEvent(eventName, gameObj); 
        }
        
        /// <summary>
        /// The prefab reference is static and loaded on the first call, so every instance shares it
        /// and it is not reloaded after a scene change.
        /// </summary>
        private static GameObject sAudioGameObject = null;
        /// <summary>
        /// Spawns an emitter from the pool at the origin that follows masterGameObject. The default
        /// time of -1 is passed straight to AutoDespawnTime.
        /// </summary>
        public AudioGameObject GetAudioGameObject(GameObject masterGameObject, float time = -1)
        {
            if (sAudioGameObject == null)
            {
                sAudioGameObject = GameAssetManager.LoadPrefab("Prefab/AudioGameObject");
            }

            Transform t = PoolBoss.Spawn(sAudioGameObject.transform, Vector3.zero, Quaternion.identity, null);
            AudioGameObject ag = t.GetComponent<AudioGameObject>();
            ag.FollowTarget  = masterGameObject;
            ag.AutoDespawnTime = time;
            return ag;
        }
        
        /// <summary>
        /// Spawns an emitter from the pool with no follow target, placed at a fixed world position.
        /// </summary>
        public AudioGameObject GetAudioGameObject(Vector3 position, float time)
        {
            if (sAudioGameObject == null)
            {
                sAudioGameObject = GameAssetManager.LoadPrefab("Prefab/AudioGameObject");
            }
            Transform t = PoolBoss.Spawn(sAudioGameObject.transform, Vector3.zero, Quaternion.identity, null);
            AudioGameObject ag = t.GetComponent<AudioGameObject>();
            ag.FollowTarget  = null;
            ag.SetPosition(position);
            ag.AutoDespawnTime = time;
            return ag;
        }

        /// <summary>
        /// Only the two construct scenes trigger the teardown. The actor and camera positions are
        /// saved before anything is unloaded, because the next entry uses them to choose a start
        /// point.
        /// </summary>
        public void OnSceneExit(string sceneName, string nextScene)
        {
            if (sceneName == "ConstructEditor" ||
                sceneName == "ConstructGame")
            {
                RegionManager.Instance.gameObject.SetActive(false);
                _gameCameraRT = null;

                // This saved position is what CalcMainActorStartPosition measures against on the
                // next, non-first entry.
                _mainActorPositionSave = MainActorPerson.transform.position;
                _cameraPositionSave = CameraCtrl.transform.position;
                
                // 清理工作
                RegionManager.Instance.SpriteManager.Unload();
                // Assets and editors are unloaded before their owning GameObjects are destroyed
                // below.
                PersonManager.Instance.UnloadAll();
                FxManager.Instance.UnloadAll();
                GameAssetManager.Instance.Unload();
                FacilityGameplayEditor.Instance.Unload();
                PathManager.Instance.SetEnable(false);
                // 销毁构造物相关的组件
                Destroy(ScreenplayManager.Instance.gameObject);
                // Each manager's GameObject is destroyed, and the static instances are then
                // cleared, so the next entry builds new ones.
                Destroy(RegionManager.Instance.gameObject);
                Destroy(FxManager.Instance.gameObject);
                Destroy(PoolBoss.Instance.gameObject);
                Destroy(AutoPlotAIManager.Instance.gameObject);    // 有计时器协程在debug里会重开构造物，要销毁
                
                // 清空静态资源
                ScreenplayManager.ClearInstance();
                // Clearing the static instances stops later Instance reads from returning the
                // destroyed objects.
                FxManager.ClearInstance();
                RegionManager.ClearInstance();// 在这里清理掉xml数据
                GameAssetManager.ClearInstance();
                AutoPlotAIManager.ClearInstance();  // 有计时器协程在debug里会重开构造物，要销毁单例

                // Runs after the managers and their assets have been released, so their resources
                // can be freed.
                Resources.UnloadUnusedAssets();

                _puzzleResult.Reset();
                _isInConstruct=false;

            }

        }

        #region Mono事件函数
        // 因为协程存储回调，所以一定不要写到 OnDestroy 里
        protected override void Awake()
        {
            base.Awake();
            // A duplicate singleton returns before it registers as a scene listener or starts
            // loading.
            if (IsDuplicate)
            {
                return;
            }

            // Registering here means OnSceneEnter and OnSceneExit are called on scene switches.
            SceneSwitcher.Instance.AddListener(this);

            // When the editor scene is already the active scene at startup, no scene switch
            // happens. Loading therefore runs here, and entry is triggered by hand in the
            // completion callback.
            if (SceneManager.GetActiveScene().name == "ConstructEditor")
            {
                StartGameLoading(() =>
                {
                    OnSceneEnter("ConstructEditor", string.Empty);
                });
            }
        }

        private void Start()
        {
            // Gives StartGameLoading to LuaManager under both construct scene names paired with
            // PuzzleGame.
            LuaManager.SetLoadingCallBack("PuzzleGame", "ConstructEditor", StartGameLoading);
            LuaManager.SetLoadingCallBack("PuzzleGame", "ConstructGame", StartGameLoading);
        }

        /// <summary>
        /// Starts at zero, so the first Update inside the construct checks the region at once.
        /// </summary>
        private float _cameraCheckUpdateTime = 0f;
        private const float CameraCheckUpdateInterval = 1f;

        /// <summary>
        /// Ticks the user info once loading has finished. Inside the construct, it checks the
        /// camera's region once per second and switches the Wwise Reverb state when the region
        /// changes.
        /// </summary>
        private void Update()
        {
            if (_isFirstLoaded)
            {
                SimpleSingleton<UserInfoManager>.Instance.Tick();
            }

            if (_isInConstruct)
            {
                _cameraCheckUpdateTime -= Time.deltaTime;
                if (_cameraCheckUpdateTime <= 0f)
                {
                    Region lastRegion = _currentCameraRegion;
                    Region currentRegion = GetCameraRegion();

                    if (currentRegion != lastRegion)
                    {
                        // An outdoor region sets Reverb to "On" and any other region sets it to
                        // "Off". The state is set only on a change of region, not on every check.
                        if (currentRegion.IsOutDoor)
                        {
                            AkSoundEngine.SetState("Reverb", "On");
                        }
                        else
                        {
                            AkSoundEngine.SetState("Reverb", "Off");
                        }
                    }

                    _cameraCheckUpdateTime = CameraCheckUpdateInterval;
                }
            }
        }

        /// <summary>
        /// Unregisters from SceneSwitcher before the base singleton cleanup runs.
        /// </summary>
        public override void OnDestroy()
        {
            SceneSwitcher.Instance.RemoveListener(this);
            base.OnDestroy();
        }

        /// <summary>
        /// Suspends the Wwise sound engine while the app is paused. On resume it wakes the engine
        /// and calls RenderAudio.
        /// </summary>
        private void OnApplicationPause(bool isPause)
        {
            if (isPause)
            {
                AkSoundEngine.Suspend(); 
            }
            else
            {
                AkSoundEngine.WakeupFromSuspend();
                AkSoundEngine.RenderAudio();
            }
        }
        #endregion

        #region 协程
        private bool _isFirstLoaded;

        /// <summary>
        /// Runs three checks in sequence, each waiting on a local isLoading flag that its callback
        /// clears: game version, hot fix (with download) and AB test. If any of them reports a
        /// change, the game restarts at the end.
        /// </summary>
        private IEnumerator HotUpdate()
        {
            bool isNeedRestart = false;
            if (PelviRio.Singleton<GameSetting>.Instance.IsHotFixAvailable)
            {
                Debug.LogError("[Ronin Start Loading]: Should Not Enter: Hot Fix Check" + Time.time);
                bool isLoading = true;
                HotFixManager.Instance.CheckGameVersion((isChanged) =>
                {
                    isLoading = false;
                    if (isChanged)
                    {
                        isNeedRestart = true;
                    }
                });

                yield return new WaitUntil(() => { return !isLoading; });

                isLoading = true;
                // When a hot fix is needed, the progress of the download is broadcast to the
                // loading UI, and the wait ends only when progress reaches exactly 100.
                HotFixManager.Instance.CheckHotFix((isNeedHotFix) =>
                {
                    if (isNeedHotFix == false)
                    {
                        isLoading = false;
                    }
                    else {
                        isNeedRestart = true;
                        HotFixManager.Instance.Download((progress) =>
                        {
                            BroadCastLoadingProgress(progress, null);
                            if (progress == 100)
                            {
                                isLoading = false;
                            } 
                        });
                    }
                });

                yield return new WaitUntil(() => { return !isLoading; });

                isLoading = true;
                // An AB test id of 0 clears the local AB test data without a request. Any other id
                // asks for a check and can mark a restart.
                if (UserInfoManager.Instance.Info.ABTestId == 0)
                {
                    HotFixManager.Instance.ClearLocalABTest();
                    isLoading = false;
                }
                else
                {
                    HotFixManager.Instance.CheckABTest((isChanged) =>
                    {
                        isLoading = false;
                        // 直接调用，不进行下载
                        isNeedRestart = isNeedRestart ? true : isChanged;
                    });
                }

                yield return new WaitUntil(() => { return !isLoading; });
            }

            // The pre-check flag is set whether or not a restart follows.
            _isPreChecked = true;
            
            if (isNeedRestart)
            {
                RestartApplication();
                yield break;
            }
        }

        #endregion
        
        /// <summary>
        /// Writes straight to the cached NGUI camera without calling CheckCameraComponent, so the
        /// camera must have been looked up before this call.
        /// </summary>
        public void SetLongPressDelay(float delay) {
            _nguiCamera.tooltipDelay = delay;
        }

        /// <summary>
        /// Casts a ray from the game camera through the screen point onto the z = 0 plane. On a
        /// miss, for example when the ray runs parallel to the plane, it returns false and hit is
        /// Vector3.zero.
        /// </summary>
        private bool Raycast(Vector2 screenPos, out Vector3 hit) {
            Ray ray = GameCamera.ScreenPointToRay(screenPos);
            float distance = 0.0f;
            bool b = sHitPlane.Raycast(ray, out distance);
            hit = b ? ray.GetPoint(distance) : Vector3.zero;
            return b;
        }
        
        #region 私有函数
        // 检查相机组件是否初始化
        private bool IsCameraAvailable() {
            // Counts as available only when the NGUI camera exists and is enabled.
            CheckCameraComponent();
            return (_nguiCamera != null) && _nguiCamera.enabled;
        }

        /// <summary>
        /// Turns the NGUI input camera and the draggable camera on or off together. When no
        /// UICamera was found, it does nothing.
        /// </summary>
        private void SetCameraAvailable(bool isAvailable) {
            CheckCameraComponent();
            if (_nguiCamera != null) {
                _nguiCamera.enabled    = isAvailable;
                _draggableCamera.enabled = isAvailable;
            }
        }
        
        /// <summary>
        /// Looks up the NGUI UICamera by scene path and takes the draggable camera and
        /// CameraControl from the same GameObject.
        /// </summary>
        private void CheckCameraComponent() {
            // Once the UICamera is cached, this returns at once, so the other two components are
            // only filled on the call that finds the UICamera.
            if (_nguiCamera != null) {
                return;
            }
            if (_nguiCamera == null) {
                GameObject gameObject = GameObject.Find("UIRoot/GameCamera");
                _nguiCamera = gameObject.GetComponent<UICamera>();
            }
            if (_draggableCamera == null) {
                _draggableCamera = _nguiCamera.GetComponent<UIDraggableCamera>();
            }
            if (_cameraControl == null) {
                _cameraControl = _nguiCamera.GetComponent<CameraControl>();
            }
        }

        /// <summary>
        /// Calls the caller's callback once and then drops it, restores the camera state saved in
        /// ShowComic, and finally allows a new comic to start.
        /// </summary>
        private void OnComicFinish(string comicId)
        {
            if (_onComicFinish != null)
            {
                _onComicFinish(comicId);
                _onComicFinish = null;
            }
            SetCameraAvailable(_isCameraAvailableBeforeComic);
            _isComicProcessing = false;
        }
        
        /// <summary>
        /// Sends an OnLoadingChanged event to Lua with NewProgress. NewText is added only when it
        /// is non-empty, and the table is released after dispatch.
        /// </summary>
        private void BroadCastLoadingProgress(int progress, string newText)
        {
            LuaTable tab = LuaManager.Instance.NewTable();
            tab.Set("NewProgress", progress);
            if (!string.IsNullOrEmpty(newText))
            {
                tab.Set("NewText", newText);
            }
            
            DispatchEvent("OnLoadingChanged", tab);
            LuaManager.SafeDisposeLuaTable(ref tab);
        }
        

        
        // 初始化RT相机
        private RenderTexture _renderTexture;                   // 天气系统
        private RenderTexture _renderTextureUI;                 // 天气系统
        public  Camera UICameraRT;                              // 天气系统
        public  Garvora.Lua.LuaBehaviourPanel LuaPanelRenderTexture;// 黑渐入入开始后续剧情时兄底
        public  Canvas CanvasEffect;                            // 即效性
        public  UnityEngine.UI.Image ImageLaterCircle;          // 即效性
        
        /// <summary>
        /// Creates two half-resolution render textures once, renders each RT camera into its
        /// texture once, and gives both textures and the fallback panel to Lua. It then switches
        /// the RT path off and resets all weather counters and flags.
        /// </summary>
        private void InitRenderTextureCamera()
        {
            if (_renderTexture == null)
            {
                // Integer division rounds down. For example, a 1920x1081 screen gives 960x540
                // textures.
                int width = Screen.width / 2;
                int height = Screen.height / 2;
                _renderTexture = new RenderTexture(width, height, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default);
                _renderTexture.dimension = UnityEngine.Rendering.TextureDimension.Tex2D;
                _renderTexture.useMipMap = false;
            }
            if (_renderTextureUI == null)
            {
                int width = Screen.width / 2;
                int height = Screen.height / 2;
                _renderTextureUI = new RenderTexture(width, height, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default);
                _renderTextureUI.dimension = UnityEngine.Rendering.TextureDimension.Tex2D;
                _renderTextureUI.useMipMap = false;
            }
            // Each RT camera is given its target texture and rendered once, so the textures hold a
            // frame before the cameras are deactivated.
            UICameraRT.targetTexture = _renderTextureUI;
            GameCameraRT.targetTexture = _renderTexture;
            GameCameraRT.Render();
            UICameraRT.Render();
                
            //渲染辅助相机
            if (panelSetRenderTexture != null)
            {
                panelSetRenderTexture(_panelConstructInstance, _renderTexture, _renderTextureUI);
            }
            //黑渐入入开始后续剧情兄底,出现同一画面两个UICamera，分不清谁是谁
            if (panelSetPanelRenderTexture != null)
            {
                // Passes the Lua instance of the render-texture fallback panel into
                // PanelConstruct, so the construct panel can reach that panel directly.
                panelSetPanelRenderTexture(_panelConstructInstance, LuaPanelRenderTexture.GetLuaInstance());
            }
            //关闭相机
            UICameraRT.gameObject.SetActive(false);
            // Both RT cameras start inactive. SetCameraRTAvailable turns them on when the dark-day
            // intensity first becomes non-zero.
            GameCameraRT.gameObject.SetActive(false);
            //ImageReverse目前会显示白色方块
            if (panelSetRtImageVisible != null)
            {
                panelSetRtImageVisible(_panelConstructInstance, false);
            }
                
            // Resetting the counters here drops any counts left over from an earlier scene, so
            // SetDarkDayIntensity starts again from zero.
            _currentDarkDayIntensity = 0f;
            _rtCameraAvailableCount = 0;
            _rtCameraVisible = false;
            _rtImageAvailableCount = 0;
            _rtImageVisible = false;

            // The contrast effect starts disabled on each scene entry. SetDarkDayIntensity later
            // tweens its contrast.
            BrightnessSaturationAndContrast brightSaturationContrast = GameCamera.GetComponent<BrightnessSaturationAndContrast>();
            brightSaturationContrast.enabled = false;    
        }

        // 计算主角的初始位置
        private Vector3      _mainActorPositionSave;       // 保存记录玩家上一次离开场景时的位置点
        private Vector3      _cameraPositionSave;

        /// <summary>
        /// This is 15 squared, so a candidate counts as near when its x/y distance from the saved
        /// actor position is 15 units or less.
        /// </summary>
        private const float  StartPositionRangePow2   = 225f;
        
        /// <summary>
        /// Chooses a random start point in the current region. On later entries it prefers a random
        /// start point near where the actor was when the scene was last left. If there is no
        /// candidate, the result is Vector3.zero.
        /// </summary>
        private Vector3 CalcMainActorStartPosition(bool isFirstEnter, Vector3 prevActorPos)
        {
            Vector3 startPosition = Vector3.zero;

            // This random pick from the current region is the fallback when no start point is near
            // enough, and it is the whole answer on the first entry.
            List<Vector3> positions = PathManager.Instance.FindStartPosition(RegionManager.Instance.CurrentRegion.GUID);
            if (positions.Count > 0)
            {
                int rndIndex = RandomManager.Instance.RandomInt(0, positions.Count);
                startPosition = positions[rndIndex];
            }
            
            // The first entry has no saved position to compare against, so the current-region pick
            // is returned.
            if (isFirstEnter)
            {
                return startPosition;
            }

            // 获取当前解放区域
            _positionForSelect.Clear();
            int regionCount = 0;

            List<string> unlockedRegions = RegionManager.Instance.UnlockedRegions;
            // Walks the unlocked region list from its end and gathers start points from at most
            // RecentRegionCount regions.
            for (int i = unlockedRegions.Count - 1; i >= 0; i--)
            {
                if (regionCount >= RecentRegionCount)
                {
                    break;
                }

                positions = PathManager.Instance.FindStartPosition(unlockedRegions[i]);
                for (int j = 0; j < positions.Count; j++)
                {
                    // Casting to Vector2 drops z, so only the x/y distance counts. For example, a
                    // saved position of (0,0) and a candidate at (9,12) give 81 + 144 = 225, which
                    // is within range.
                    if (((Vector2)(positions[j] - _mainActorPositionSave)).sqrMagnitude <= StartPositionRangePow2)
                    {
                        // 如果在一定距离内
                        _positionForSelect.Add(positions[j]);
                    }
                }

                regionCount++;
            }

            // The counter variable is reused here as the random index into the nearby candidates.
            if (_positionForSelect.Count > 0)
            {
                regionCount = RandomManager.Instance.RandomInt(0, _positionForSelect.Count);
                startPosition = _positionForSelect[regionCount];
            }

            return startPosition;
        }

        /// <summary>
        /// The number of unlocked regions, counted from the end of the list, whose start points are
        /// considered on a later entry.
        /// </summary>
        private const           int     RecentRegionCount     = 3;
        /// <summary>
        /// This list is reused and cleared on each call instead of being created again.
        /// </summary>
        private readonly List<Vector3> _positionForSelect = new List<Vector3>();
        
        /// <summary>
        /// Set at the end of a full scene entry and cleared on exit. It gates the periodic region
        /// and reverb check in Update.
        /// </summary>
        private bool _isInConstruct;
        #endregion
    }
}
