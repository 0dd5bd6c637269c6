/*
 * Drives a camera rig each frame. It eases the rig's position toward the average of the active
 * targets, or toward a point set by CameraMoveTo, and eases the child camera's orthographic size
 * toward screenEdgeBuffer. Update runs Move, then Zoom, then clears the snap flags, so
 * SetAsFastLocation and SetAsFastZoom only affect the next Update. desiredPosition is the shared
 * goal, and FindAveragePosition rewrites it whenever any target is active; that is why
 * CameraMoveTo clears targets first. IsInCamera tests bounds or points against the camera's
 * visible world rectangle.
 */
using System.Collections.Generic;
using XLua;
using UnityEngine;

[LuaCallCSharp(GenFlag.No)]
public class CameraControl : MonoBehaviour
{
    /// <summary>
    /// Filled through Focus and emptied by UnFocus and CameraMoveTo; null or inactive entries are
    /// skipped when averaging.
    /// </summary>
    [HideInInspector]
    public List<Transform> targets;                                //摄像机的目标，即人物

    /// <summary>
    /// Smoothing time shared by the position and the orthographic size SmoothDamp calls.
    /// </summary>
    public float dampTime = 0.2f;                                  //摄像机的移动阻尼时间
    /// <summary>
    /// Used directly as the target orthographic size; CameraZoom overwrites it.
    /// </summary>
    public float screenEdgeBuffer = 5.0f;                          //镜头边框缓冲区

    public Camera controlCamera;
    public AudioListener audioListener;
    
    /// <summary>
    /// Velocity state that Mathf.SmoothDamp needs for the size; it must persist between frames.
    /// </summary>
    private float zoomSpeed;                                        //摄像机的缩放速度

    private Vector3 moveVelocity;                                     //摄像机移动的速度
    private Vector3 desiredPosition;                                  //摄像机移动的目标位置

    /// <summary>
    /// Keeps Move damping toward desiredPosition after CameraMoveTo has emptied targets, until
    /// IsCameraStable reports arrival.
    /// </summary>
    private bool _isForceMoving;
    private bool _isFastLocation;
    private bool _isFastZoom;

    private Bounds _bound;

    void Awake()
    {
        controlCamera = GetComponentInChildren<Camera>();
        audioListener = GetComponentInChildren<AudioListener>();
        targets = new List<Transform>();
        
        // The starting goal is the current position, so the rig does not drift before any target
        // or move is given.
        desiredPosition = transform.position;
    }


    private void Update()
    {
        Move();
        Zoom();


        // Reset after use so that a snap request applies to one frame only.
        _isFastLocation = false;
        _isFastZoom = false;
    }
    

    void Move()
    {
        var isModify = false;

        FindAveragePosition();

        // With no targets and no forced move the position is left alone, even if desiredPosition
        // is stale.
        if (targets.Count > 0 || _isForceMoving)
        {
            transform.position = Vector3.SmoothDamp(transform.position, desiredPosition, ref moveVelocity, dampTime);
            
            isModify = true;
        }
        
        // Applied after the damped step, so the snap wins for this frame; moveVelocity keeps its
        // old value.
        if (_isFastLocation)
        {
            transform.position = desiredPosition;
            isModify = true;
        }

        // Stable means within 0.1 world units (squared distance 0.01). For example, being 0.08
        // away ends the forced move, but 0.2 away does not.
        if (_isForceMoving && IsCameraStable())
        {
            _isForceMoving = false;
        }

        if (isModify)
        {
            // Runs only on frames that moved the rig, handing the new position to the
            // UIDraggableCamera on the same object.
            GetComponent<UIDraggableCamera>().ConstrainToBounds(true,0f);
        }
    }


    void FindAveragePosition()
    {
        if (targets.Count == 0)
        {
            return;
        }
        
        Vector3 averagePos = new Vector3();                         //所有目标位置的平均值

        int numTargets = 0;                                         //目标的数量

        //遍历数组中的所有目标，如果他们还处于激活状态
        //将平均位置加上他们的位置
        //并将目标总数计数加 1
        for (int i = 0; i < targets.Count; i++)
        {
            // activeSelf checks only the target's own flag, not its parents'.
            if (targets[i] == null || targets[i].gameObject.activeSelf == false)
            {
                 continue;
            }

            averagePos += targets[i].position;

            numTargets++; 
        }

        //如果有目标的话，将averagePos除以numTargets得到实际平均值
        if (numTargets > 0)
            averagePos /= numTargets;
        else
            return;

        //Z 轴上的平均值应该留于摄像机的 Z 轴
        averagePos.z = transform.position.z;

        // Example: targets at (0,0,5) and (4,2,7) with the rig at z = -10 give (2,1,-10). If every
        // target is null or inactive the method returned earlier, so the old goal stays.
        desiredPosition = averagePos;
    }


    void Zoom()
    {
        float requiredSize = FindRequiredSize();
        // Damped every frame; when _isFastZoom is set, the next lines overwrite the result with
        // the exact size.
        controlCamera.orthographicSize = Mathf.SmoothDamp(controlCamera.orthographicSize, requiredSize, ref zoomSpeed, dampTime);

        if (_isFastZoom)
        {
            controlCamera.orthographicSize = requiredSize;
        }
    }


    /// <summary>
    /// Returns screenEdgeBuffer unchanged, so the zoom target is whatever CameraZoom or the
    /// inspector last set.
    /// </summary>
    float FindRequiredSize()
    {
        return screenEdgeBuffer;
    }


    public void SetStartPositionAndSize()
    {
        FindAveragePosition();

        // Snaps without damping; with no active targets this keeps the last desiredPosition.
        transform.position = desiredPosition;
        controlCamera.orthographicSize = FindRequiredSize();
    }


    public bool IsInCamera(Bounds bound)
    {
        // Viewport rect corners (0..1) times the screen size give the camera's pixel corners; a
        // full rect on 1920x1080 gives (0,0) and (1920,1080).
        var leftBottom = new Vector3(controlCamera.rect.xMin * Screen.width, controlCamera.rect.yMin * Screen.height, 0);
        var rightTop = new Vector3(controlCamera.rect.xMax * Screen.width, controlCamera.rect.yMax * Screen.height, 0);
        
        leftBottom = controlCamera.ScreenToWorldPoint(leftBottom);
        rightTop = controlCamera.ScreenToWorldPoint(rightTop);

        // Flattening z makes the box zero-thick at z = 0, so the tested bounds must span z = 0 to
        // intersect.
        leftBottom.z = 0;
        rightTop.z = 0;

        _bound.SetMinMax(leftBottom, rightTop);
        
        return _bound.Intersects(bound);
    }
    
    public bool IsInCamera(Vector3 point)
    {
        var leftBottom = new Vector3(controlCamera.rect.xMin * Screen.width, controlCamera.rect.yMin * Screen.height, 0);
        var rightTop = new Vector3(controlCamera.rect.xMax * Screen.width, controlCamera.rect.yMax * Screen.height, 0);
        
        leftBottom = controlCamera.ScreenToWorldPoint(leftBottom);
        rightTop = controlCamera.ScreenToWorldPoint(rightTop);
        
        // Strict comparisons exclude points exactly on an edge; z is ignored.
        return ( point.x > leftBottom.x && point.x < rightTop.x) && (point.y > leftBottom.y && point.y < rightTop.y);
    }



    public void Focus(Transform trans)
    {
        // A non-null transform replaces every current target, so the camera follows it alone.
        if (trans != null)
        {
            targets.Clear();
        }
        
        if (!targets.Contains(trans))
        {
            targets.Add(trans);
        }
    }

    /// <summary>
    /// 取消镜头聚焦
    /// </summary>
    public void UnFocus()
    {
        targets.Clear();
    }
    
    public void CameraMoveTo(Vector3 worldPos, bool isImmediate)
    {
        // Cleared so that FindAveragePosition does not overwrite the requested point.
        targets.Clear();

        desiredPosition = worldPos;
        // Keeps the rig's own depth.
        desiredPosition.z = transform.position.z;
        _isForceMoving = true;

        if (isImmediate)
        {
            SetAsFastLocation();
        }
    }

    public void CameraZoom(float size, bool isImmediate)
    {
        // Takes effect through FindRequiredSize on the next Zoom.
        screenEdgeBuffer = size;
        
        if (isImmediate)
        {
            SetAsFastZoom();
        }
    }

    public void SetAsFastLocation()
    {
        _isFastLocation = true;
    }
    
    public void SetAsFastZoom()
    {
        _isFastZoom = true;
    }


    /// <summary>
    /// Compares position only; the orthographic size is not checked.
    /// </summary>
    public bool IsCameraStable()
    {
        return (desiredPosition - transform.position).sqrMagnitude <= 0.01f;
    }

    /// <summary>
    /// Stops the damped move where it is, provided there are no targets.
    /// </summary>
    public void CancelForceMove()
    {
        _isForceMoving = false;
    }
}
