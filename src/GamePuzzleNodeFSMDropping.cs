/*
 * Per-frame dropping state for a puzzle node: it accelerates the node toward a target block up to
 * a maximum speed and tilts it when it moves sideways. A teleport phase can run on top of this,
 * set up by SetTeleport. In that phase the node first travels and shrinks along the in direction.
 * It then jumps to an offset beside the target block and grows back to full scale while it drops.
 * The teleport phase and the distance travelled in it are kept in fields between frames.
 */
using PelviRio;
using DG.Tweening;
using UnityEngine;

public class GamePuzzleNodeFSMDropping : GamePuzzleNodeFSMState
{
    public enum TeleportDoingType
    {
        None,
        Entering,
        Leaving,
    }

    /// <summary>
    /// Holds the current teleport phase and moves from Entering to Leaving to None. It is a plain
    /// enum, not a flags set.
    /// </summary>
    private TeleportDoingType _doingTelePotType;

    /// <summary>
    /// Distance accumulated within the current teleport phase, reset to 0 at the start of each
    /// phase.
    /// </summary>
    private float _teleportDistance;

    private PuzzleScene.PuzzleDir _teleportInDir;

    private PuzzleScene.PuzzleDir _teleportOutDir;

    /// <summary>
    /// Must be called to begin a teleport; without it the node only drops.
    /// </summary>
    public void SetTeleport(PuzzleScene.PuzzleDir inDir, PuzzleScene.PuzzleDir outDir)
    {
        _doingTelePotType = TeleportDoingType.Entering;
        _teleportDistance = 0;

        _teleportInDir = inDir;
        _teleportOutDir = outDir;
    }

    /// <summary>
    /// Clears any running drop animation, recenters the presentation object and resets scale,
    /// rotation and velocity. It also snaps the node's x to its staying block, so the drop starts
    /// straight down that column.
    /// </summary>
    public override void DoBeforeEntering(GamePuzzleNode node)
    {
        base.DoBeforeEntering(node);

        GameMain.GamePuzzleScene.AniSeqManager.KillSeqInDrop(node.gameObject);
        RectTransformPivotUtility.SetPivot(node.PresentationObj.transform as RectTransform, RectTransformPivotUtility.PivotCenter);
        node.PresentationObj.transform.localPosition = Vector3.zero;
        node.transform.localScale = Vector3.one;
        node.DroppingVelocity = RuntimeSingleton<DroppingConfiguration>.Instance.NodeStartVel;
        node.transform.rotation = Quaternion.Euler(0, 0, 0);

        Vector3 stayingBlockPos = node.StayingBlock.transform.position;
        Vector3 curNodePos = node.transform.position;
        node.transform.position = new Vector3(stayingBlockPos.x, curNodePos.y, curNodePos.z);

        if (node.ImageForAni != null)
        {
            // 掉落开始先修正旋转 之后默认这个旋转角度已经校正过了
            node.ImageForAni.transform.rotation = Quaternion.Euler(0, 0, 0);
            node.ImageForAni.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
    }

    /// <summary>
    /// The step distance is computed from the current velocity before the velocity is raised and
    /// clamped. The method returns true when the target is closer than this step, meaning the node
    /// would reach or pass it this frame.
    /// </summary>
    public bool UpdateVelocity(GamePuzzleNode node, GamePuzzleBlock targetBlock, ref float distance)
    {
        distance = GetDistance(node);
        float velocity = node.DroppingVelocity + PuzzleTimer.deltaTime * RuntimeSingleton<DroppingConfiguration>.Instance.NodeDropAcc;
        node.DroppingVelocity = Mathf.Min(velocity, RuntimeSingleton<DroppingConfiguration>.Instance.NodeDropMaxVel);

        var nextDis = GetNextPosDis(node.transform.position, targetBlock.transform.position);

        return nextDis < distance;
    }

    /// <summary>
    /// Entering can switch to Leaving in the same call. The Leaving branch then runs immediately
    /// with the leftover distance, and the node also drops. While still Entering, the node only
    /// moves along the in direction.
    /// </summary>
    public TeleportDoingType UpdateNodePosition(GamePuzzleNode node, GamePuzzleBlock targetBlock, float distance)
    {
        TeleportDoingType res = TeleportDoingType.None;

        if (_doingTelePotType == TeleportDoingType.Entering)
        {
            if (DoTeleportEntring(node, targetBlock, ref distance))
            {
                res |= TeleportDoingType.Entering;
            }
        }

        if (_doingTelePotType == TeleportDoingType.Leaving)
        {
            if (DoTeleportLeaving(node, distance))
            {
                res |= TeleportDoingType.Leaving;
            }
        }

        if (_doingTelePotType == TeleportDoingType.None || _doingTelePotType == TeleportDoingType.Leaving)
        {
            this.UpdateNodeDropPosition(node, targetBlock, distance);
        }

        return res;
    }

    public void UpdateNodeDropPosition(GamePuzzleNode node, GamePuzzleBlock targetBlock, float distance)
    {
        Vector3 nextPos = GetNextPos(node, node.transform.position, targetBlock.transform.position, distance);

        var rotateDir = 0f;
        var dx = nextPos.x - node.transform.position.x;
        var dy = nextPos.y - node.transform.position.y;
        // The tilt sign follows whether dx and dy share a sign, and its size is the smaller of the
        // two. A straight vertical or horizontal move therefore gives 0 and no rotation.
        if (dx * dy > 0)
        {
            rotateDir = Mathf.Min(Mathf.Abs(dx), Mathf.Abs(dy));
        }
        else
        {
            rotateDir = -Mathf.Min(Mathf.Abs(dx), Mathf.Abs(dy));
        }

        if (rotateDir != 0)
        {
            var rot = node.PresentationObj.transform.rotation.eulerAngles.z +
                      rotateDir * RuntimeSingleton<DroppingConfiguration>.Instance.DropRotate;

            // Rotation is applied around the bottom-center pivot and the pivot is then restored to
            // center. Spine nodes never tilt.
            if (!node.IsSpineNode)
            {
                // 锚点设置为下
                RectTransformPivotUtility.SetPivotInDoTween(node.PresentationObj.transform as RectTransform, RectTransformPivotUtility.PivotDownCenter);
                node.transform.rotation = Quaternion.Euler(0, 0, rot);
                // 还原成中心
                RectTransformPivotUtility.SetPivotInDoTween(node.PresentationObj.transform as RectTransform, RectTransformPivotUtility.PivotCenter);
            }
        }

        node.transform.position = nextPos;
    }

    /// <summary>
    /// Example: with TeleportEnterDistance 50, an accumulated 45 and a step of 8, the total becomes
    /// 53. The node jumps beside the target, the phase becomes Leaving and 3 is handed back as
    /// distance. Below the threshold, the node moves along the in direction, scales by TeleCurve at
    /// the fraction travelled, and distance is set to 0 so nothing else moves this frame.
    /// </summary>
    public bool DoTeleportEntring(GamePuzzleNode node, GamePuzzleBlock targetBlock, ref float distance)
    {
        //判断目标下落点是否在cut界限上方，方便进行点缩小动画
        var oldPlay = _teleportDistance > RuntimeSingleton<DroppingConfiguration>.Instance.PlayTeleportEnteringDistance;
        _teleportDistance += distance;
        var newPlay = _teleportDistance > RuntimeSingleton<DroppingConfiguration>.Instance.PlayTeleportEnteringDistance;

        if (_teleportDistance >= RuntimeSingleton<DroppingConfiguration>.Instance.TeleportEnterDistance)
        {
            distance = _teleportDistance - RuntimeSingleton<DroppingConfiguration>.Instance.TeleportEnterDistance;

            this.DoTeleport(node, targetBlock);

            _doingTelePotType = TeleportDoingType.Leaving;
            _teleportDistance = 0;

            // 第一次达到切换距离，播放音效
            return (oldPlay ? false : newPlay);
        }

        var curPos = TeleportUpdatePos(node.transform.position, _teleportInDir, distance);
        var scale = RuntimeSingleton<DroppingConfiguration>.Instance.TeleCurve.Evaluate(_teleportDistance / RuntimeSingleton<DroppingConfiguration>.Instance.TeleportEnterDistance);
        node.transform.localScale = new Vector3(scale, scale, 1f);

        node.transform.position = curPos;
        distance = 0;
        return (oldPlay ? false : newPlay);
    }

    private Vector3 TeleportUpdatePos(Vector3 pos, PuzzleScene.PuzzleDir dir, float dis)
    {
        switch (dir)
        {
            case PuzzleScene.PuzzleDir.Up:
                pos.y += dis;
                break;
            case PuzzleScene.PuzzleDir.Down:
                pos.y -= dis;
                break;
            case PuzzleScene.PuzzleDir.Left:
                pos.x -= dis;
                break;
            case PuzzleScene.PuzzleDir.Right:
                pos.x += dis;
                break;
        }

        return pos;
    }

    /// <summary>
    /// Only scales the node; its position is moved afterwards by UpdateNodeDropPosition. The curve
    /// is read at 1 minus the fraction travelled, and scale is forced to 1 once
    /// TeleportLeaveDistance is reached, which ends the teleport.
    /// </summary>
    private bool DoTeleportLeaving(GamePuzzleNode node, float distance)
    {
        //判断目标下落点是否在cut界限下方，方便进行点放大动画
        var oldPlay = _teleportDistance > RuntimeSingleton<DroppingConfiguration>.Instance.PlayTeleportLeavingDistance;
        _teleportDistance += distance;
        var newPlay = _teleportDistance > RuntimeSingleton<DroppingConfiguration>.Instance.PlayTeleportLeavingDistance;

        float scale;
        if (_teleportDistance >= RuntimeSingleton<DroppingConfiguration>.Instance.TeleportLeaveDistance)
        {
            scale = 1;
            _doingTelePotType = TeleportDoingType.None;
        }
        else
        {
            scale = RuntimeSingleton<DroppingConfiguration>.Instance.TeleCurve.Evaluate(1 - (_teleportDistance /
                RuntimeSingleton<DroppingConfiguration>.Instance.TeleportLeaveDistance));
        }

        node.transform.localScale = new Vector3(scale, scale, 1f);

        // 第一次达到切换距离，播放音效
        return (oldPlay ? false : newPlay);
    }

    /// <summary>
    /// Places the node TeleportLeaveDistance away from the target block along the out direction, so
    /// the leaving phase covers exactly that gap.
    /// </summary>
    public void DoTeleport(GamePuzzleNode node, GamePuzzleBlock targetBlock)
    {
        var curPos = TeleportUpdatePos(targetBlock.transform.position, _teleportOutDir,
            RuntimeSingleton<DroppingConfiguration>.Instance.TeleportLeaveDistance);
        node.transform.position = curPos;
    }

    /// <summary>
    /// Length is measured in x and y only. If the step is at least that length, the full offset is
    /// used, so the node lands exactly on the target instead of overshooting.
    /// </summary>
    private Vector3 GetNextPos(GamePuzzleNode node, Vector3 from, Vector3 to, float distance)
    {
        Vector3 direction = to - from;
        float len = Mathf.Sqrt(direction.x * direction.x + direction.y * direction.y);

        if (distance < len)
        {
            direction *= distance / len;
        }

        return node.transform.position + direction;
    }

    private float GetNextPosDis(Vector3 from, Vector3 to)
    {
        Vector3 direction = to - from;
        float len = Mathf.Sqrt(direction.x * direction.x + direction.y * direction.y);

        return len;
    }

    /// <summary>
    /// 获取下一单位时间的下落距离
    /// </summary>
    private float GetDistance(GamePuzzleNode node)
    {
        float distance = 0f;
        // The velocity is raised to at least NodeStartVel before integrating.
        if (node.DroppingVelocity < RuntimeSingleton<DroppingConfiguration>.Instance.NodeStartVel)
        {
            node.DroppingVelocity = RuntimeSingleton<DroppingConfiguration>.Instance.NodeStartVel;
        }

        float velocity = node.DroppingVelocity;

        //最大速度
        if (node.DroppingVelocity >= RuntimeSingleton<DroppingConfiguration>.Instance.NodeDropMaxVel)
        {
            node.DroppingVelocity = RuntimeSingleton<DroppingConfiguration>.Instance.NodeDropMaxVel;
            distance = node.DroppingVelocity * PuzzleTimer.deltaTime;
        }
        else
        {
            velocity = node.DroppingVelocity + PuzzleTimer.deltaTime * RuntimeSingleton<DroppingConfiguration>.Instance.NodeDropAcc;
            if (velocity <= RuntimeSingleton<DroppingConfiguration>.Instance.NodeDropMaxVel)
            {
                distance = node.DroppingVelocity * PuzzleTimer.deltaTime
                           + RuntimeSingleton<DroppingConfiguration>.Instance.NodeDropAcc * PuzzleTimer.deltaTime * PuzzleTimer.deltaTime / 2;
            }
            else
            {
                // When the velocity would pass the maximum within the frame, the step is split
                // into an accelerating part and a constant-speed part. Example: velocity 10,
                // acceleration 100, maximum 12 and deltaTime 0.05 give accTime 0.02, accDis 0.22
                // and remainDis 12*0.03 = 0.36, for a total of 0.58.
                float accTime = (RuntimeSingleton<DroppingConfiguration>.Instance.NodeDropMaxVel - node.DroppingVelocity) /
                                RuntimeSingleton<DroppingConfiguration>.Instance.NodeDropAcc;
                float remainTime = PuzzleTimer.deltaTime - accTime;
                float accDis = node.DroppingVelocity * accTime
                               + RuntimeSingleton<DroppingConfiguration>.Instance.NodeDropAcc * accTime * accTime / 2;
                float remainDis =
                    RuntimeSingleton<DroppingConfiguration>.Instance.NodeDropMaxVel * remainTime;

                distance = accDis + remainDis;
            }
        }

        // The distance computed in the parent's local units is converted to world units through
        // the parent's vertical scale.
        distance = node.transform.parent.TransformVector(new Vector3(0, distance, 0)).y;

        return distance;
    }
}
