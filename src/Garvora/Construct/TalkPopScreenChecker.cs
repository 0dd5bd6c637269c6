/*
 * Keeps a talk bubble next to a followed transform while stopping it at boundary colliders, then
 * points the bubble's arrow at the target. Each Update passes the child BoxCollider2D size to
 * SetSize, converts the target into canvas space and adds the collider offset. The result goes to
 * TargetToWorldPos, which casts rays from the world origin against the TalkPopCollider_Horizontal
 * and TalkPopCollider_Vertical layers and clamps the box so its edges stop at them. The bubble is
 * then placed so the collider centre sits on the clamped point, and the up or down arrow is chosen
 * by whether the bubble ended up below the target. The callback set through SetOnLateUpdate runs
 * last, and Start must run before Update or SetSize because both rely on the collider it finds.
 */
using UnityEngine;
using XLua;
using System;
namespace Garvora.Construct
{
    [LuaCallCSharp(GenFlag.No)]
    public class TalkPopScreenChecker : MonoBehaviour
    {
        private string DebugInfo = string.Empty;

        public bool IsDebug = false;

        /// <summary>
        /// The down arrow is shown when the bubble sits above its target and the up arrow when it
        /// sits below; Update assumes that TransArrowUp is set whenever TransArrowDown is.
        /// </summary>
        public RectTransform TransArrowDown = null;

        public RectTransform TransArrowUp = null;

        /// <summary>
        /// When this is null outside debug mode, Update leaves the bubble where it is and only
        /// resets the down arrow.
        /// </summary>
        public Transform TransFollowTarget = null;

        //外框宽高（1/2）
        private Vector2 _collideFrame = new Vector2();
        /// <summary>
        /// Collider offset from the bubble's pivot, converted to world space like _collideFrame; it
        /// is added to the target so the ray test works on the box centre.
        /// </summary>
        private Vector2 _collideOffset = new Vector2();
        //箭头坐标
        private float _arrowPosMax;
        /// <summary>
        /// Limits and midpoint for the arrow's anchored x, in the arrow parent's local units;
        /// SetSize recomputes them.
        /// </summary>
        private float _arrowPosMin;
        private float _arrowPosCenter;

        //本体transform
        private Transform _cacheTransform = null;

        /// <summary>
        /// Covers both boundary layers and is used for the first ray; the single-layer masks below
        /// serve the second ray, which only looks for the other orientation.
        /// </summary>
        private LayerMask _colliderMask;
        private LayerMask _colliderMask_Horizontal;
        private LayerMask _colliderMask_Vertical;
        private LayerMask _uiMask;

        //边框碰撞核心
        private BoxCollider2D _boxCollider = null;


        //测试用
        private Transform transRaycastStart = null;
        private Transform transRaycastPoint = null;
        private Transform transReverseRaycastPoint = null;
        private Transform transTalkTarget = null;
        private Transform transTalkTargetBefore = null;


        //结算调用
        private Action<object> _onLateUpdate = null;

        /// <summary>
        /// Passed unchanged to _onLateUpdate; SetOnLateUpdate replaces both values together.
        /// </summary>
        private object _lateUpdateUserData = null;

        //外框宽高
        private float _preWidth = 0;
        /// <summary>
        /// Last size passed to SetSize, so the derived values are recomputed only when the collider
        /// size changes; a 0×0 collider on the first call counts as unchanged and leaves them at
        /// zero.
        /// </summary>
        private float _preHeight = 0;

        /// <summary>
        /// The callback runs at the end of each Update that positions the bubble and is skipped on
        /// frames where Update returns early; passing null disables it.
        /// </summary>
        public void SetOnLateUpdate(Action<object> pOnLateUpdate, object pUserData)
        {
            _onLateUpdate = pOnLateUpdate;
            _lateUpdateUserData = pUserData;
        }

        void Start()
        {


            _cacheTransform = this.transform;

            // The first BoxCollider2D on this object or its children defines the bubble's box;
            // SetSize and Update both read it.
            _boxCollider = GetComponentInChildren<BoxCollider2D>();

            _colliderMask = LayerMask.GetMask("TalkPopCollider_Horizontal", "TalkPopCollider_Vertical");
            _colliderMask_Horizontal = LayerMask.GetMask("TalkPopCollider_Horizontal");
            _colliderMask_Vertical = LayerMask.GetMask("TalkPopCollider_Vertical");
            _uiMask = LayerMask.GetMask("UI");

            IsDebug = false;

            if (IsDebug)
            {
                transRaycastStart = GameObject.Find("Canvas/TransRaycastStart").transform;
                transRaycastPoint = GameObject.Find("Canvas/TransCollidePoint").transform;
                transReverseRaycastPoint = GameObject.Find("Canvas/TransReverseCollidePoint").transform;
                transTalkTarget = GameObject.Find("Canvas/TransTalkTarget").transform;
                transTalkTargetBefore = GameObject.Find("Canvas/TransTalkTargetBefore").transform;
            }
        }


        void Update()
        {
            // With no target the bubble is not moved: the down arrow is forced visible at anchored
            // x 5 with a positive x scale, the up arrow is hidden, and the callback is not
            // invoked.
            if (!IsDebug && TransFollowTarget == null)
            {
                if (TransArrowDown != null)
                {
                    TransArrowDown.gameObject.SetActive(true);
                    TransArrowUp.gameObject.SetActive(false);
                    Vector2 v2 = TransArrowDown.anchoredPosition;
                    v2.x = 5;
                    TransArrowDown.anchoredPosition = v2;

                    Vector3 v31 = TransArrowDown.transform.localScale;
                    v31.x = Mathf.Abs(v31.x);
                    TransArrowDown.transform.localScale = v31;
                }
                return;

            }
            // Refreshes the half extents and the offset only if the collider size has changed.
            SetSize(_boxCollider.size.x, _boxCollider.size.y);

            Vector3 transFollowTargetCanvas = Vector2.zero;

            if (IsDebug)
            {
                transFollowTargetCanvas = ConstructManager.Instance.UICamera.ScreenToWorldPoint(Input.mousePosition);
            }
            else
            {
                // The target is converted into the canvas's world space so it can be compared with
                // the bubble and the boundary colliders.
                transFollowTargetCanvas = ConstructManager.Instance.WorldToCanvas(TransFollowTarget.position);
            }

            // Works with the box centre rather than the pivot; the offset is subtracted again
            // below to recover the pivot position.
            Vector3 targetPos = transFollowTargetCanvas + (Vector3)_collideOffset;
            if (IsDebug)
            {
                transTalkTargetBefore.position = transFollowTargetCanvas;
                transTalkTarget.position = targetPos;
            }

            Vector3 worldPos = TargetToWorldPos(targetPos);
            _cacheTransform.position = worldPos - (Vector3)_collideOffset;


            if (TransArrowDown != null)
            {
                RectTransform transArrow;
                float arrowMul;
                // Uses the up arrow only when the clamped centre lies more than half a box height
                // below the target. E.g. with targetPos.y 80 and half height 20, a centre below 60
                // puts the box's top edge under 80.
                if (worldPos.y < targetPos.y - _collideFrame.y)
                {
                    TransArrowDown.gameObject.SetActive(false);
                    TransArrowUp.gameObject.SetActive(true);
                    transArrow = TransArrowUp;
                    arrowMul = 1f;
                }
                else
                {
                    TransArrowDown.gameObject.SetActive(true);
                    TransArrowUp.gameObject.SetActive(false);
                    transArrow = TransArrowDown;
                    arrowMul = -1f;
                }


                // Moves the arrow horizontally to the target's x in its parent's local space, then
                // clamps the anchored x into [_arrowPosMin, _arrowPosMax].
                Vector3 transFollowTargetLocal = transArrow.parent.InverseTransformPoint(transFollowTargetCanvas);

                Vector3 refArrowPos = transArrow.transform.localPosition;
                refArrowPos.x = transFollowTargetLocal.x;
                transArrow.transform.localPosition = refArrowPos;
                Vector2 refArrowPos2 = transArrow.anchoredPosition;
                refArrowPos2.x = Mathf.Clamp(refArrowPos2.x, _arrowPosMin, _arrowPosMax);
                transArrow.anchoredPosition = refArrowPos2;

                Vector3 v3 = transArrow.transform.localScale;
                // Mirrors the arrow through the sign of its x scale: the up arrow (1) stays
                // positive right of _arrowPosCenter and flips left of it, and the down arrow (-1)
                // does the reverse. E.g. the down arrow at x 120 with a centre of 91.5 gets -|x|.
                v3.x = Mathf.Abs(v3.x) * (arrowMul) * (refArrowPos2.x > _arrowPosCenter ? 1 : -1);
                transArrow.transform.localScale = v3;
            }
            if (_onLateUpdate != null)
            {
                _onLateUpdate(_lateUpdateUserData);
            }
        }

        public Vector3 TargetToWorldPos(Vector3 targetPos)
        {
            // Works in the bubble's own z plane so the result can be assigned straight to its
            // position.
            targetPos.z = _cacheTransform.position.z;

            /////目标射线
            Vector3 ret = targetPos;

            Vector3 transFollowTarget = _cacheTransform.position;

            // Rays start at the world origin, and the target's quadrant relative to the origin
            // decides the directions below.
            Vector3 raycastBasePoint = Vector3.zero;
            Vector3 raycastVerticeDir = targetPos - raycastBasePoint;
            // Shifts the start to the box corner farthest from the origin on each axis; an axis
            // whose component is exactly 0 is not shifted. E.g. targetPos (100, 80) with half
            // extents (50, 20) gives the corner (150, 100).
            Vector3 raycastStart = targetPos;
            if (raycastVerticeDir.y > 0)
            {
                raycastStart.y += _collideFrame.y;
            }
            else if (raycastVerticeDir.y < 0)
            {
                raycastStart.y -= _collideFrame.y;
            }
            if (raycastVerticeDir.x > 0)
            {
                raycastStart.x += _collideFrame.x;
            }
            else if (raycastVerticeDir.x < 0)
            {
                raycastStart.x -= _collideFrame.x;
            }

            raycastVerticeDir = raycastStart - raycastBasePoint;
            // Offset from the box centre to that corner, (50, 20) in the example; subtracting it
            // from a hit point gives the centre that puts the corner on the hit.
            Vector2 transStartOffsetRaycastStart = raycastStart - targetPos;

            raycastVerticeDir.z = 0;
            if (IsDebug)
            {
                transRaycastStart.position = raycastStart;
            }

            // Casts from the origin toward the corner with unlimited length against both boundary
            // layers; with no hit the target is returned unchanged.
            RaycastHit2D raycasts = Physics2D.Raycast(raycastBasePoint, raycastVerticeDir.normalized, float.PositiveInfinity, _colliderMask);

            if (raycasts == false)
            {

            }
            else if (raycasts.collider != null)
            {
                if (IsDebug)
                {
                    transRaycastPoint.position = raycasts.point;
                }

                //射线2
                Vector2 r2Pos = Vector2.zero;
                Vector2 r2Dir = Vector2.zero;
                float r2Dis = 1;
                LayerMask r2Mask = _colliderMask_Horizontal;
                // A horizontal boundary clamps y only if the box would reach past it, and a second
                // ray then looks sideways for a vertical boundary. E.g. a hit at (120, 80) on the
                // ray above gives centre y 80 - 20 = 60, which is below 80, so ret.y becomes 60.
                if (raycasts.collider.gameObject.layer == LayerMask.NameToLayer("TalkPopCollider_Horizontal"))
                {
                    if (raycastVerticeDir.y > 0)
                    {
                        Vector2 v2 = raycasts.point - transStartOffsetRaycastStart;
                        if (v2.y < ret.y)
                        {
                            DebugInfo = "Collide Up!!!!!!";
                            ret.y = v2.y;
                        }
                        else
                        {
                            DebugInfo = "NoCollide Up";
                            // The boundary lies beyond the box corner, so no clamping is needed
                            // and the second ray is skipped.
                            return ret;
                        }
                    }
                    else
                    {
                        // Handles a direction y at or below 0; a zero y also takes this branch.
                        Vector2 v2 = raycasts.point - transStartOffsetRaycastStart;
                        if (v2.y > ret.y)
                        {
                            DebugInfo = "Collide Down!!!!!!";
                            ret.y = v2.y;
                        }
                        else
                        {
                            DebugInfo = "NoCollide Down";
                            return ret;
                        }
                    }

                    // The second ray starts on the y axis (x 0) at the hit's height and runs
                    // toward the target's side.
                    r2Pos = ret;
                    r2Pos.y = raycasts.point.y;
                    r2Pos.x = 0;

                    if (raycastVerticeDir.x > 0)
                    {
                        r2Dir = Vector2.right;
                    }
                    else
                    {
                        r2Dir = Vector2.left;
                    }

                    r2Dis = float.PositiveInfinity;
                    r2Mask = _colliderMask_Vertical;
                }
                else if (raycasts.collider.gameObject.layer == LayerMask.NameToLayer("TalkPopCollider_Vertical"))
                {
                    // Mirror of the horizontal case on x: clamp x only when the box would cross
                    // the boundary, then cast vertically from the x axis at the hit's x.
                    if (raycastVerticeDir.x > 0)
                    {
                        Vector2 v2 = raycasts.point - transStartOffsetRaycastStart;
                        if (v2.x < ret.x)
                        {
                            DebugInfo = "Collide Right!!!!!!";
                            ret.x = v2.x;
                        }
                        else
                        {
                            DebugInfo = "NoCollide Right";
                            return ret;
                        }
                    }
                    else
                    {
                        Vector2 v2 = raycasts.point - transStartOffsetRaycastStart;
                        if (v2.x > ret.x)
                        {
                            DebugInfo = "Collide Left!!!!!!";
                            ret.x = v2.x;
                        }
                        else
                        {
                            DebugInfo = "NoCollide Left";
                            return ret;
                        }
                    }

                    r2Pos = ret;
                    r2Pos.x = raycasts.point.x;
                    r2Pos.y = 0;
                    if (raycastVerticeDir.y > 0)
                    {
                        r2Dir = Vector2.up;
                    }
                    else
                    {
                        r2Dir = Vector2.down;
                    }

                    r2Dis = float.PositiveInfinity;
                    r2Mask = _colliderMask_Horizontal;
                }

                /////2次射线，是不是临界处
                RaycastHit2D raycasts2 = Physics2D.Raycast(r2Pos, r2Dir, r2Dis, r2Mask);

                // A hit here is a boundary of the other orientation, and it clamps that axis by
                // half the box size. Continuing the example, a vertical hit at (130, 80) going
                // right gives 130 - 50 = 80, which is below 100, so the result becomes (80, 60).
                if (raycasts2 && raycasts2.collider != null)
                {
                    Vector2 v2 = raycasts2.point;
                    if (raycasts2.collider.gameObject.layer == LayerMask.NameToLayer("TalkPopCollider_Horizontal"))
                    {
                        // A candidate is taken only if it is tighter than the value ret already
                        // holds on that axis.
                        if (r2Dir.y > 0)
                        {
                            v2 = raycasts2.point + new Vector2(0f, _collideFrame.y * -1);
                            if (v2.y < ret.y)
                            {
                                ret.y = v2.y;
                            }
                        }
                        else
                        {
                            v2 = raycasts2.point + new Vector2(0f, _collideFrame.y * 1);
                            if (v2.y > ret.y)
                            {
                                ret.y = v2.y;
                            }
                        }
                    }
                    else if (raycasts2.collider.gameObject.layer == LayerMask.NameToLayer("TalkPopCollider_Vertical"))
                    {
                        if (r2Dir.x > 0)
                        {
                            v2 = raycasts2.point + new Vector2(_collideFrame.x * -1, 0f);
                            if (v2.x < ret.x)
                            {
                                ret.x = v2.x;
                            }
                        }
                        else
                        {
                            v2 = raycasts2.point + new Vector2(_collideFrame.x * 1, 0f);
                            if (v2.x > ret.x)
                            {
                                ret.x = v2.x;
                            }
                        }
                    }
                }

            }

            targetPos.z = _cacheTransform.position.z;

            return ret;
        }


        public void SetSize(float width, float height)
        {
            // Exact float comparison with the previous call; the first call with a non-zero size
            // always goes on.
            if (_preWidth == width && _preHeight == height)
            {
                return;
            }

            // SetSize may run before Start, so the transform is fetched here too; _boxCollider,
            // however, must already have been set by Start.
            if (_cacheTransform == null)
            {
                _cacheTransform = this.transform;
            }

            _collideFrame = new Vector2(width / 2, height / 2);

            // Converts the half extents from the parent's local space to a world-space vector: the
            // difference of two transformed points applies the parent's scale and rotation but
            // cancels its translation.
            _collideFrame = _cacheTransform.parent.TransformPoint(_collideFrame) - _cacheTransform.parent.TransformPoint(Vector3.zero);

            // Arrow limits in local units from the raw width: min 17, max width - 34, and the
            // centre at their midpoint. E.g. a width of 200 gives 17, 166 and 91.5.
            _arrowPosMin = 30 - 13;
            _arrowPosMax = width - _arrowPosMin * 2;
            _arrowPosCenter = (_arrowPosMax + _arrowPosMin) / 2;



            _collideOffset = _boxCollider.offset;
            // Same conversion as the half extents, so the offset can be added to world-space
            // target points in Update.
            _collideOffset = _cacheTransform.parent.TransformPoint(_collideOffset) - _cacheTransform.parent.TransformPoint(Vector3.zero);

            _preWidth = width;
            _preHeight = height;
        }


    }
}
