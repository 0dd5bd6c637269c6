/*
 * A UI Image that briefly distorts its mesh when a twist starts. StartTwist picks a direction from
 * where the node lies relative to the trigger cell and loads six per-vertex scale targets from the
 * configuration. It then starts a coroutine that advances _morphProcess each frame and marks
 * vertices dirty. OnPopulateMesh pulls each vertex toward its scaled position in proportion to
 * progress. Only one twist may run at a time, and StopTwist resets progress so the next rebuild
 * draws the plain image.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using PelviRio;

public class MorphImage : Image
{
    private List<Vector2> _targets = new List<Vector2>();
    GarvoraCoroutineIndex _twistCoroutine;
    private float _morphProcess;

    /// <summary>
    /// Same cell gives Center, same column UpDown and same row LeftRight; otherwise the side in x
    /// and whether y is greater decide, so node (1,3) with trigger (2,2) gives LeftDown.
    /// </summary>
    SwitchConfiguration.TwistDirection GetDirection(FastVector2Int nodeCoord, FastVector2Int triggerCoord)
    {
        if (nodeCoord.Equals(triggerCoord))
        {
            return SwitchConfiguration.TwistDirection.Center;
        }

        if (nodeCoord.x == triggerCoord.x)
        {
            return SwitchConfiguration.TwistDirection.UpDown;
        }

        if (nodeCoord.y == triggerCoord.y)
        {
            return SwitchConfiguration.TwistDirection.LeftRight;
        }

        if (nodeCoord.x < triggerCoord.x)
        {
            return nodeCoord.y >= triggerCoord.y ? SwitchConfiguration.TwistDirection.LeftDown : SwitchConfiguration.TwistDirection.LeftUp;
        }

        return nodeCoord.y >= triggerCoord.y ? SwitchConfiguration.TwistDirection.RightDown : SwitchConfiguration.TwistDirection.RightUp;
    }

    public bool StartTwist(FastVector2Int nodeCoord, FastVector2Int triggerCoord, Callback cb)
    {
        // A running twist blocks a new one until StopTwist or the end of the coroutine clears the
        // handle.
        if (_twistCoroutine != null)
        {
            Debug.LogError("start twist fail");
            return false;
        }
        SwitchConfiguration.TwistDirection dir = GetDirection(nodeCoord, triggerCoord);
        SwitchConfiguration.TwistProperty property = RuntimeSingleton<SwitchConfiguration>.Instance.GetTwistProperty(dir);
        if (property == null)
        {
            Debug.LogError("start twist fail");
            return false;
        }
        else
        {
            // Six targets, one per vertex of the two triangles in the stream of a simple quad;
            // rightTop and leftDown appear twice because the triangles share those corners.
            _targets.Clear();
            _targets.Add(property.leftDown);
            _targets.Add(property.leftTop);
            _targets.Add(property.rightTop);
            _targets.Add(property.rightTop);
            _targets.Add(property.rightDown);
            _targets.Add(property.leftDown);
        }
        _morphProcess = 0;
        _twistCoroutine = SimpleSingleton<GarvoraCoroutine>.Instance.StartCoroutine(DoTwist(cb));
        return true;
    }

    public void StopTwist()
    {
        _morphProcess = 0;
        if (_twistCoroutine != null)
        {
            SimpleSingleton<GarvoraCoroutine>.Instance.StopCoroutine(_twistCoroutine);
        }
        _twistCoroutine = null;
    }

    private IEnumerator DoTwist(Callback cb)
    {
        while (_morphProcess <= RuntimeSingleton<SwitchConfiguration>.Instance.TwistUnMoveTime)
        {
            _morphProcess += PuzzleTimer.deltaTime;
            SetVerticesDirty();
            yield return null;
        }
        // The callback fires once TwistUnMoveTime has passed, while the distortion continues until
        // TwistTotalTime.
        if (cb != null)
        {
            cb();
        }
        while (_morphProcess <= RuntimeSingleton<SwitchConfiguration>.Instance.TwistTotalTime)
        {
            _morphProcess += PuzzleTimer.deltaTime;
            SetVerticesDirty();
            yield return null;
        }
        _twistCoroutine = null;
    }

    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        // Zero progress, before a twist or after StopTwist, draws the base mesh unchanged.
        if (_morphProcess < float.Epsilon)
        {
            base.OnPopulateMesh(toFill);
            return;
        }

        base.OnPopulateMesh(toFill);
        List<UIVertex> vertices = new List<UIVertex>();
        toFill.GetUIVertexStream(vertices);
        
        toFill.Clear();
        for (int i = 0; i < vertices.Count; i++)
        {
            UIVertex v = vertices[i];
            // Targets repeat every six vertices, so meshes with more vertices reuse the same
            // pattern.
            Vector2 target = _targets[i % _targets.Count];
            // Only absolute values are used, so a negative component scales the same as a positive
            // one.
            Vector3 targetPos = new Vector3(v.position.x * Mathf.Abs(target.x), v.position.y * Mathf.Abs(target.y), v.position.z* 1);
            // Progress over TwistTotalTime can pass 1 slightly on the last frame; Vector3.Lerp
            // clamps it.
            toFill.AddVert(Vector3.Lerp(v.position, targetPos, _morphProcess/ RuntimeSingleton<SwitchConfiguration>.Instance.TwistTotalTime), v.color, v.uv0);
        }

        // The stream lists three vertices per triangle, so triangles are rebuilt from consecutive
        // triples.
        for (int i = 0; i + 2 < vertices.Count; i += 3)
        {
            toFill.AddTriangle(i, i + 1, i + 2);
        }
    }
}
