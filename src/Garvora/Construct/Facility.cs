/*
 * Draws one object within a region of a 2D construction scene as an atlas sprite, a texture, a 3D
 * model, a Spine skeleton or an effect prefab. Its tint, additive, gray and alpha factors are
 * computed by combining its own values with those of its parent facility chain and its region.
 * Fades, selection blinking and construct effects need per-frame work, so a counter raised by
 * Enable and lowered by Disable switches the component on and off. A construct effect reparents
 * the object under a spawned effect and restores the saved transform when the effect completes.
 * Input handlers send clicks, presses and drags to repair selection, interaction screenplays and
 * the draggable camera.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using PelviRio;
using DG.Tweening;
using Pathfinding;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Garvora.Construct
{
    /// <summary>
    /// 设施，2D Region中的成员
    /// </summary>
    [ExecuteInEditMode]
    [RequireComponent(typeof (UnityReferenceHelper))]
    public class Facility : MonoBehaviour, ILookAtTarget
    {
        /// <summary>
        /// 资源输出/渲染方式
        /// </summary>
        public enum DrawType
        {
            None     = 0, //无表现
            Atlas    = 1, //图集
            Texture  = 2, //单图
            Model    = 3, //模型
            Spine    = 4, //骨骼动画(Spine)
            Fx       = 5, //特效Prefab
        }

        /// <summary>
        /// 绘制层级
        /// </summary>
        public enum Layer
        {
            /// <summary>
            /// LayerToZ and LayerNames are indexed by these values, so a new layer needs an entry
            /// at the same position in both arrays.
            /// </summary>
            Ground = 0, //地面
            Carpet = 1, //地毯
            Wall   = 2, //墙
            WallPaper  = 3, //墙纸
            Adornment = 4, //物件
            WallFront = 5, //前景墙
            Roof    = 6, //屋顶
        }

        /// <summary>
        /// Mask方向
        /// </summary>
        public enum MaskOrigin
        {
            /// <summary>
            /// ApplyMask maps Left and Right to a horizontal fill and Top and Bottom to a vertical
            /// fill, each anchored at the named edge.
            /// </summary>
            Left=0,
            Right=1,
            Top=2,
            Bottom=3,
        }

        /// <summary>
        /// Cache for the DraggableCamera getter. The getter searches again whenever this is null,
        /// so a main camera without the component is looked up on every access.
        /// </summary>
        private static UIDraggableCamera sDraggableCamera;
        private static bool sCameraSearched = false;

        /// <summary>
        /// Z+方向
        /// </summary>
        public static readonly int[] LayerToZ = new int[]
        {
            0,   //地面
            0,   //地毯
            10,   //墙
            5,   //墙纸
            0,   //物件
            -1750, //顶层遮挡墙

            -1760, //屋顶
        };

        /// <summary>
        /// Display names in Layer enum order, one per value, so a Layer cast to int indexes this
        /// array.
        /// </summary>
        public static readonly string[] LayerNames = {"地面","地毯","墙","墙纸","物件", "前景墙", "屋顶",};
        /// <summary>
        /// Display names in DrawType enum order; a DrawType cast to int indexes this array.
        /// </summary>
        public static readonly string[] DrawTypeNames = {"无表现", "图集", "单图","模型", "骨骼动画(Spine)", "特效Prefab"};
        /// <summary>
        /// Euler angles that SetUseSquareImage gives a filled image on the Ground and Carpet
        /// layers.
        /// </summary>
        private static readonly Vector3 GroundSquareRotation = new Vector3(60, 0, -45);
        /// <summary>
        /// Rotation for wall-layer images. The FlipX variant below negates the Y and Z angles, and
        /// OnFlipChanged and SetUseSquareImage choose between the two by FlipX.
        /// </summary>
        private static readonly Vector3 WallSquareRotation = new Vector3(-20.7048f, -49.10661f, 22.20764f);
        private static readonly Vector3 WallSquareRotationFlipX = new Vector3(-20.7048f, 49.10661f, -22.20764f);

        //拍摄模式高亮名字
        public static string HighLightFacility = string.Empty;

        /// <summary>
        /// 绘制方式
        /// </summary>
        public DrawType FacilityDrawType = DrawType.Atlas;

        /// <summary>
        /// 默认绘制层次
        /// </summary>
        public Layer DrawLayerSelf = Layer.Adornment;

        /// <summary>
        /// 左侧顶点偏移
        /// </summary>
        public Vector3 LeftVec;

        /// <summary>
        /// 右侧顶点偏移
        /// </summary>
        public Vector3 RightVec;

        /// <summary>
        /// While this is true, FacilityPosition returns _lockPosition instead of the live
        /// transform, so the world-position helpers keep reporting the spot the facility had before
        /// a construct effect reparented it.
        /// </summary>
        private bool _isPositionLocked;
        
        private Vector3 _lockPosition;

        /// <summary>
        /// 唯一ID
        /// </summary>
        public int UniqueId;

        /// <summary>
        /// 设施名字
        /// </summary>
        public string FacilityName;

        /// <summary>
        /// 资源图集名
        /// </summary>
        public string AtlasName;

        /// <summary>
        /// 资源名
        /// </summary>
        public string SpriteName;
        /// <summary>
        /// The sprite name minus its last character, cached on first use. SetDrawIndexLogic appends
        /// the draw index to it; for example, the prefix "sofa_" with index 2 gives "sofa_2".
        /// </summary>
        private string _spriteNamePrefix;
        /// <summary>
        /// The current draw index. A value of 0 marks the facility as trash (see IsTrash), and
        /// SetAsNew moves it to 1.
        /// </summary>
        private int _currentSpriteIndex;
        /// <summary>
        /// The index parsed from the sprite name's last character when the prefix is first cached.
        /// Reset returns to this index.
        /// </summary>
        private int _initSpriteIndex;


        /// <summary>
        /// 碰撞体，用于鼠标交互
        /// </summary>
        public PolygonCollider2D hitCollider;

        /// <summary>
        /// 所属区域
        /// </summary>
        public Region ParentRegion;

        /// <summary>
        /// 父设施
        /// </summary>
        public Facility ParentFacility;

        /// <summary>
        /// 父网格
        /// </summary>
        public FacilityGrid ParentFacilityGrid;

        /// <summary>
        /// FacilityDrawType = Atlas或Texture时，用此Sprite承载
        /// </summary>
        public SpriteRenderer FacilitySpriteRenderer;

        /// <summary>
        /// 光影表现Sprite
        /// </summary>
        public SpriteRenderer LightSpriteRenderer;

        /// <summary>
        /// FacilityDrawType = Model，用此Model承载
        /// </summary>
        public GameObject GoFacilityModel;

        public Image FacilityImage;
        public SkeletonAnimation FacilitySpine;
        public string AnimationName;
        public FxObject FacilityFx;
        public bool SelfFlipX;
        /// <summary>
        /// These are the facility's own factors, and the *Final properties combine them with the
        /// parent chain. ColorMultiIntensity defaults to 1 so that an untouched facility is not
        /// darkened.
        /// </summary>
        public float ColorAddIntensity;
        public float ColorMultiIntensity = 1;
        public float GrayIntensity;
        public float Alpha = 1;
        /// <summary>
        /// Depth set by SetPosZ. NaN, assigned in Awake during play, means no depth has been set
        /// yet, and SortInCanvas then places this child after the sorted ones.
        /// </summary>
        public float TempZ;
        /// <summary>
        /// The last packed color pushed to the renderers. RefreshColor compares against it and
        /// skips all renderer work when nothing has changed.
        /// </summary>
        private Color _currentColor;
        private DOTweenAnimation _doTweenOnClick;
        private Vector3 currentWorldPosition;
        /// <summary>
        /// The world z after the latest SetPosZ call or region sort.
        /// </summary>
        public float LastZ;
        public string AudioEventName;
        /// <summary>
        /// Yaw in degrees that ApplyModelDegree applies to a loaded model around its local Y axis.
        /// </summary>
        public float ModelDegree;
        /// <summary>
        /// 是否静态设施，拍摄模式下可以动态调整
        /// </summary>
        private bool _isStaticFacility = true;
        /// <summary>
        /// 是否可见
        /// </summary>
        public bool IsVisible = true;
        private UnityReferenceHelper _refHelper;
        /// <summary>
        /// True while UpdateVisible is fading Alpha toward 0 or 1.
        /// </summary>
        private bool _isVisibleUpdate;
        /// <summary>
        /// Multiplier on the fade speed; it is reset to 1 when the fade ends.
        /// </summary>
        private float _visibleUpdateScale = 1f;

        /// <summary>
        /// 排在父设施之前
        /// </summary>
        public bool IsOnlyBeforeParent;
        /// <summary>
        /// Name of the optional light sprite loaded by ReloadLightSprite. An empty name removes the
        /// light sprite.
        /// </summary>
        public string LightSpriteName;

        #region FacilityTransform Save

        /// <summary>
        /// A single-slot snapshot written by SaveTransformData and restored by LoadTransformData.
        /// _transformSaved blocks a second save until the snapshot has been restored.
        /// </summary>
        private Vector3 _saveLocalPosition;
        private Vector3 _saveLocalScale;
        private Vector3 _saveLocalEulerAngles;
        private Transform _saveParent;
        private int _saveSiblingIndex;
        private string _saveName;
        private bool _transformSaved;

        #endregion

        #region Model Debug

        private Material _materialSave;
        /// <summary>
        /// Reference count behind EnableLogic and DisableLogic. The component stays enabled while
        /// the count is above zero.
        /// </summary>
        private int _enableCount;

        #endregion

        #region Mask And NGUI

        public bool IsUseSquareImage;
        public MaskOrigin FacilityMaskOrigin = MaskOrigin.Left;
        public float MaskAmount = 1f;
        /// <summary>
        /// The last mask values applied. They start equal to the public defaults, so UpdateMask
        /// does nothing until MaskAmount or FacilityMaskOrigin changes.
        /// </summary>
        private MaskOrigin FacilityMaskOriginSave = MaskOrigin.Left;
        private float MaskAmountSave = 1f;

        #endregion

        #region ConstructFx

        /// <summary>
        /// Default construct effect name, used by the parameterless ShowConstructFx.
        /// </summary>
        public string ConstructFx;
        /// <summary>
        /// Set while a construct effect holds this facility. Further ShowConstructFx calls are
        /// ignored until OnConstructFxComplete clears the flag.
        /// </summary>
        private bool _isInConstructFx;
        private FacilityAnimationData _currentFacilityAnimationData;
        private Action _onConstructFxComplete;
        /// <summary>
        /// The alpha from before the effect started; it is restored on completion.
        /// </summary>
        private float _alphaFxSave;
        /// <summary>
        /// Copy of the saved alpha kept for a delayed recovery, restored when
        /// RemoveManulConstructFx finally disposes the held effect.
        /// </summary>
        private float _alphaFxSaveDelay;
        /// <summary>
        /// An effect kept alive after completion when the animation data asks to delay replacing
        /// back. It is removed on the next click, the next construct effect, a repair trigger, or
        /// once it is far off screen.
        /// </summary>
        private FxObject _manualDespawnConstructFx;
        private FxObject _currentConstructFx;

        #endregion

        #region Interaction

        [NonSerialized]
        public FacilityGameplayData GameplayData;

        private bool _isHighlight;

        /// <summary>
        /// Scratch list that OnClick reuses to gather the screenplays matching the current trash
        /// state.
        /// </summary>
        private List<string> CurrentInteractionScreenplay = new List<string>();

        #endregion

        #region Cache Propertys

        private Transform _cacheTransform;
        private Vector3 _currentPos;

        private AudioGameObject _audioGameObject;

        private Animator _animator;
        private string _currentAnimation;
        private Material _modelMaterial;

        private static float _lastClickTime;//上一次点击时间
        private static int _continousClickCount;//连续点击次数
        /// <summary>
        /// How long a press must last, in seconds, before OnPress shows the edit arrow.
        /// </summary>
        const float ContinousClickTime = 0.3f;

        #endregion Cache Propertys

        /// <summary>
        /// The last facility clicked and the last facility that started an interaction screenplay.
        /// OnClick compares against the latter to decide whether a repeated click may start another
        /// screenplay.
        /// </summary>
        public static Facility LastClickFacility;
        public static Facility LastInteractFacility;

        [NonSerialized]
        public bool IsPersonFacility = false;

        /// <summary>
        /// Reused by the single-argument TriggerRepairSelect, so it can pass an empty extra list
        /// without allocating one.
        /// </summary>
        private static readonly List<Facility> EmptyRepairFacilityList = new List<Facility>();
        /// <summary>
        /// These lists are shared across all facilities: the result handed to RepairManager, a
        /// scratch list filled for each repair ID, and the repair IDs already expanded. Each
        /// TriggerRepairSelect call clears them, so their contents describe only the latest call.
        /// </summary>
        private static List<Facility> RepairFacilityList = new List<Facility>();
        private static List<Facility> RepairFacilityListTmp = new List<Facility>();
        private static List<string> RepairIdUsed = new List<string>();

        /// <summary>
        /// 当前区域是否被选中
        /// </summary>
        private bool _isChooseBlink;

        /// <summary>
        /// 选中闪烁
        /// </summary>
        private float _blinkTime;

        /// <summary>
        /// Cleared by StopEditorMode, which first stops its blink.
        /// </summary>
        private static Facility CurrentChooseFacility = null;

        public static UIDraggableCamera DraggableCamera
        {
            get
            {
                if (sDraggableCamera == null || !sCameraSearched)
                {
                    // Camera.main must exist at this point. The result can still be null if the
                    // main camera lacks the component.
                    sDraggableCamera = Camera.main.GetComponent<UIDraggableCamera>();
                    sCameraSearched = true;
                }

                return sDraggableCamera;
            }
        }

        public Vector3 CenterWorldPos
        {
            get
            {
                // The midpoint of the left and right vertices. For example, LeftVec (-2,0,0) and
                // RightVec (4,1,0) give an offset of (1,0.5,0) from the facility position.
                return FacilityPosition + (LeftVec + RightVec)/2;
            }
        }

        public Vector3 LeftWorldPos
        {
            get
            {
                return FacilityPosition + LeftVec;
            }
            set
            {
                LeftVec = value - transform.position;
            }
        }

        public Vector3 RightWorldPos
        {
            get
            {
                return FacilityPosition + RightVec;
            }
            set
            {
                RightVec = value - transform.position;
            }
        }

        private Vector3 FacilityPosition
        {
            get
            {
                if (_isPositionLocked)
                {
                    return _lockPosition;
                }
                return transform.position;
            }
        }

        /// <summary>
        /// Calling this with the current state does nothing, so locking again does not overwrite
        /// the first captured position.
        /// </summary>
        private void SetLockPosition(bool isLock)
        {
            if (isLock == _isPositionLocked)
            {
                return;
            }
            _isPositionLocked = isLock;
            if (isLock)
            {
                _lockPosition = transform.position;
            }
        }

        public Layer DrawLayer
        {
            get
            {
                // This recurses. A child of a drawing or clickable parent takes the parent's
                // resolved layer, which may itself come from further up the chain.
                if (IsUseParentDrawLayer)
                {
                    return ParentFacility.DrawLayer;
                }
                else
                {
                    return DrawLayerSelf;
                }
            }
        }

        /// <summary>
        /// 是否需要使用父节点渲染层级
        /// </summary>
        public bool IsUseParentDrawLayer
        {
            get
            {
                // A parent that neither draws nor has a collider is treated as a plain container,
                // and the child keeps its own layer.
                return ParentFacility != null && (ParentFacility.HitCollider != null || ParentFacility.FacilityDrawType!= DrawType.None);
            }
        }

        public int CurrentSpriteIndex
        {
            get
            {
                return _currentSpriteIndex;
            }
        }

        public PolygonCollider2D HitCollider
        {
            get
            {
                // Fetched lazily. It stays null when no PolygonCollider2D is attached, and the
                // lookup is then repeated on every access.
                if (hitCollider== null)
                {
                    hitCollider = GetComponent<PolygonCollider2D>();
                }
                return hitCollider;
            }
        }

        public Transform TransSprite
        {
            get
            {
                // An Image takes priority over a SpriteRenderer; the result is null when neither
                // is set.
                if (FacilityImage != null)
                {
                    return FacilityImage.transform;
                }
                else if(FacilitySpriteRenderer != null)
                {
                    return FacilitySpriteRenderer.transform;
                }

                return null;
            }
        }

        public bool FlipX
        {
            get
            {
                bool flipX = SelfFlipX;
                if (ParentFacility != null)
                {
                    // XOR with the parent's resolved flip, so a flipped facility inside a flipped
                    // parent renders unflipped.
                    flipX ^= ParentFacility.FlipX;
                }
                return flipX;
            }
        }

        public float ColorMultiFinal
        {
            get
            {
                // Multiplied along the chain and clamped at each level. For example, with own 0.8,
                // parent 0.5 and region 1.2, the parent gives clamp(0.5*1.2)=0.6 and the result is
                // 0.48. The region counts only for the topmost facility, because children receive
                // it through their parent.
                float color = ColorMultiIntensity;
                if (ParentFacility != null)
                {
                    color*=ParentFacility.ColorMultiFinal;
                }
                else if (ParentRegion != null)
                {
                    color *= ParentRegion.ColorMultiFinal;
                }
                return Mathf.Clamp01(color);
            }
        }

        public float ColorAddFinal
        {
            get
            {
                // Additive factors are summed rather than multiplied. The topmost facility adds
                // the region's raw ColorAddIntensity, and the sum is clamped to 0..1.
                float color = ColorAddIntensity;
                if (ParentFacility != null)
                {
                    color+= ParentFacility.ColorAddFinal;
                }
                else if (ParentRegion != null)
                {
                    color+=ParentRegion.ColorAddIntensity;
                }
                return Mathf.Clamp01(color);
            }
        }

        public float GrayIntensityFinal
        {
            get
            {
                // Summed like the additive factor; for example, own 0.3 plus parent 0.9 clamps to
                // 1.
                float gray = GrayIntensity;
                if (ParentFacility != null)
                {
                    gray += ParentFacility.GrayIntensityFinal;
                }
                else if (ParentRegion != null)
                {
                    gray += ParentRegion.GrayIntensity;
                }
                return Mathf.Clamp01(gray);
            }
        }

        public float AlphaFinal
        {
            get
            {
                // Multiplied up the chain, so a parent at alpha 0.5 halves every child's alpha.
                float alpha = Alpha;
                if (ParentFacility != null)
                {
                    alpha *= ParentFacility.AlphaFinal;
                }
                else if (ParentRegion != null)
                {
                    alpha *= ParentRegion.Alpha;
                }
                return Mathf.Clamp01(alpha);
            }
        }

        public Color ColorFinal
        {
            get
            {
                // The four factors are packed into the color channels: red carries the multiplier,
                // green the additive value, blue the gray amount, and alpha the alpha.
                float colorMulti = ColorMultiFinal;
                if (!string.IsNullOrEmpty(HighLightFacility))
                {
                    // Case-insensitive substring match against the HighLightFacility filter.
                    // Facilities that do not match keep 20% of their multiplier, so 0.9 becomes
                    // 0.18. A null FacilityName throws here while a filter is set.
                    bool isContain = FacilityName.ToLower().IndexOf(HighLightFacility.ToLower()) != -1;
                    if (!isContain)
                    {
                        colorMulti = ColorMultiFinal * 0.2f;
                    }
                }
                float colorAdd = ColorAddFinal;
                return new Color(colorMulti, colorAdd, GrayIntensityFinal, AlphaFinal);
            }
        }

        public bool IsStaticFacility
        {
            get { return _isStaticFacility; }
            set { _isStaticFacility = value; }
        }

        public string GUID
        {
            get
            {
                // The identity comes from the required UnityReferenceHelper component.
                return RefHelper.GetGUID();
            }
        }

        public string FullGUID
        {
            get
            {
                if (ParentRegion != null)
                {
                    // A composite key of the form "regionGUID:facilityGUID", or empty without a
                    // region. Awake registers gameplay data under this key.
                    return ParentRegion.GUID + ":" + this.GUID;
                }

                return string.Empty;
            }
        }

        public UnityReferenceHelper RefHelper
        {
            get
            {
                if(_refHelper == null)
                {
                    _refHelper = GetComponent<UnityReferenceHelper>();
                }

                return _refHelper;
            }
        }

        public string RepairID
        {
            get
            {
                // No gameplay data means no repair ID, which makes IsRepairable return false.
                if (GameplayData == null) return string.Empty;
                return GameplayData.RepairID;
            }
        }
        

        public bool IsClickPop
        {
            get
            {
                if (GameplayData == null) return false;
                return GameplayData.IsClickPop;
            }
        }

        public bool IsBeforeParentFacility()
        {
            return ParentFacility != null && IsOnlyBeforeParent;
        }

        public void SetPositionBeforeParent()
        {
            if (IsBeforeParentFacility())
            {
                Vector3 ePos = transform.localPosition;
                // Places the facility slightly in front of its parent in local z according to
                // sibling order. For example, sibling index 2 gives z = -0.015, and later siblings
                // sit further toward negative z.
                ePos.z = (transform.GetSiblingIndex() + 1)*-0.005f;
                transform.localPosition = ePos;
            }
        }

        public void ReloadLightSprite()
        {
            // The light child is created on demand on the RenderTexture layer at the facility's
            // origin, and the named sprite is then loaded into it. An empty name destroys any
            // existing light child.
            if (!string.IsNullOrEmpty(LightSpriteName))
            {
                if (LightSpriteRenderer == null)
                {
                    GameObject goRenderer = new GameObject("LightSpriteRenderer");
                    LightSpriteRenderer = goRenderer.AddMissingComponent<SpriteRenderer>();
                    LightSpriteRenderer.transform.parent = transform;
                    LightSpriteRenderer.transform.localPosition = Vector3.zero;
                    LightSpriteRenderer.transform.localScale = Vector3.one;
                    goRenderer.layer = LayerMask.NameToLayer("RenderTexture");
                }
                Singleton<RegionManager>.Instance.SpriteManager.LoadSprite(LightSpriteRenderer, "en_light", LightSpriteName, "SpriteRevSub");
            }
            else if(LightSpriteRenderer != null)
            {
                Destroy(LightSpriteRenderer.gameObject);
                LightSpriteRenderer = null;
            }
        }

        /// <summary>
        /// 刷新颜色
        /// </summary>
        public void RefreshColor()
        {
            RefreshColor(true);
        }

        public void RefreshColor(bool isIncludeChildren)
        {
            if (isIncludeChildren)
            {
                // GetComponentsInChildren includes this facility, so the loop refreshes this
                // facility and every descendant individually with isIncludeChildren set to false.
                Facility[] childPerson = GetComponentsInChildren<Facility>();

                foreach (Facility f in childPerson)
                {
                    f.RefreshColor(false);
                }

                return;
            }
            // Parents are resolved again first so that the inherited factors reflect the current
            // hierarchy.
            FindParentRegion();
            FindParentFacility();
            Color curColor = ColorFinal;
            // Renderers are touched only when the packed color has changed since the last refresh.
            if (_currentColor != curColor)
            {
                _currentColor = curColor;
                if (FacilitySpriteRenderer != null)
                {
                    FacilitySpriteRenderer.color = _currentColor;
                }

                if (FacilityImage != null)
                {
                    FacilityImage.color = _currentColor;
                }

                if (!Application.isPlaying)
                {
                    //编辑器模式下会变设施的materialforrender，需要刷一下
                    if (FacilityImage != null)
                    {
                        FacilityImage.gameObject.SetActive(false);
                        FacilityImage.gameObject.SetActive(true);
                    }
                }

                if (_modelMaterial != null)
                {
                    // Models and Spine meshes get a plain white tint scaled by the multiplier,
                    // with alpha 1. Their transparency goes through the material's _Alpha float,
                    // using this facility's own Alpha rather than AlphaFinal.
                    Color color = Color.white * ColorMultiFinal;
                    color.a = 1;
                    _modelMaterial.SetColor("_Color", color);
                    _modelMaterial.SetFloat("_Alpha", this.Alpha);
                    if (GoFacilityModel != null)
                    {
                        // The model must contain a SkinnedMeshRenderer; the material instance is
                        // reassigned on every change.
                        GoFacilityModel.GetComponentInChildren<SkinnedMeshRenderer>().material = _modelMaterial;
                    }
                    if (FacilitySpine != null)
                    {
                        FacilitySpine.GetComponentInChildren<MeshRenderer>().material = _modelMaterial;
                    }
                }
                if (LightSpriteRenderer != null)
                {
                    // The light sprite keeps its own color and follows only this facility's own
                    // Alpha.
                    Color color = LightSpriteRenderer.color;
                    color.a = this.Alpha;
                    LightSpriteRenderer.color = color;
                }
            }
        }

        /// <summary>
        /// 显示表现形式
        /// </summary>
        /// <param name="drawType"></param>
        public void SetDrawType(DrawType drawType)
        {
            // Only the sprite and image objects are toggled here. Model, Spine and effect objects
            // are created or destroyed by LoadSprite.
            this.FacilityDrawType = drawType;
            if (FacilitySpriteRenderer)
            {
                FacilitySpriteRenderer.gameObject.SetActive(this.FacilityDrawType == DrawType.Atlas || this.FacilityDrawType == DrawType.Texture);
            }

            if (FacilityImage)
            {
                FacilityImage.gameObject.SetActive(this.FacilityDrawType == DrawType.Atlas || this.FacilityDrawType == DrawType.Texture);
            }
        }

        public void OnFlipChanged()
        {
            if (FacilitySpriteRenderer != null)
            {
                FacilitySpriteRenderer.flipX = FlipX;
            }

            // Mirrors the vertex offsets about the facility's x origin. Running this twice
            // restores them, so it must run exactly once per actual flip change.
            Vector3 tmp = LeftVec;
            tmp.x = -tmp.x;
            LeftVec = tmp;

            tmp = RightVec;
            tmp.x = -tmp.x;
            RightVec = tmp;

            // Child grids re-sort for the new orientation.
            FacilityGrid[] fgArr = GetComponentsInChildren<FacilityGrid>();
            foreach (FacilityGrid fg in fgArr)
            {
                fg.ResortInEditor();                
            }

            if (FacilityImage != null)
            {
                // Wall-layer Images carry a baked rotation, so flipping swaps to the mirrored
                // rotation instead of setting flipX.
                switch (DrawLayer)
                {
                    case Layer.Wall:
                    case Layer.WallFront:
                    case Layer.WallPaper:
                        if (!FlipX)
                        {
                            FacilityImage.transform.localEulerAngles = WallSquareRotation;
                        }
                        else
                        {
                            FacilityImage.transform.localEulerAngles = WallSquareRotationFlipX;
                        }
                        break;
                }
            }
        }

        public bool IsNeedRegionSort()
        {
            // These facilities are excluded from region sorting: those with their own Canvas,
            // those pinned before their parent, non-adornment facilities inside a grid (checked
            // after the grid is resolved again), and those that draw nothing and have no collider.
            FindParentFacilityGrid();
            Canvas tmpCanvas = GetComponent<Canvas>();
            if (tmpCanvas != null)
            {
                return false;
            }
            if (this.IsBeforeParentFacility())
            {
                return false;
            }
            if (ParentFacilityGrid != null && DrawLayer != Layer.Adornment)
            {
                return false;
            }
            if (FacilityDrawType == DrawType.None && HitCollider == null)
            {
                return false;
            }
            return true;
        }

        #region 临时存储

        /// <summary>
        /// 保存当前Transform数据
        /// </summary>
        public void SaveTransformData()
        {
            // A pending snapshot wins; call LoadTransformData first to take a new one.
            if (_transformSaved)
            {
                return;
            }
            _saveLocalPosition = transform.localPosition;
            _saveLocalScale = transform.localScale;
            _saveLocalEulerAngles = transform.localEulerAngles;
            _saveParent = transform.parent;
            _saveSiblingIndex = transform.GetSiblingIndex();
            _saveName = gameObject.name;
            _transformSaved = true;
        }

        /// <summary>
        /// 载入当前Transform数据
        /// </summary>
        public void LoadTransformData()
        {
            if (!_transformSaved)
            {
                return;
            }
            // The parent is restored before the local values so that they are read in the original
            // parent's space, and the sibling index puts the object back in its old order.
            transform.SetParent(_saveParent);
            transform.localPosition = _saveLocalPosition;
            transform.localScale = _saveLocalScale;
            transform.localEulerAngles = _saveLocalEulerAngles;
            transform.SetSiblingIndex(_saveSiblingIndex);
            gameObject.name = _saveName;
            _transformSaved = false;
        }

        #endregion
        public Vector3 FindClickPopPos()
        {
            // Picks the bottom center of the collider's points: x is the midpoint of the minimum
            // and maximum x, and y is the lowest y. For example, points (-1,0), (3,2) and (1,-1)
            // give (1,-1). The collider offset and world position are added without rotation or
            // scale, and with no collider points the vertex center is used.
            if (HitCollider != null && HitCollider.points.Length > 0)
            {
                float maxX = float.MinValue;
                float minX = float.MaxValue;
                Vector2 resX = Vector2.zero;
                resX.y = float.MaxValue;
                for (int i = 0; i < HitCollider.points.Length; i++)
                {
                    if (HitCollider.points[i].y < resX.y)
                    {
                        resX.y = HitCollider.points[i].y;
                    }
                    if (HitCollider.points[i].x < minX)
                    {
                        minX = HitCollider.points[i].x;
                    }
                    if (HitCollider.points[i].x > maxX)
                    {
                        maxX = HitCollider.points[i].x;
                    }
                }
                resX.x = (maxX + minX)/2;
                return (Vector3)(resX + HitCollider.offset) + transform.position;
            }
            return CenterWorldPos;
        }

        /// <summary>
        /// Only repairable facilities change index. The index then goes to this facility and to
        /// every descendant, with descendants flagged as sub-facilities.
        /// </summary>
        public void SetDrawIndex(int index)
        {
            if (IsRepairable())
            {
                Facility[] facilityInChildren = GetComponentsInChildren<Facility>();
                for (int i = 0; i < facilityInChildren.Length; i++)
                {
                    facilityInChildren[i].SetDrawIndexLogic(index, facilityInChildren[i] != this);
                }
            }
        }

        /// <summary>
        /// 设置当前SpriteNameb升级
        /// </summary>
        /// <param name="index"></param>
        public void SetDrawIndexLogic(int index,bool isSubFacility)
        {
            _currentSpriteIndex = index;

            bool check = true;

            if (GameplayData == null)
            {
                GameplayData = new FacilityGameplayData();
            }

            if (check)
            {
                // The root facility is always renamed. A sub-facility is renamed only when it is
                // not repairable itself, so sub-facilities with their own repair ID keep their own
                // index.
                if (!isSubFacility || !IsRepairable())
                {
                    // Only names ending in _0 to _3 are switched; any other name is left
                    // unchanged.
                    if (SpriteName.EndsWith("_0") || SpriteName.EndsWith("_1") || SpriteName.EndsWith("_2") || SpriteName.EndsWith("_3"))
                    {
                        if (string.IsNullOrEmpty(_spriteNamePrefix))
                        {
                            // The prefix and initial index are taken only once. For example,
                            // "lamp_3" stores the prefix "lamp_" and initial index 3, and index 1
                            // later yields "lamp_1".
                            _spriteNamePrefix = SpriteName.Substring(0, SpriteName.Length - 1);
                            _initSpriteIndex = int.Parse(SpriteName.Substring(SpriteName.Length - 1));
                        }
                        SpriteName = string.Format("{0}{1}", _spriteNamePrefix, _currentSpriteIndex);
                        // Reloading goes through the parameterless LoadSprite with the new name.
                        LoadSprite();
                    }
                }
            }
        }

        public void SetAsNew()
        {
            // A trash facility (index 0) becomes version 1; any other facility keeps its index.
            if (_currentSpriteIndex == 0)
            {
                SetDrawIndex(1);
            }
        }

        public void Reset()
        {
            // The prefix is cached here as well, because Reset may run before any index change.
            // The name is assumed to end in a digit.
            if (IsRepairable() && string.IsNullOrEmpty(_spriteNamePrefix))
            {
                _spriteNamePrefix = SpriteName.Substring(0, SpriteName.Length - 1);
                _initSpriteIndex = int.Parse(SpriteName.Substring(SpriteName.Length - 1));
            }
            // Returns to the index the sprite name originally had. SetDrawIndex ignores this for
            // non-repairable facilities.
            SetDrawIndex(_initSpriteIndex);

            gameObject.SetActive(true);
            SetVisible(true, true);
            // Making the facility visible re-enables the sprite object, so it is hidden again here
            // when the facility draws nothing.
            if (FacilityDrawType == DrawType.None && TransSprite != null)
            {
                TransSprite.gameObject.SetActive(false);
            }

            if (GameplayData == null)
            {
                GameplayData = new FacilityGameplayData();
            }
            GameplayData.InteractScreenplayList.Clear();
            // Drops all Enable references and turns the component off, so any fade or blink in
            // progress stops updating.
            _enableCount = 0;
            enabled = false;
        }

        public void LoadSprite()
        {
            string spriteName = SpriteName;
            // Clearing SpriteName first makes the equality check in the two-argument overload
            // fail, so a Texture facility always reloads when called from here.
            SpriteName = null;
            LoadSprite(AtlasName, spriteName);
        }
        /// <summary>
        /// 资源加载
        /// </summary>
        public void LoadSprite(string atlasName, string spriteName)
        {
            bool reloadTexture = true;
            // Only the Texture case honors this flag; atlas sprites reload on every call.
            if (AtlasName == atlasName && SpriteName == spriteName)
            {
                reloadTexture = false;
            }

            this.AtlasName = atlasName;
            this.SpriteName = spriteName;

            // Any previously created model, Spine object and effect are released before the new
            // visual is built, whatever the draw type.
            if (GoFacilityModel != null)
            {
                Destroy(GoFacilityModel);
                GoFacilityModel = null;

                _animator = null;
                _modelMaterial = null;
            }
            if (FacilitySpine != null)
            {
                Destroy(FacilitySpine.gameObject);
                FacilitySpine = null;
            }
            if (FacilityFx != null)
            {
                FacilityFx.Dispose();
                FacilityFx = null;
            }

            switch (FacilityDrawType)
            {
                case DrawType.Atlas:
                    if (FacilitySpriteRenderer != null)
                    {
                        Singleton<RegionManager>.EditorInstance.SpriteManager.LoadSprite(FacilitySpriteRenderer, atlasName, spriteName);
                    }
                    else
                    {
                        Singleton<RegionManager>.EditorInstance.SpriteManager.LoadSprite(FacilityImage, atlasName, spriteName);
                    }
                    break;
                case DrawType.Texture:
                    if (!reloadTexture)
                    {
                        break;
                    }
                    if (FacilitySpriteRenderer != null)
                    {
                        Singleton<RegionManager>.EditorInstance.SpriteManager.LoadTexture(FacilitySpriteRenderer, spriteName);
                    }
                    else
                    {
                        Singleton<RegionManager>.EditorInstance.SpriteManager.LoadTexture(FacilityImage, spriteName);
                    }
                    break;
                case DrawType.Model:
                    // Models sit under a DegreeWrapper child tilted -26.4 degrees on X, which is
                    // found by name or created once. The model itself gets the ModelDegree yaw and
                    // a uniform scale of 5.
                    if (_transModelDegreeWrapper == null)
                    {
                        _transModelDegreeWrapper = transform.Find("DegreeWrapper");
                    }
                    if (_transModelDegreeWrapper == null)
                    {
                        _transModelDegreeWrapper = new GameObject("DegreeWrapper").transform;
                        _transModelDegreeWrapper.parent = transform;
                        _transModelDegreeWrapper.localPosition = Vector3.zero;
                        _transModelDegreeWrapper.localEulerAngles = new Vector3(-26.4f, 0, 0);
                        _transModelDegreeWrapper.localScale = Vector3.one;
                    }
                    GoFacilityModel = Singleton<RegionManager>.EditorInstance.SpriteManager.LoadModel(spriteName);
                    GoFacilityModel.transform.parent = _transModelDegreeWrapper;
                    GoFacilityModel.transform.localPosition = Vector3.zero;
                    GoFacilityModel.transform.localEulerAngles = new Vector3(0, ModelDegree, 0);
                    GoFacilityModel.transform.localScale = Vector3.one*5;

                    // The animator is posed on the first idle frame and then disabled, and
                    // UpdateAnimator and PlayAnimation advance it manually afterwards. The loaded
                    // model must have an Animator and a SkinnedMeshRenderer.
                    _animator = GoFacilityModel.GetComponent<Animator>();
                    _animator.Play("idle", 0, 0);
                    _animator.Update(0f);
                    _animator.enabled = false;
                    // Reading .material creates a per-renderer instance, which RefreshColor later
                    // tints.
                    _modelMaterial = GoFacilityModel.GetComponentInChildren<SkinnedMeshRenderer>().material;

                    ApplyModelDegree();

                    GoFacilityModel.gameObject.SetActive(IsVisible);
                    break;
                case DrawType.Spine:
                    // Spine objects are parented directly to the facility without the wrapper,
                    // start with the stored AnimationName, and follow IsVisible.
                    FacilitySpine = Singleton<RegionManager>.EditorInstance.SpriteManager.LoadSpine(spriteName);
                    FacilitySpine.transform.parent = transform;
                    FacilitySpine.transform.localPosition = Vector3.zero;
                    FacilitySpine.transform.localEulerAngles = new Vector3(0, 0, 0);
                    FacilitySpine.AnimationName = AnimationName;
                    FacilitySpine.gameObject.SetActive(IsVisible);
                    _modelMaterial = FacilitySpine.GetComponentInChildren<MeshRenderer>().material;
                    FacilitySpine.gameObject.SetActive(IsVisible);
                    break;
                case DrawType.Fx:
                    // In play mode the effect comes from FxManager. In the editor the prefab is
                    // instantiated directly and given an FxObject so it can be disposed the same
                    // way. Both paths use SpriteName, which this overload has just set.
                    if (Application.isPlaying)
                    {
                        FacilityFx = FxManager.Instance.ShowFx(SpriteName, transform.position);
                        if (FacilityFx != null)
                        {
                            FacilityFx.transform.parent = transform;
                            FacilityFx.transform.localPosition = Vector3.zero;
                            FacilityFx.transform.localScale = Vector3.one;
                        }
                    }
                    else
                    {
                        GameObject fxPrefab = FxManager.Instance.LoadPrefab(SpriteName);
                        if (fxPrefab != null)
                        {
                            Transform fxInstance = Instantiate(fxPrefab.transform).transform;
                            fxInstance.transform.parent = transform;
                            fxInstance.transform.localPosition = Vector3.zero;
                            fxInstance.transform.localScale = Vector3.one;

                            FacilityFx = fxInstance.gameObject.AddMissingComponent<FxObject>();
                        }
                    }
                    break;
            }
        }

        public void ApplyModelDegree()
        {
            if (GoFacilityModel != null)
            {
                GoFacilityModel.transform.localEulerAngles = new Vector3(0, ModelDegree, 0);
            }
        }

        /// <summary>
        /// Snaps the model back to the first idle frame without re-enabling its animator.
        /// </summary>
        public void ModelIdleReset()
        {
            if (GoFacilityModel != null)
            {
                Animator animator = GoFacilityModel.GetComponent<Animator>();
                animator.Play("idle", 0, 0);
                animator.Update(0f);
            }
        }

        public void StartChooseBlink()
        {
            // Enables every facility in the subtree, and StopChooseBlink disables them the same
            // way, which keeps the counters balanced. Each nested facility's Enable also walks its
            // own subtree, so deeper facilities collect one count per enclosing facility.
            _blinkTime = 0f;
            _isChooseBlink = true;
            Facility[] childPerson = GetComponentsInChildren<Facility>();
            foreach (Facility f in childPerson)
            {
                f.Enable();
            }
        }

        public void StopChooseBlink()
        {
            // Acts only while a blink is running, so the Disable calls never outnumber the Enable
            // calls from StartChooseBlink.
            if (_isChooseBlink)
            {
                _blinkTime = 0f;
                _isChooseBlink = false;
                // Clears the additive pulse and pushes the restored color to the subtree.
                ColorAddIntensity = 0f;
                Facility[] childPerson = GetComponentsInChildren<Facility>();
                foreach (Facility f in childPerson)
                {
                    f.Disable();
                }
                RefreshColor();
            }
        }

        /// <summary>
        /// 是否可以弹出
        /// </summary>
        public void DoClickPop()
        {
            // Any held construct effect is removed before the pop is requested.
            RemoveManulConstructFx();
            if (IsClickPop)
            {
                Singleton<RegionManager>.Instance.DoClickPop(this);
            }
        }

        /// <summary>
        /// 触发修理，无后续脚本
        /// </summary>
        public void TriggerRepairSelect(string screenplayName)
        {
            // The shared empty list is cleared in case a caller added to it.
            EmptyRepairFacilityList.Clear();
            TriggerRepairSelect(screenplayName, EmptyRepairFacilityList,null);
        }

        /// <summary>
        /// 触发修理，extraFailityList可以定义额外修理设施
        /// </summary>
        public void TriggerRepairSelect(string screenplayName, List<Facility> extraFailityList, Action<bool> onRepairComplete)
        {
            // A non-repairable facility only shows a warning at the mouse's world position.
            if (!IsRepairable())
            {
                Vector3 p = Singleton<ConstructManager>.Instance.ScreenToWorld(Input.mousePosition);
                Singleton<ConstructManager>.Instance.PanelConstructShowWarning("warning_facility_cant_change",p);
                return;
            }
            RemoveManulConstructFx();

            RepairFacilityList.Clear();

            RepairIdUsed.Clear();
            // The facility's own repair ID is expanded first through the editor lookup, which
            // fills the scratch list.
            RepairIdUsed.Add(RepairID);
            Singleton<FacilityGameplayEditor>.Instance.GetFacilitysByRepairID(RepairID, RepairFacilityListTmp);
            for (int i = 0; i < RepairFacilityListTmp.Count; i++)
            {
                RepairFacilityList.Add(RepairFacilityListTmp[i]);
            }
            for (int i = 0; i < extraFailityList.Count; i++)
            {
                // A repairable extra facility expands to its whole repair group unless that ID has
                // already been expanded. Non-repairable extras are added as they are, without
                // deduplication.
                if (extraFailityList[i].IsRepairable())
                {
                    if (RepairIdUsed.Contains(extraFailityList[i].RepairID))
                    {
                        continue;
                    }
                    RepairIdUsed.Add(extraFailityList[i].RepairID);
                    Singleton<FacilityGameplayEditor>.Instance.GetFacilitysByRepairID(extraFailityList[i].RepairID, RepairFacilityListTmp);
                    for (int j = 0; j < RepairFacilityListTmp.Count; j++)
                    {
                        RepairFacilityList.Add(RepairFacilityListTmp[j]);
                    }
                }
                else
                {
                    RepairFacilityList.Add(extraFailityList[i]);
                }
            }

            // RepairManager receives the shared static list, which the next TriggerRepairSelect
            // call clears.
            SimpleSingleton<RepairManager>.Instance.ShowRepair(RepairFacilityList, RepairID, screenplayName,onRepairComplete);
        }

        /// <summary>
        /// 是否可修理
        /// </summary>
        public bool IsRepairable()
        {
            // ParentRegion must be set whenever a repair ID exists. An empty ID short-circuits
            // before the region is read.
            return !string.IsNullOrEmpty(RepairID) && ParentRegion.IsUnlocked;
        }

        /// <summary>
        /// 返回当前或者父设施可以修理的设施
        /// </summary>
        public Facility FindFacilityRepairable()
        {
            // Walks up the ParentFacility links to the first facility with a repair ID, and
            // returns null when none has one.
            Facility fac = this;
            while (fac != null)
            {
                if (!string.IsNullOrEmpty(fac.RepairID))
                {
                    break;
                }
                fac = fac.ParentFacility;
            }
            return fac;
        }

        public void SetVisible(bool pIsVisible, bool isImmediate)
        {
            SetVisible(pIsVisible, isImmediate, 1f);
        }

        /// <summary>
        /// Affects only this facility, not its children.
        /// </summary>
        public void SetVisibleSelf(bool pIsVisible, bool isImmediate)
        {
            SetVisibleSingle(pIsVisible,isImmediate,1);
        }

        public void SetVisible(bool pIsVisible, bool isImmediate, float updateScale)
        {
            // Applies to this facility and to each descendant.
            Facility[] facs = GetComponentsInChildren<Facility>();
            foreach (Facility f in facs)
            {
                f.SetVisibleSingle(pIsVisible, isImmediate, updateScale);
            }
        }

        public void SetVisibleSingle(bool pIsVisible, bool isImmediate, float updateScale)
        {
            //直接调用自己的动画不会生效，一定要激活自己的动画才能生效
            gameObject.SetActive(true);
            // In play mode a request for the current state is ignored; in the editor it is always
            // applied again.
            if (IsVisible == pIsVisible && Application.isPlaying)
            {
                return;
            }

            if (gameObject.name == "Facility_en_livingroom_dangao")
            {
                Debug.LogWarning("Facility_en_livingroom_dangao SetVisibleSingle : " + pIsVisible);
            }

            IsVisible = pIsVisible;
            if (isImmediate)
            {
                // Sprite and image objects are shown only for the Atlas and Texture draw types,
                // but they are hidden for every draw type.
                if (((FacilityDrawType == DrawType.Atlas || FacilityDrawType == DrawType.Texture) && IsVisible) || !IsVisible)
                {
                    if (FacilityImage != null)
                    {
                        FacilityImage.gameObject.SetActive(IsVisible);
                    }

                    if (FacilitySpriteRenderer != null)
                    {
                        FacilitySpriteRenderer.gameObject.SetActive(IsVisible);
                    }
                }
                
                if (GoFacilityModel != null)
                {
                    GoFacilityModel.gameObject.SetActive(IsVisible);
                }

                if (FacilitySpine != null)
                {
                    FacilitySpine.gameObject.SetActive(IsVisible);

                }
                if (LightSpriteRenderer != null)
                {
                    LightSpriteRenderer.gameObject.SetActive(IsVisible);
                }
                // An immediate change jumps Alpha straight to 0 or 1. A fade already in progress
                // then ends on its next update, because it has already reached its target.
                Alpha = IsVisible ? 1 : 0;
                RefreshColor(true);
            }
            else
            {
                // The first non-immediate call starts the fade from the opposite end (0 when
                // showing, 1 when hiding) and takes one Enable reference. A call during a running
                // fade only changes the direction and continues from the current alpha, so the
                // reference is never taken twice. A zero or negative speed scale falls back to 1.
                if (!_isVisibleUpdate)
                {
                    Alpha = IsVisible ? 0 : 1;
                    Enable();
                    _isVisibleUpdate = true;
                    if (updateScale <= 0)
                    {
                        updateScale = 1;
                    }
                    _visibleUpdateScale = updateScale;
                }
                // Showing activates the visuals at once so the fade-in can be seen; hiding leaves
                // them active until UpdateVisible reaches 0.
                if (IsVisible)
                {
                    if (((FacilityDrawType == DrawType.Atlas || FacilityDrawType == DrawType.Texture) && IsVisible) || !IsVisible)
                    {
                        if (FacilityImage != null)
                        {
                            FacilityImage.gameObject.SetActive(true);
                        }

                        if (FacilitySpriteRenderer != null)
                        {
                            FacilitySpriteRenderer.gameObject.SetActive(true);
                        }
                    }

                    if (GoFacilityModel != null)
                    {
                        GoFacilityModel.gameObject.SetActive(true);
                    }

                    if (LightSpriteRenderer != null)
                    {
                        LightSpriteRenderer.gameObject.SetActive(true);
                    }
                    if (FacilitySpine != null)
                    {
                        FacilitySpine.gameObject.SetActive(true);
                    }
                }
            }
            // The collider follows the requested state immediately, even while a fade is running.
            if (HitCollider != null)
            {
                HitCollider.enabled = pIsVisible;
            }
        }

        private void UpdateVisible()
        {
            if (_isVisibleUpdate)
            {
                float targetAlpha = IsVisible ? 1 : 0;
                // An exponential approach: at 60 frames per second and scale 1, each frame closes
                // about a sixth of the remaining gap, and once within 0.01 the alpha snaps to the
                // target.
                Alpha = Mathf.Lerp(Alpha, targetAlpha, 10*Time.deltaTime * _visibleUpdateScale);

                if (Mathf.Abs(targetAlpha - Alpha) < 0.01f)
                {
                    Alpha = targetAlpha;
                    _isVisibleUpdate = false;
                    _visibleUpdateScale = 1;
                    // Hidden visuals are deactivated only at this point, after the fade-out has
                    // finished.
                    if (!IsVisible)
                    {
                        if (FacilitySpriteRenderer != null)
                        {
                            FacilitySpriteRenderer.gameObject.SetActive(false);
                        }
                        if (FacilityImage != null)
                        {
                            FacilityImage.gameObject.SetActive(false);
                        }
                        if (GoFacilityModel != null)
                        {
                            GoFacilityModel.gameObject.SetActive(false);
                        }
                        if (LightSpriteRenderer != null)
                        {
                            LightSpriteRenderer.gameObject.SetActive(false);
                        }
                        if (FacilitySpine != null)
                        {
                            FacilitySpine.gameObject.SetActive(false);
                        }
                    }
                    // Releases the reference taken when the fade started.
                    Disable();
                }
            }
        }

        public int EnableCount
        {
            get { return _enableCount; }
        }

        /// <summary>
        /// Each facility in the subtree, including this one, gets one reference.
        /// </summary>
        public void Enable()
        {
            Facility[] childFacility = GetComponentsInChildren<Facility>();
            foreach (Facility f in childFacility)
            {
                f.EnableLogic();
            }
        }

        public void Disable()
        {
            Facility[] childFacility = GetComponentsInChildren<Facility>();
            foreach (Facility f in childFacility)
            {
                f.DisableLogic();
            }
        }

        //单个的Enable
        public void EnableLogic()
        {
            // The count can go negative through extra DisableLogic calls, and the component then
            // needs as many EnableLogic calls to switch back on.
            _enableCount++;
            if (!enabled && _enableCount > 0)
            {
                enabled = true;
            }
        }

        //单个的Disable
        public void DisableLogic()
        {
            _enableCount--;
            if (enabled && _enableCount <= 0)
            {
                enabled = false;
            }
        }
        /// <summary>
        /// 依附物加载全部资源
        /// </summary>
        public void DoWhileRegionLoad()
        {
        }

        #region 排序，FacilityGrid 和  Facility 都可以用

        private static int SortFacilityCompare(Facility x, Facility y)
        {
            // A higher TempZ sorts first. The difference is scaled by 10000 and truncated, so
            // values closer than 0.0001 compare equal. For example, 1.5 against 1.2 gives -3000
            // and puts the 1.5 facility first.
            return -(int)((x.TempZ - y.TempZ) * 10000);
        }

        private List<Facility> _facilitySortInCanvas = new List<Facility>();
        private List<Transform> _facilityNoSortInCanvas=new List<Transform>();
        /// <summary>
        /// Reorders direct children only. Facilities with a TempZ are sorted and given z = index *
        /// -0.1 with a matching sibling order, and the remaining children follow. For example,
        /// three sorted children and two others get z values 0, -0.1 and -0.2, then -0.3 and -0.4.
        /// </summary>
        public void SortInCanvas(bool isDebug = false)
        {
            _facilitySortInCanvas.Clear();
            _facilityNoSortInCanvas.Clear();
            for (int i = 0; i < transform.childCount; i++)
            {
                Facility f = transform.GetChild(i).GetComponent<Facility>();
                // Children with a NaN TempZ (never positioned) and non-facility children go to the
                // tail in their current order.
                if (f != null && !float.IsNaN(f.TempZ))
                {
                    _facilitySortInCanvas.Add(f);
                }
                else
                {
                    _facilityNoSortInCanvas.Add(transform.GetChild(i));
                }
            }


            _facilitySortInCanvas.Sort(delegate(Facility x, Facility y)
            {
                return SortFacilityCompare(x, y);
            });

            for (int i = 0; i < _facilitySortInCanvas.Count; i++)
            {
                if (isDebug)
                {
                    Debug.LogWarning("_facilitySortInCanvas[" + i + "] = " + _facilitySortInCanvas[i].TempZ);
                }
                Vector3 p = _facilitySortInCanvas[i].transform.localPosition;
                p.z = i * -0.1f;
                _facilitySortInCanvas[i].transform.localPosition = p;
                _facilitySortInCanvas[i].transform.SetSiblingIndex(i);
            }

            for (int i = 0; i < _facilityNoSortInCanvas.Count; i++)
            {
                Vector3 p = _facilityNoSortInCanvas[i].transform.localPosition;
                p.z = (_facilitySortInCanvas.Count + i) * -0.1f;
                _facilityNoSortInCanvas[i].transform.localPosition = p;
                _facilityNoSortInCanvas[i].transform.SetSiblingIndex(_facilitySortInCanvas.Count + i);
            }
        }

        #endregion

        #region Mask And UGUI

        /// <summary>
        /// 渲染层级是否可以使用方片
        /// </summary>
        public bool IsUseSquareImageFinal
        {
            get
            {
                // Square images are honored only on the Ground, Carpet, Wall and WallFront layers.
                return (DrawLayer == Layer.Ground || DrawLayer == Layer.Carpet || DrawLayer == Layer.Wall || DrawLayer == Layer.WallFront) && IsUseSquareImage;
            }
        }

        /// <summary>
        /// Replaces the SpriteRenderer with a filled Image on the same object, copying its
        /// material, sprite and color so that fill-based masks can apply. The renderer is destroyed
        /// immediately.
        /// </summary>
        public void SetUseSquareImage()
        {
            if (FacilitySpriteRenderer != null)
            {
                FacilityImage = FacilitySpriteRenderer.gameObject.AddComponent<Image>();
                FacilityImage.material = FacilitySpriteRenderer.sharedMaterial;
                FacilityImage.sprite = FacilitySpriteRenderer.sprite;
                FacilityImage.color = FacilitySpriteRenderer.color;

                FacilityImage.type = Image.Type.Filled;
                FacilityImage.fillMethod = Image.FillMethod.Horizontal;
                FacilityImage.fillAmount = 1;
                DestroyImmediate(FacilitySpriteRenderer);
                FacilitySpriteRenderer = null;

                // Ground and carpet layers get the fixed ground rotation, and wall layers pick the
                // normal or mirrored wall rotation according to FlipX. Other layers keep their
                // current rotation.
                switch (DrawLayer)
                {
                    case Layer.Ground:
                    case Layer.Carpet:
                        FacilityImage.transform.localEulerAngles = GroundSquareRotation;
                        break;
                    case Layer.Wall:
                    case Layer.WallPaper:
                    case Layer.WallFront:
                        if (!FlipX)
                        {
                            FacilityImage.transform.localEulerAngles = WallSquareRotation;
                        }
                        else
                        {
                            FacilityImage.transform.localEulerAngles = WallSquareRotationFlipX;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The reverse conversion: the CanvasRenderer that came with the Image is removed as well,
        /// the rotation is cleared, and flipping returns to SpriteRenderer.flipX.
        /// </summary>
        public void SetNotUseSquareImage()
        {
            if (FacilityImage != null)
            {
                CanvasRenderer canvasRender = FacilityImage.GetComponent<CanvasRenderer>();
                FacilitySpriteRenderer = FacilityImage.gameObject.AddComponent<SpriteRenderer>();
                FacilitySpriteRenderer.sharedMaterial = FacilityImage.material;
                FacilitySpriteRenderer.sprite = FacilityImage.sprite;
                FacilitySpriteRenderer.color = FacilityImage.color;
                FacilitySpriteRenderer.drawMode = SpriteDrawMode.Simple;

                DestroyImmediate(FacilityImage);
                DestroyImmediate(canvasRender);
                FacilityImage = null;
                
                FacilitySpriteRenderer.transform.localEulerAngles = Vector3.zero;

                FacilitySpriteRenderer.flipX = FlipX;
            }
        }

        public void ApplyMask()
        {
            if (FacilityImage == null)
            {
                return;
            }
            switch (FacilityMaskOrigin)
            {
                case MaskOrigin.Left:
                    FacilityImage.fillMethod = Image.FillMethod.Horizontal;
                    FacilityImage.fillOrigin = (int)Image.OriginHorizontal.Left;
                    break;
                case MaskOrigin.Right:
                    FacilityImage.fillMethod = Image.FillMethod.Horizontal;
                    FacilityImage.fillOrigin = (int)Image.OriginHorizontal.Right;
                    break;
                case MaskOrigin.Top:
                    FacilityImage.fillMethod = Image.FillMethod.Vertical;
                    FacilityImage.fillOrigin = (int)Image.OriginVertical.Top;
                    break;
                case MaskOrigin.Bottom:
                    FacilityImage.fillMethod = Image.FillMethod.Vertical;
                    FacilityImage.fillOrigin = (int)Image.OriginVertical.Bottom;
                    break;
            }
            // A fillAmount of 1 shows everything and 0 shows nothing. In the editor the object is
            // toggled so the change is redrawn.
            FacilityImage.fillAmount = MaskAmount;
            if (!Application.isPlaying)
            {
                FacilityImage.gameObject.SetActive(false);
                FacilityImage.gameObject.SetActive(true);
            }
        }

        private void UpdateMask()
        {
            // This is an exact float comparison, so any change, however small, reapplies the mask.
            if (MaskAmount != MaskAmountSave || FacilityMaskOrigin != FacilityMaskOriginSave)
            {
                ApplyMask();
                MaskAmountSave = MaskAmount;
                FacilityMaskOriginSave = FacilityMaskOrigin;
            }
        }

        /// <summary>
        /// 修复偏差问题
        /// </summary>
        [ContextMenu("修复偏移问题")]
        public void FixRendererOffset()
        {
            Transform trans = null;
            if (FacilityImage != null)
            {
                trans = FacilityImage.transform;
            }
            else if (FacilitySpriteRenderer != null)
            {
                trans = FacilitySpriteRenderer.transform;
            }
            // There is nothing to fix without a sprite or image, or when the facility draws
            // nothing.
            if (trans == null || FacilityDrawType == DrawType.None)
            {
                return;
            }
            if (trans.localPosition != Vector3.zero)
            {
                // The child's local offset is moved onto the facility itself, and the child is
                // reset to zero.
                OffsetAdjust(trans.localPosition);
                trans.localPosition = Vector3.zero;
            }
        }
        /// <summary>
        /// 偏移，并调整碰撞体和设施顶点数据
        /// </summary>
        public void OffsetAdjust(Vector3 offset)
        {
            // The facility moves by the offset in x and y, while the collider paths and both
            // vertex offsets shift back by the same amount, so their world placement stays put.
            // For example, an offset of (0.2,-0.1,0.3) moves the facility by (0.2,-0.1) and every
            // path point by (-0.2,0.1).
            offset.z = 0;
            transform.localPosition += offset;
            if (HitCollider != null)
            {
                for (int i = 0; i < HitCollider.pathCount; i++)
                {
                    Vector2[] path = HitCollider.GetPath(i);
                    for(int j=0;j<path.Length;j++)
                    {
                        path[j] -= (Vector2)offset;
                    }
                    HitCollider.SetPath(i, path);
                }
            }
            
            LeftVec -= offset;
            RightVec -= offset;
        }
        #endregion

        #region ConstructFx

        /// <summary>
        /// The wrapper under which LoadSprite places models.
        /// </summary>
        private Transform _transModelDegreeWrapper;

        public void ShowConstructFx()
        {
            ShowConstructFx(this.ConstructFx);
        }

        public void ShowConstructFx(string fxName)
        {
            ShowConstructFx(fxName,0,null);
        }

        public void ShowConstructFx(string fxName, float delay, Action onComplete)
        {
            // Ignored while an effect is running or when no name is given.
            if (_isInConstructFx || string.IsNullOrEmpty(fxName))
            {
                return;
            }
            RemoveManulConstructFx();

            if (delay > 0)
            {
                // There is one timer per facility GUID, so repeated delayed requests do not stack.
                // The alpha is saved and set to 0 until the effect's animation data takes over.
                string fxTimerName = "FacilityConstructFx_" + this.GUID;
                if (!TimerUtility.Instance.IsTimerExist(fxTimerName))
                {
                    TimerUtility.Instance.AddDelay(fxTimerName, delay, () =>
                    {
                        ShowConstructFxPrivate(fxName,onComplete);
                    },gameObject);
                }

                _alphaFxSave = Alpha;
                Alpha = 0f;
                RefreshColor();
            }
            else
            {
                _alphaFxSave = Alpha;
                ShowConstructFxPrivate(fxName, onComplete);
            }
        }

        /// <summary>
        /// Builds a standalone copy of the effect with a clone of this facility inside, without
        /// moving this facility. The effect is spawned with CreateInstance and scaled like this
        /// facility through its parent, placeholder facilities under ReplaceFacility are removed,
        /// and a clone set to drawIndex takes their place.
        /// </summary>
        public void CreateConstructFx(string fxName, int drawIndex)
        {
            //切换名字
            if (!fxName.EndsWith("_common"))
            {
                // Unless the name ends in _common, its last character is replaced by the draw
                // index; for example, "build_2" with index 0 becomes "build_0".
                fxName = fxName.Substring(0, fxName.Length - 1) + drawIndex;
            }

            _currentConstructFx = FxManager.Instance.CreateInstance("ConstructEffect/" + fxName, transform.position);
            if (_currentConstructFx == null)
            {
                return;
            }

            // Parenting to this facility's parent first lets the scale be copied in the same
            // space. Detaching with worldPositionStays then keeps the resulting world pose.
            _currentConstructFx.transform.SetParent(transform.parent);
            _currentConstructFx.transform.localScale = transform.localScale;
            _currentConstructFx.transform.SetParent(null, true);

            // The effect prefab must contain a ReplaceFacility child.
            Transform fxModule = _currentConstructFx.transform.Find("ReplaceFacility");
            Facility[] destroyList = fxModule.GetComponentsInChildren<Facility>();
            for (int i = 0; i < destroyList.Length; i++)
            {
                if (Application.isPlaying)
                {
                    Destroy(destroyList[i].gameObject);
                }
                else
                {
                    if (destroyList[i] != null && destroyList[i].gameObject)
                    {
                        DestroyImmediate(destroyList[i].gameObject);
                    }
                }
            }

            // Duplicate-GUID checking is turned off while the clone carries copied GUIDs. Each
            // helper in the clone gets a fresh GUID before checking is turned back on.
            UnityReferenceHelper.sIsCheckDuplicateEnabled = false;
            GameObject goFacility = Instantiate(gameObject);
            goFacility.transform.SetParent(fxModule);
            goFacility.transform.localPosition = Vector3.zero;
            goFacility.transform.localScale = Vector3.one;
            goFacility.transform.localEulerAngles = Vector3.zero;
            goFacility.gameObject.name = "FacilityModule";

            Facility f = goFacility.GetComponent<Facility>();
            // SetDrawIndex acts only on a repairable clone. The explicit sub-facility call then
            // updates the clone root when it is not repairable.
            f.SetDrawIndex(drawIndex);
            f.SetDrawIndexLogic(drawIndex, true);
            UnityReferenceHelper[] urfArr = goFacility.GetComponentsInChildren<UnityReferenceHelper>();
            foreach (UnityReferenceHelper urf in urfArr)
            {
                urf.SetGUID(Guid.NewGuid().ToString());
            }
            UnityReferenceHelper.sIsCheckDuplicateEnabled = true;
        }

        private void ShowConstructFxPrivate(string fxName, Action onComplete)
        {
            if (_isInConstructFx || string.IsNullOrEmpty(fxName))
            {
                return;
            }

            //切换名字
            if (Application.isPlaying && !fxName.EndsWith("_common"))
            {
                // In play mode the name's last character becomes the current draw index; for
                // example, "build_2" at index 1 becomes "build_1". Names ending in _common are
                // left unchanged.
                fxName = fxName.Substring(0, fxName.Length - 1) + _currentSpriteIndex.ToString();
            }

            _currentConstructFx = FxManager.Instance.ShowFx("ConstructEffect/" + fxName, transform.position);
            if (_currentConstructFx == null)
            {
                return;
            }
            
            // The effect is parented beside the facility and takes its local scale, so it matches
            // the facility's size in that space.
            _currentConstructFx.transform.SetParent(transform.parent);
            _currentConstructFx.transform.localScale = transform.localScale;

            Transform fxModule = _currentConstructFx.transform.Find("ReplaceFacility");
            // Placeholder facilities inside ReplaceFacility are destroyed so this facility can
            // take their place.
            Facility[] destroyList = fxModule.GetComponentsInChildren<Facility>();
            for (int i = 0; i < destroyList.Length; i++)
            {
                if (Application.isPlaying)
                {
                    Destroy(destroyList[i].gameObject);
                }
                else
                {
                    DestroyImmediate(destroyList[i].gameObject);
                }
            }

            // Restoring any pending snapshot first lets SaveTransformData record the facility's
            // real placement. The lock then keeps FacilityPosition at that spot while the facility
            // is parented into the effect.
            LoadTransformData();
            SaveTransformData();
            SetLockPosition(true);    

            transform.SetParent(fxModule);
            transform.localPosition = Vector3.zero;
            transform.localScale = Vector3.one;
            transform.localEulerAngles = Vector3.zero;
            gameObject.name = "FacilityModule";


            // The FacilityAnimationData on ReplaceFacility drives color and mask each frame
            // through UpdateConstructFx, so the module must carry that component.
            _currentFacilityAnimationData = fxModule.GetComponent<FacilityAnimationData>();
            _currentConstructFx.OnComplete = OnConstructFxComplete;
            _isInConstructFx = true;
            _onConstructFxComplete = onComplete;

            // With DelayReplaceBack set, the effect is not despawned automatically at the end and
            // is kept for RemoveManulConstructFx.
            if (_currentFacilityAnimationData.DelayReplaceBack && Application.isPlaying)
            {
                _currentConstructFx.SetAsManualDespawn();
            }

            for (int i = 0; i < _currentConstructFx.AlphaMaskArray.Length; i++)
            {
                _currentConstructFx.AlphaMaskArray[i].Reset();
            }

            // The Enable reference keeps Update running for the effect until completion or the
            // later manual removal releases it. The first frame of animation values is applied
            // right away.
            Enable();
            UpdateConstructFx();
            RefreshColor();
            UpdateMask();
        }

        private void OnConstructFxComplete()
        {
            // A delayed recovery applies only in play mode; in that case the held effect and its
            // saved alpha are stashed for RemoveManulConstructFx.
            bool delayRecover = _currentFacilityAnimationData.DelayReplaceBack && Application.isPlaying;

            if (delayRecover)
            {
                _manualDespawnConstructFx = _currentConstructFx;
                _alphaFxSaveDelay = _alphaFxSave;
            }

            LoadTransformData();

            // Sprites still using the world-coordinate alpha-mask shader get the regular facility
            // material back.
            SpriteRenderer[] sr = GetComponentsInChildren<SpriteRenderer>();
            for (int i = 0; i < sr.Length; i++)
            {
                if (sr[i].sharedMaterial.shader.name == "Alpha Masked/FacilitySprites Alpha Masked - World Coords")
                {
                    sr[i].sharedMaterial = GameAssetManager.GetMaterial(sr[i].sprite, "Material/MatFacilitySprite");
                }
            }

            _isInConstructFx = false;
            _currentFacilityAnimationData = null;

            // Without a delayed recovery, the alpha is restored and the Enable reference is
            // released now. With a delayed recovery, both wait for RemoveManulConstructFx.
            if (!delayRecover)
            {
                Alpha = _alphaFxSave;
                RefreshColor();
                Disable();
            }

            // The completion callback runs once and is then cleared.
            if (_onConstructFxComplete != null)
            {
                _onConstructFxComplete();
                _onConstructFxComplete = null;
            }
            // The position is unlocked last, after the transform has been restored.
            SetLockPosition(false);
        }

        private void UpdateConstructFx()
        {
            bool isShowing = false;
            bool isManualDespawning = false;

            if (Application.isPlaying)
            {
                // In play mode the values come from the running effect. In the editor, a facility
                // placed directly under a FacilityAnimationData previews that component's values.
                isShowing = _isInConstructFx && _currentFacilityAnimationData != null;
                isManualDespawning = _manualDespawnConstructFx != null;
            }
            else
            {
                if (_currentFacilityAnimationData == null
                    && gameObject != null && transform.parent != null)
                {
                    _currentFacilityAnimationData = transform.parent.GetComponent<FacilityAnimationData>();
                }

                isShowing = _currentFacilityAnimationData != null;
            }

            if (isShowing)
            {
                ColorMultiIntensity = _currentFacilityAnimationData.ColorMulti;
                ColorAddIntensity = _currentFacilityAnimationData.ColorAdd;
                GrayIntensity = _currentFacilityAnimationData.GrayIntensity;
                Alpha = _currentFacilityAnimationData.Alpha;
                FacilityMaskOrigin = _currentFacilityAnimationData.MaskOrigin;
                MaskAmount = _currentFacilityAnimationData.MaskAmount;
            }

            if (isManualDespawning)
            {
                //点击嵌入动画播放完毕后不自动消失,则判断是否有长时间不显示 无引用时 强制销毁
                Vector3 fxScreenPosition = ConstructManager.Instance.WorldToScreen(_manualDespawnConstructFx.transform.position);
                // The removal threshold is half the screen width beyond any edge. For example, on
                // a 1920 by 1080 screen the effect is removed when x < -960 or x > 2880, or when y
                // < -960 or y > 2040.
                float expansion = Screen.width/2;
                //超出边界value宽度
                bool isExceedLeftBorder = fxScreenPosition.x < -expansion;
                bool isExceedDownBorder = fxScreenPosition.y < -expansion;
                bool isExceedRightBorder = fxScreenPosition.x > Screen.width + expansion;
                bool isExceedUpBorder = fxScreenPosition.y > Screen.height + expansion;
                bool isExceedBorder = isExceedLeftBorder || isExceedDownBorder || isExceedRightBorder || isExceedUpBorder;

                if (isExceedBorder)
                {
                    RemoveManulConstructFx();
                }
            }
        }

        /// <summary>
        /// Disposes the held effect, restores the alpha saved for it, and releases the Enable
        /// reference kept since the effect started.
        /// </summary>
        private void RemoveManulConstructFx()
        {
            if (_manualDespawnConstructFx == null)
            {
                return;
            }
            FxManager.Instance.QuickDisposeFx(_manualDespawnConstructFx);
            _manualDespawnConstructFx = null;
            Alpha = _alphaFxSaveDelay;
            RefreshColor();
            Disable();
        }

        #endregion

        #region Interaction

        public bool IsHighlight
        {
            get
            {
                return _isHighlight;
            }
            set
            {
                _isHighlight = value;
            }
        }

        public void AddInteractScreenplay(string name, int state, bool isTemp)
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            if (GameplayData == null)
            {
                GameplayData = new FacilityGameplayData();
            }
            // The int is cast to a TriggerState.
            GameplayData.AddInteractScreenplay(name, (InteractScreenplay.TriggerState)state, isTemp);
        }

        public void RemoveInteractScreenplay(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            // GameplayData must exist here; unlike in AddInteractScreenplay, it is not created on
            // demand.
            GameplayData.RemoveInteractScreenplay(name);
        }
        public bool IsTrash()
        {
            // A draw index of 0 counts as trash.
            return _currentSpriteIndex == 0;
        } 
        #endregion

        public void InitWhenEnterContruct()
        {
            // Effect, model and Spine visuals are rebuilt, and the last requested animation is
            // replayed on the new object. Atlas and texture visuals are left alone.
            if (FacilityDrawType == DrawType.Fx || FacilityDrawType == DrawType.Model || FacilityDrawType == DrawType.Spine)
            {
                LoadSprite();
                if (!string.IsNullOrEmpty(_currentAnimation))
                {
                    PlayAnimation(_currentAnimation);
                }
            }

            if (!string.IsNullOrEmpty(AudioEventName))
            {
                // The audio object is fetched once and then reused.
                if (_audioGameObject == null)
                {
                    _audioGameObject = ConstructManager.Instance.GetAudioGameObject(gameObject);
                }
                ConstructManager.Instance.SendAudioEvent(AudioEventName, _audioGameObject.gameObject);
            }
        }
        /// <summary>
        /// 静态物重定位Region
        /// </summary>
        public void Resort()
        {
            // Only static adornments are relocated. The ground region is searched again only when
            // the cached position has changed. If the region differs, the facility moves between
            // the two regions' static adornment lists and both regions are marked for resorting.
            // This needs _cacheTransform, which Awake sets only in play mode.
            if (this.IsStaticFacility && this.DrawLayerSelf == Layer.Adornment)
            {
                Region cache = this.ParentRegion;
                if (_currentPos != _cacheTransform.position)
                {
                    _currentPos = _cacheTransform.position;
                    Region found = Singleton<RegionManager>.Instance.FindGroundRegion(ParentRegion, _cacheTransform.position);
                    ParentRegion = found;
                }

                if (cache != ParentRegion)
                {
                    if (cache != null)
                    {
                        cache.StaticAdornmentList.Remove(this);

                        cache.SetResortReady();
                    }
                    ParentRegion.StaticAdornmentList.Add(this);
                }

                ParentRegion.SetResortReady();
            }
        }
        /// <summary>
        /// 设置是否拖拽状态
        /// </summary>
        /// <param name="isDynamic"></param>
        public void SetDynamic(bool isDynamic)
        {
            // Returns early when the facility is already in the requested state. Dynamic
            // facilities leave the static list and are sorted every frame by UpdateSort; a
            // facility that becomes static again looks up the region under its current position.
            if (IsStaticFacility != isDynamic)
            {
                return;
            }
            IsStaticFacility = !isDynamic;
            if (isDynamic)
            {
                ParentRegion.StaticAdornmentList.Remove(this);
            }
            else
            {
                ParentRegion = Singleton<RegionManager>.Instance.FindGroundRegion(ParentRegion, _cacheTransform.position);
                ParentRegion.StaticAdornmentList.Add(this);
            }

            ParentRegion.SetResortReady();
        }

        public void PlayAnimation(string animationName)
        {
            PlayAnimation(animationName, false);
        }

        public void PlayAnimation(string animationName,bool isFast)
        {
            // Model animators stay disabled and are stepped by UpdateAnimator, so Play followed by
            // Update(0) poses the first frame immediately.
            if (GoFacilityModel != null)
            {
                if (_animator == null)
                {
                    _animator = GoFacilityModel.GetComponent<Animator>();
                    _animator.enabled = false;
                }
                _animator.Play(animationName, 0, 0);
                _animator.Update(0f);

                _currentAnimation = animationName;
            }

            if(FacilitySpine != null)
            {
                FacilitySpine.AnimationName = animationName;
                // In the editor, and in play mode when isFast is set, the Spine animation jumps
                // ahead 10 seconds and the object is toggled so it redraws. Otherwise the
                // animation starts from the beginning.
                if (!Application.isPlaying)
                {
                    FacilitySpine.Restart();
                    FacilitySpine.Update(10f);
                    gameObject.SetActive(false);
                    gameObject.SetActive(true);
                }
                else
                {
                    FacilitySpine.Restart();
                    if (isFast)
                    {
                        FacilitySpine.Update(10f);
                        gameObject.SetActive(false);
                        gameObject.SetActive(true);
                    }
                }
                _currentAnimation = animationName;
            }
            // Stored even when there is no model or Spine object, so InitWhenEnterContruct and
            // GetFacilityData can use it later.
            _currentAnimation = animationName;
        }

        private void UpdateAnimator()
        {
            if (_animator != null)
            {
                // Advances by the frame time. Because it runs from Update, it advances only while
                // the component is enabled.
                _animator.Update(Time.deltaTime);
            }
        }
        

        public bool IsPlayingAnimation(string animationName)
        {
            if (_animator != null)
            {
                // Returns false when the base layer is in a different state, and also when the
                // current non-looping animation has reached its end (normalizedTime of at least
                // 1).
                AnimatorStateInfo asi = _animator.GetCurrentAnimatorStateInfo(0);
                if (!asi.IsName(animationName))
                {
                    return false;
                }

                //假装播放完成
                if (asi.IsName(_currentAnimation) && !asi.loop && asi.normalizedTime >= 1)
                {
                    return false;
                }
                
                return true;
            }
            return false;
        }

        public void UpdateSort()
        {
            // In play mode, a dynamic facility looks up its ground region again whenever it has
            // moved, then asks the region to set its depth every frame.
            if (Application.isPlaying && !IsStaticFacility && _currentPos != _cacheTransform.position)
            {
                _currentPos = _cacheTransform.position;
                Region found =Singleton<RegionManager>.Instance.FindGroundRegion(ParentRegion, _cacheTransform.position);
                ParentRegion = found;
            }
            //游戏状态才刷新
            if (Application.isPlaying && ParentRegion != null && !IsStaticFacility)
            {
                Vector3 cache = transform.position;
                ParentRegion.SortFacility(this);
                LastZ = transform.position.z;
                currentWorldPosition = transform.position;
            }
        }

        public void SizeCheck()
        {
            if (TransSprite != null)
            {
                TransSprite.localPosition = Vector3.zero;
                // The sprite child is centered and scaled by 2 for Atlas, or by 1.25 for other
                // draw types.
                TransSprite.localScale = Vector3.one * (FacilityDrawType != DrawType.Atlas ? 1.25f : 2);
            }
        }

        public string GetFacilityData()
        {
            // Produces comma-separated x, y, model degree and current animation with invariant
            // formatting, for example "1.5,-2,90,idle". A null animation leaves the last field
            // empty.
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}",
                transform.position.x,
                transform.position.y,
                this.ModelDegree,
                this._currentAnimation);
        }

        public void SetFacilityData(string data)
        {
            string[] props = data.Split(new char[] { ',' });
            // Input with fewer than four fields is ignored. Each field is applied separately: x
            // and y only together and only if both parse, the degree if it parses and differs, and
            // the animation if it is not empty. For example, "1.5,-2,90," moves and rotates the
            // facility without changing its animation.
            if (props.Length < 4)
            {
                return;
            }
            float x =0f;
            float y=0f;
            if (float.TryParse(props[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(props[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
            {
                if (transform.position.x != x || transform.position.y != y)
                {
                    Vector3 p = transform.position;
                    p.x = x;
                    p.y = y;
                    transform.position = p;
                    // A move looks up the region again for static adornments.
                    this.Resort();
                }
            }

            float v = this.ModelDegree;
            if (float.TryParse(props[2], NumberStyles.Float, CultureInfo.InvariantCulture, out v))
            {
                if (v != this.ModelDegree)
                {
                    this.ModelDegree = v;
                    this.ApplyModelDegree();
                }
            }
            if (!string.IsNullOrEmpty(props[3]))
            {
                // Applied with isFast, so a Spine animation skips ahead 10 seconds.
                this.PlayAnimation(props[3],true);
            }
        }

        #region Unity Message

        private void Awake()
        {
            // In the editor the region and parent facility are resolved, and the object is renamed
            // Facility_ followed by FacilityName, or Facility_NoName when the name is empty.
            if (!Application.isPlaying)
            {
                FindParentRegion(true);
                FindParentFacility();
            }
            // Clears the flag so that the editor Update reacts only to later transform changes.
            transform.hasChanged = false;
            
            if (!Application.isPlaying && ParentRegion != null)
            {
                if (string.IsNullOrEmpty(FacilityName))
                {
                    gameObject.name = "Facility_NoName";
                }
                else
                {
                    gameObject.name = "Facility_" + FacilityName;
                }
            }

            if (Application.isPlaying)
            {
                //初值
                ColorMultiIntensity = 1;
                ColorAddIntensity = 0;
                // In play mode the intensities start neutral and gameplay data is registered under
                // FullGUID, which is empty without a region. The transform is cached for sorting,
                // and TempZ starts as NaN so SortInCanvas treats the facility as unsorted until
                // SetPosZ runs.
                if (GameplayData == null)
                {
                    GameplayData = new FacilityGameplayData();
                }
                Singleton<FacilityGameplayEditor>.Instance.AddGameplayData(FullGUID, GameplayData);
                _cacheTransform = transform;
                TempZ = float.NaN;
            }
        }

        private void Start()
        {
            this._doTweenOnClick = this.GetComponent<DOTweenAnimation>();
        }
        /// <summary>
        /// Runs while the component is enabled. The editor path follows hierarchy changes and
        /// previews effects, and the play path sorts, blinks, fades, plays effects and steps the
        /// animator. Both paths refresh colors and masks every frame.
        /// </summary>
        private void Update()
        {
            if (!Application.isPlaying)
            {
                if (transform.hasChanged)//无NGUI节点的
                {
                    FindParentRegion(true);
                    FindParentFacility();
                    transform.hasChanged = false;
                }
                UpdateConstructFx();
                CheckColorUpdate();
                UpdateMask();
                SizeCheck();
            }
            else
            {
                UpdateSort();
                UpdateChooseBlink();
                UpdateVisible();
                UpdateConstructFx();
                CheckColorUpdate();
                UpdateMask();
                UpdateAnimator();
            }
        }

        private void EditorUpdate()
        {
            UpdateConstructFx();
            CheckColorUpdate();
            UpdateMask();
        }
        #endregion

        public static void StopEditorMode()
        {
            // Stops the blink on the facility stored as currently chosen, then forgets it.
            if (CurrentChooseFacility != null)
            {
                CurrentChooseFacility.StopChooseBlink();
            }
            CurrentChooseFacility = null;
        }

        /// <summary>
        /// 点击触发
        /// </summary>
        public void OnClick()
        {
            //人物设施
            if (IsPersonFacility) return;
            //List中可以点击
            if (!ParentRegion.IsUnlocked) return;

            // When the facility pops on click, the construct manager is notified first.
            if (IsClickPop)
            {
                ConstructManager.Instance.DoWhileClick();
            }
            // A click cancels the pending press timer and hides the edit arrow.
            TimerUtility.Instance.Cancel("FacilityArrow");
            ConstructManager.Instance.PanelConstructSetArrowVisible(false, Vector3.zero);

            DoClickPop();
            // During repair, clicking a trash or non-repairable facility closes the repair panel,
            // and clicking another repairable one switches the repair to it.
            if (SimpleSingleton<RepairManager>.Instance.IsRepairing)
            {
                if (!IsRepairable() || IsTrash())
                {
                    SimpleSingleton<RepairManager>.Instance.CloseRepair();
                }
                else
                {
                    TriggerRepairSelect(string.Empty);
                }
            }
            else
            {
                // When HighFreqClickCount is 2 in scene preview, the effect debug view is shown
                // instead.
                if (ConstructManager.Instance.HighFreqClickCount == 2 && ConstructManager.Instance.IsScenePreview)
                {
                    ConstructFxEditor.Instance.DebugShowFacilityFx(this);
                    return;
                }

                // When HighFreqClickCount is 1, or this facility differs from
                // LastInteractFacility, one matching screenplay is picked at random: All always
                // matches, New matches only when not trash, and Trash matches only when trash. At
                // 3 or more, the manager's high-frequency click text is shown instead.
                if (ConstructManager.Instance.HighFreqClickCount == 1 || LastInteractFacility != this)
                {
                    //没有修理状态下可以点击设施
                    if (GameplayData != null && GameplayData.InteractScreenplayList.Count > 0)
                    {
                        CurrentInteractionScreenplay.Clear();
                        for (int i = 0; i < GameplayData.InteractScreenplayList.Count; i++)
                        {

                            if (GameplayData.InteractScreenplayList[i].State == InteractScreenplay.TriggerState.All)
                            {
                                CurrentInteractionScreenplay.Add(GameplayData.InteractScreenplayList[i].ScreenplayName);
                            }

                            if (GameplayData.InteractScreenplayList[i].State == InteractScreenplay.TriggerState.New && !IsTrash())
                            {
                                CurrentInteractionScreenplay.Add(GameplayData.InteractScreenplayList[i].ScreenplayName);
                            }

                            if (GameplayData.InteractScreenplayList[i].State == InteractScreenplay.TriggerState.Trash && IsTrash())
                            {
                                CurrentInteractionScreenplay.Add(GameplayData.InteractScreenplayList[i].ScreenplayName);
                            }
                        }
                        if (CurrentInteractionScreenplay.Count > 0)
                        {
                            int index = RandomManager.Instance.RandomInt(0, CurrentInteractionScreenplay.Count);
                            Singleton<ScreenplayManager>.Instance.StartScreenplay(CurrentInteractionScreenplay[index]);
                            LastInteractFacility = this;
                        }
                    }
                }
                else if (ConstructManager.Instance.HighFreqClickCount >= 3)
                {
                    ConstructManager.Instance.ShowHighFrequenceClickText(ConstructManager.Instance.HighFreqClickCount);
                }
            }

            if (IsClickPop)
            {
                AudioManager.Instance.PlaySe("UI/ObjectTap");
            }
            LastClickFacility = this;
        }

        public void OnPress(bool isPressed)
        {
            // Holding a repairable, non-trash facility outside repair mode shows the edit arrow
            // after ContinousClickTime, unless a click, drag or long press cancels the timer
            // first.
            if (IsRepairable() && !IsTrash() && !SimpleSingleton<RepairManager>.Instance.IsRepairing)
            {
                if (isPressed)
                {
                    TimerUtility.Instance.AddDelay("FacilityArrow", ContinousClickTime, () =>
                    {
                        ConstructManager.Instance.PanelConstructSetArrowVisible(true, ConstructManager.Instance.ScreenToWorld(Input.mousePosition));
                        AudioManager.Instance.PlaySe("UI/SubjectEdit");
                    }, gameObject);
                }
            }

            // Presses are forwarded to the draggable camera so that pressing on a facility can
            // still start a camera drag.
            if (NGUITools.GetActive(gameObject) && DraggableCamera != null)
            {
                DraggableCamera.Press(isPressed);
            }
        }

        public void OnLongPress()
        {
            //人物设施
            if (IsPersonFacility) return;

            //longPress,设施锁定，不能触发修理
            TimerUtility.Instance.Cancel("FacilityArrow");
            ConstructManager.Instance.PanelConstructSetArrowVisible(false, Vector3.zero);

            // Locked regions and trash facilities refuse a long press and show a warning;
            // otherwise repair selection opens.
            if (!ParentRegion.IsUnlocked)
            {
                Vector3 p = Singleton<ConstructManager>.Instance.ScreenToWorld(Input.mousePosition);
                Singleton<ConstructManager>.Instance.PanelConstructShowWarning("warning_region_locked",p);
                AudioManager.Instance.PlaySe("UI/noPlaceMessage");
                return;
            }

            //垃圾不能变样式
            if (IsTrash())
            {
                Vector3 p = Singleton<ConstructManager>.Instance.ScreenToWorld(Input.mousePosition);
                Singleton<ConstructManager>.Instance.PanelConstructShowWarning("warning_facility_cant_change", p);
                return;
            }

            TriggerRepairSelect(string.Empty);
            AudioManager.Instance.PlaySe("UI/ObjectTap");
        }

        public void OnDrag(Vector2 delta)
        {
            TimerUtility.Instance.Cancel("FacilityArrow");
            ConstructManager.Instance.PanelConstructSetArrowVisible(false, Vector3.zero);

            // Drags and scrolls pass through to the camera, and a drag also cancels the edit
            // arrow.
            if (NGUITools.GetActive(gameObject) && DraggableCamera != null)
            {
                DraggableCamera.Drag(delta);
            }
        }

        public void OnScroll(float delta)
        {
            if (NGUITools.GetActive(gameObject) && DraggableCamera != null)
            {
                DraggableCamera.Scroll(delta);
            }
        }
        public override string ToString()
        {
            return string.Format("[Facility: Atals={0}, Sprite={1}]", AtlasName, SpriteName);
        }

        #region ForCamera

        /// <summary>
        /// The camera focuses on the vertex midpoint.
        /// </summary>
        public Vector3 GetLookAtWorldPos()
        {
            return CenterWorldPos;
        }

        #endregion

        public void SetPosZ(float z)
        {
            // TempZ records the depth for SortInCanvas, and LastZ mirrors the applied world z.
            TempZ = z;
            Vector3 tmpPos = transform.transform.position;
            tmpPos.z = z;
            transform.transform.position = tmpPos;

            LastZ = transform.position.z;
            currentWorldPosition = transform.position;
        }

        public void BindResources()
        {
            // Atlas and Texture visuals load here, while effect, model and Spine visuals load
            // through InitWhenEnterContruct. The light sprite is refreshed on every call.
            if (FacilityDrawType == DrawType.Atlas || FacilityDrawType == DrawType.Texture)
            {
                LoadSprite();
            }
            ReloadLightSprite();
        }

        /// <summary>
        /// 确保父Region
        /// </summary>
        private void FindParentRegion(bool refind = false)
        {
            // With refind set, the search runs even when a region is already assigned. If no
            // ancestor has a Region, the previous region is kept.
            Region cache = ParentRegion;
            if (ParentRegion == null || refind)
            {
                Transform parent = transform.parent;
                //搜索父
                while (parent != null)
                {
                    Region foundParent = parent.GetComponent<Region>();
                    if (foundParent != null)
                    {
                        ParentRegion = foundParent;
                        break;
                    }
                    parent = parent.parent;
                }
            }

            if (ParentRegion == null && cache != null)
            {
                ParentRegion = cache;
            }
        }

        private void FindParentFacility()
        {
            // The link is cleared first, so a facility moved out from under its parent loses it.
            // The nearest ancestor with a Facility wins.
            ParentFacility = null;

            Transform parent = transform.parent;
            //搜索父
            while (parent != null)
            {
                Facility foundParent = parent.GetComponent<Facility>();
                if (foundParent != null)
                {
                    ParentFacility = foundParent;
                    break;
                }
                parent = parent.parent;
            }
        }

        private void FindParentFacilityGrid()
        {
            // Cleared first, then set to the nearest ancestor FacilityGrid, if there is one.
            ParentFacilityGrid = null;

            Transform parent = transform.parent;
            //搜索父
            while (parent != null)
            {
                FacilityGrid foundParent = parent.GetComponent<FacilityGrid>();
                if (foundParent != null)
                {
                    ParentFacilityGrid = foundParent;
                    break;
                }
                parent = parent.parent;
            }
        }

        //选中闪烁
        private void UpdateChooseBlink()
        {
            // The blink curve loops: time advances by the frame time and wraps by the last key's
            // time, so with a last key at 1.0 a time of 1.02 becomes 0.02. The value sampled
            // before advancing becomes the additive intensity.
            AnimationCurve curve = Singleton<CurveManager>.Instance.FacilityBlinkCurve;
            if (_isChooseBlink)
            {
                float blink = curve.Evaluate(_blinkTime);
                _blinkTime += Time.deltaTime;
                if (_blinkTime >= curve.keys[curve.keys.Length - 1].time)
                {
                    _blinkTime -= curve.keys[curve.keys.Length - 1].time;
                }
                ColorAddIntensity = blink;
            }
        }

        private void CheckColorUpdate()
        {
            // Refreshes the whole subtree every frame; an unchanged color costs only the
            // comparison.
            RefreshColor(true);
        }
    }
}
