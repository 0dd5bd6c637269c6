/*
 * Moves a line effect through a queue of target positions and, once the queue runs dry, lets it
 * keep flying with accelerating speed. MoveTo only enqueues. Update picks the next target, lerps
 * from where the effect stood to that target over its time, and snaps on arrival. Between targets
 * it drifts with the speed derived from the last target. SetDirection and SetOrientation toggle
 * child parts by axis or by direction, and Reset clears all motion state.
 */
using System.Collections;
using System.Collections.Generic;
using PelviRio;
using UnityEngine;

public class GamePuzzleLineFX : MonoBehaviour
{

    [Tooltip("仅在水平时显示的特效部件"),SerializeField]
    GameObject[] _showForHorizontalObjs;
    [Tooltip("仅在垂直时显示的特效部件"),SerializeField]
    GameObject[] _showForVerticalObjs;
    [Tooltip("不同方向的特效：上下左右"), SerializeField]
    GameObject[] _showByOrientation;

    TargetInfo _currentTarget;
    Queue<TargetInfo> _moveTargets = new Queue<TargetInfo>();
    Vector3 _speed;
    [SerializeField] float minSpeed = 35;

    public void SetDirection(bool isVertical)
    {
        for (int i = 0; i < _showForHorizontalObjs.Length; i++)
        {
            _showForHorizontalObjs[i].SetActive(!isVertical);
        }

        for (int i = 0; i < _showForVerticalObjs.Length; i++)
        {
            _showForVerticalObjs[i].SetActive(isVertical);
        }
    }

    public void SetOrientation(PuzzleScene.PuzzleDir dir)
    {
        // Matches by index, so the array order must follow the numeric PuzzleDir values.
        for (int i = 0; i < _showByOrientation.Length; i++)
        {
            if (i == (int)dir)
            {
                _showByOrientation[i].SetActive(true);
            }
            else
            {
                _showByOrientation[i].SetActive(false);
            }
        }
    }

    public void Reset()
    {
        _speed = Vector3.zero;
        _moveTargets.Clear();
        _currentTarget = null;
    }

    private class TargetInfo
    {
        public Vector3 startPos;
        public Vector3 pos;
        public Vector3 continueDirection;
        public float process;
        public float time;

        public TargetInfo(Vector3 pos, Vector3 continueDirection, float time)
        {
            this.pos = pos;
            this.continueDirection = continueDirection;
            this.time = time;
        }
    }

    public void MoveTo(Transform nextTransform, Vector3 direction, float time)
    {
        // Stores the position as it is now; later movement of the transform does not change the
        // target.
        _moveTargets.Enqueue(new TargetInfo(nextTransform.position, direction, time));
    }

    public void Update()
    {
        if (_currentTarget == null)
        {
            if (_moveTargets.Count > 0)
            {
                _currentTarget = _moveTargets.Dequeue();
                _currentTarget.startPos = this.transform.position;
                // Distance over time along continueDirection, so a unit direction covering 2 units
                // in 0.1 s gives speed 20. This speed is used only once the queue is empty.
                _speed = _currentTarget.continueDirection *
                        (_currentTarget.pos - _currentTarget.startPos).magnitude / _currentTarget.time;
            }
        }

        if (_currentTarget == null)
        {
            // Raises a slow drift to minSpeed while keeping its direction, for example 20 to 35; a
            // zero speed stays zero because its normalised vector is zero.
            if (_speed.sqrMagnitude < minSpeed * minSpeed)
            {
                _speed = _speed.normalized * minSpeed;
            }
            // Each frame scales speed by 1 + (LineSpeedAccelerate - 1) * deltaTime, so a value of
            // 1 keeps it constant and larger values speed it up.
            _speed += (RuntimeSingleton<EliminateConfiguration>.Instance.LineSpeedAccelerate - 1) * _speed * PuzzleTimer.deltaTime;
            this.transform.position += _speed * PuzzleTimer.deltaTime;
        }
        else
        {
            _currentTarget.process += PuzzleTimer.deltaTime;
            // Once process passes time, the effect snaps to the target and the next Update
            // dequeues the following one.
            if (_currentTarget.process > _currentTarget.time)
            {
                this.transform.position = _currentTarget.pos;
                _currentTarget = null;
            }
            else
            {
                this.transform.position = Vector3.Lerp(_currentTarget.startPos, _currentTarget.pos, _currentTarget.process / _currentTarget.time);
            }
        }
    }
}
