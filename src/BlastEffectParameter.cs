/*
 * Works out each block's blast animation. A block is pushed straight away from the trigger block,
 * less the farther it is, and is tilted in proportion to the sideways part of that push. Blocks
 * that pop use the full blast time and curve, and the rest use the shorter unpop time and curve.
 */
using UnityEngine;

public partial class BlastEffect
{
    //爆炸动画的参数：方块被从触发点推开，推开的距离随与触发点的格子距离衰减
    //消除的方块推开后缩小消失；不消除的方块沿收回曲线推开再回到原位
    private void GetBlastAniParameter(PuzzleBlockInstance bi, PuzzleBlockInstance triggerBlock,
        BlastType blastType, bool shouldPop,
        out float time, out Vector3 pos, out Vector3 rotate, out AnimationCurve curve)
    {
        EliminateConfiguration eliminateConfiguration = RuntimeSingleton<EliminateConfiguration>.Instance;

        //格子坐标和方块所在层的 x、y 同向
        Vector2 offset = new Vector2(bi.Coord.x - triggerBlock.Coord.x, bi.Coord.y - triggerBlock.Coord.y);
        // For the trigger block itself the offset is zero, so Unity's normalized gives a zero
        // direction and that block is neither moved nor rotated.
        Vector2 dir = offset.normalized;

        //影响范围按距离衰减，不超过总的摆动距离
        float swing = _externalForceDis / Mathf.Max(1.0f, offset.magnitude * _externalForceReduceRate);
        swing = Mathf.Min(swing, eliminateConfiguration.TotalSwingDistance);
        // Guards against dividing by zero when no total swing distance is configured.
        float swingRate = eliminateConfiguration.TotalSwingDistance > 0
            ? swing / eliminateConfiguration.TotalSwingDistance
            : 0;

        // A slight blast replaces the decayed distance with one fixed pull, and the zero rate also
        // cancels the rotation.
        if (blastType == BlastType.Slight)
        {
            //轻微的：只被推一点点，不旋转
            swing = eliminateConfiguration.BlastUnpopPullDis;
            swingRate = 0;
        }

        // The push stays in the layer's x/y plane, and z is left at 0.
        pos = new Vector3(dir.x * swing, dir.y * swing, 0);
        //在触发点右边的顺时针转，左边的逆时针转
        rotate = -eliminateConfiguration.BlastMaxRotation * (dir.x * swingRate);

        // Only time and curve depend on popping; position and rotation are shared by both kinds of
        // block.
        if (shouldPop)
        {
            time = eliminateConfiguration.TotalBlastTime;
            curve = eliminateConfiguration.BlastPostionCurve;
        }
        else
        {
            time = eliminateConfiguration.BlastUnpopTime;
            curve = eliminateConfiguration.BlastUnpopPosCurve;
        }
    }
}
