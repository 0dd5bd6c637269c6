/*
 * Implementers return the world position to look at, as a Vector3.
 */
using UnityEngine;

namespace Garvora.Construct
{
    /// <summary>
    /// 可被注视的目标（人物、设施）
    /// </summary>
    public interface ILookAtTarget
    {
        Vector3 GetLookAtWorldPos();
    }
}
