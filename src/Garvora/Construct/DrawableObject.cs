/*
 * Base for drawable objects. It keeps a registry of live instances, builds the right subclass from
 * a drawable id through the resource info sheet, and runs per-frame facing and fading. Subclasses
 * load in Init and implement animation, body and head rotation, and alpha. The base holds current
 * and target values for the body angle, head angle and alpha, and eases each toward its target in
 * UpdateFrame after the subclass update. Angles come from a flat direction: z is dropped, y is
 * divided by a camera sine, and the angle is measured from +x, with upward targets negative.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Garvora.Construct
{
    public abstract class DrawableObject
    {
        public enum DrawType
        {
            Model,
            Spine,
            Atlas,
            Texture,
        }

        public DrawType DrawableDrawType;

        public static bool sDebug = false;

        /// <summary>
        /// Tilt whose sine PosToDegree uses to scale vertical offsets; LookAt uses
        /// ConstructConst.CameraSin instead.
        /// </summary>
        private static readonly float CAMERA_DEGREE = 26.4f;
        private static readonly float CAMERA_SIN = Mathf.Sin(CAMERA_DEGREE * Mathf.Deg2Rad);
        private static readonly float CAMERA_COS = Mathf.Cos(CAMERA_DEGREE * Mathf.Deg2Rad);

        /// <summary>
        /// Registry of every object made through CreateObject; Destroy removes entries.
        /// </summary>
        private static List<DrawableObject> sDrawableObjList = new List<DrawableObject>();


        private Transform myTransform;


        public static void Log(string str)
        {
            if (sDebug)
            {
                Debug.LogWarning(str);
            }
        }

        public string DrawableID;


        /// <summary>
        /// Looks up the type and name for the id, then delegates to the private overload.
        /// </summary>
        public static DrawableObject CreateObject(
            string drawableId, System.Action<DrawableObject> onComplete)
        {
            DrawableResInfoData resInfoData = ConfManager.Instance.LoadDrawableResInfoSheet().GetDrawableResInfoData(drawableId);

            var drawableObj = CreateObject((DrawType)resInfoData.Type, resInfoData.Name, drawableId, onComplete);
            return drawableObj;
        }

        /// <summary>
        /// Only Model and Spine build an object; other types return null and are not registered.
        /// The id and type are set before Init, since loading may complete and read DrawableID.
        /// </summary>
        private static DrawableObject CreateObject(DrawType drawType, string name, string drawableID, System.Action<DrawableObject> onComplete)
        {
            DrawableObject ret = null;
            switch (drawType)
            {
                case DrawType.Model:
                    ret = new DrawableModel(name);
                    break;
                case DrawType.Spine:
                    ret = new DrawableSpine(name);
                    break;
            }
            if (ret != null)
            {
                ret.DrawableID = drawableID;
                ret.DrawableDrawType = drawType;
                ret.Init(onComplete);
                DrawableObject.sDrawableObjList.Add(ret);
            }

            return ret;
        }


        protected abstract void Init(System.Action<DrawableObject> onComplete);


        public abstract void Unload();

        /// <summary>
        /// Filled lazily from FindTransform. While that returns null, each access asks again, so
        /// for a model the transform stays null until the prefab loads.
        /// </summary>
        public UnityEngine.Transform MyTransform
        {
            get
            {
                if (myTransform == null)
                {
                    myTransform = FindTransform();
                }
                return myTransform;
            }
        }

        public virtual float RenderZ
        {
            get
            {
                return this.MyTransform.position.z;
            }
        }

        public float AnimationScale
        {
            get
            {
                return _animationScale;
            }
        }

        public float CurrentBodyDegree 
        {
            get
            {
                return _bodyDegree;
            }
        }

        public float TargetBodyDegree
        {
            get
            {
                return _bodyDegreeTarget;
            }
            set
            {
                this._bodyDegreeTarget = value;
            }
        }

        public float HeadTargetDegree
        {
            get
            {
                return _headTargetDegree;
            }
        }

        public float Alpha
        {
            get
            {
                return _currentAlpha;
            }
        }

        /// <summary>
        /// Multiplier on animation time; DrawableModel plays backward when it is negative.
        /// </summary>
        protected float _animationScale = 1;

        public abstract void PlayAnimation(string anim, bool isCrossFade = true);
        public abstract void PlayReverseAnimation(string anim);
        public abstract bool IsAnimationPlaying(string anim);
        public abstract bool IsCurrentAnimationLooping();
        public abstract float GetAnimationTime();
        public abstract UnityEngine.Transform GetTransformFoot();


        /// <summary>
        /// Sets only the target body angle, which UpdateFace eases toward. It is computed like
        /// PosToDegree but uses ConstructConst.CameraSin. A target straight to the right gives 0;
        /// one up and to the right at 45° after the y scaling gives -45.
        /// </summary>
        public void LookAt(Vector3 targetPos)
        {
            if (MyTransform == null)
            {
                return;
            }
            Vector3 myPos = MyTransform.position;

            var dirWorld = targetPos - myPos;
            dirWorld.z = 0;
            dirWorld.y = dirWorld.y / ConstructConst.CameraSin;
            _bodyDegreeTarget = Vector3.Angle(dirWorld, Vector3.right);
            if (dirWorld.y > 0)
            {
                _bodyDegreeTarget = -_bodyDegreeTarget;
            }
        }


        /// <summary>
        /// _bodyDegree is the angle currently applied and _bodyDegreeTarget is the goal. UpdateFace
        /// lerps the first toward the second.
        /// </summary>
        protected float _bodyDegree;
        protected float _bodyDegreeTarget;
        ILookAtTarget _bodyLookTarget;

        private ILookAtTarget _headTarget;
        /// <summary>
        /// Head angles are relative to the body and stay within ±HeadDegreeMax.
        /// </summary>
        private float _headTargetDegree = 0;
        private float _headCurrentDegree = 0;
        private const float HeadDegreeMax = 30.0f;

        /// <summary>
        /// Stores the target so UpdateFace re-aims at its position each frame; immediate mode also
        /// snaps the body. Passing null stops tracking but keeps the last angle.
        /// </summary>
        public void LookAtTarget(ILookAtTarget target, bool isImmediate)
        {
            if (MyTransform == null)
            {
                return;
            }
            _bodyLookTarget = target;
            if (_bodyLookTarget != null)
            {
                if (isImmediate)
                {
                    LookAtFast(_bodyLookTarget.GetLookAtWorldPos());
                }
                else
                {
                    LookAt(_bodyLookTarget.GetLookAtWorldPos());
                }
            }
        }

        /// <summary>
        /// Snaps both current and target body angle to face targetPos and applies it at once.
        /// </summary>
        public void LookAtFast(Vector3 targetPos)
        {
            if (MyTransform == null)
            {
                return;
            }
            LookAt(targetPos);
            this._bodyDegree = this._bodyDegreeTarget;
            this.SetBodyDegree(_bodyDegree);
        }


        /// <summary>
        /// With a target and immediate mode, the head snaps toward the target. With null, the
        /// head's goal returns to 0, in line with the body, and it snaps there when immediate.
        /// </summary>
        public void HeadLookAt(ILookAtTarget target, bool isImmediate)
        {
            _headTarget = target;
            if (isImmediate && _headTarget != null)
            {
                SetHeadDegreeTarget(_headTarget.GetLookAtWorldPos(), isImmediate);
            }
            if (_headTarget == null)
            {
                _headTargetDegree = 0;
                if (isImmediate)
                {
                    _headCurrentDegree = _headTargetDegree;
                    SetHeadDegree(_headCurrentDegree);
                }
            }
        }

        public void SetBodyDegreeTarget(Vector3 posTarget, bool isImmediate)
        {
            SetBodyDegreeTarget(PosToDegree(posTarget), isImmediate);
        }

        /// <summary>
        /// Always reapplies _bodyDegree. Without isImmediate, only the target changes and the
        /// unchanged current angle is sent again.
        /// </summary>
        public void SetBodyDegreeTarget(float degree, bool isImmediate)
        {
            this._bodyDegreeTarget = degree;
            if (isImmediate)
            {
                _bodyDegree = _bodyDegreeTarget;
            }
            SetBodyDegree(_bodyDegree);
        }


        public void SetHeadDegreeTarget(Vector3 posTarget, bool isImmediate)
        {
            SetHeadDegreeTarget(PosToDegree(posTarget), isImmediate);
        }

        /// <summary>
        /// Stores the head angle relative to the body target, wrapped into -180..180 and clamped to
        /// ±30. For example, degree 200 with body target 0 wraps to -160 and clamps to -30.
        /// </summary>
        public void SetHeadDegreeTarget(float degree, bool isImmediate)
        {
            this._headTargetDegree = degree - this._bodyDegreeTarget;
            while (_headTargetDegree > 180)
            {
                _headTargetDegree -= 360;
            }
            while (_headTargetDegree < -180)
            {
                _headTargetDegree += 360;
            }
            _headTargetDegree = Mathf.Clamp(_headTargetDegree, -HeadDegreeMax, HeadDegreeMax);
            if (isImmediate)
            {
                _headCurrentDegree = _headTargetDegree;
                SetHeadDegree(_headCurrentDegree);
            }
        }

        protected abstract void SetBodyDegree(float degree);
        protected abstract void SetHeadDegree(float degree);

        public void SetAnimationScale(float scale)
        {
            _animationScale = scale;
        }

        public System.Action<AnimationKeyFrameData> OnAnimationKeyTrigger;


        protected abstract void UpdateFrameSelf(float deltaTime);
        protected abstract void UpdateLogicSelf();

        public virtual void SimluteLinkTransform(UnityEngine.Transform transRet, string animName, float faceDegree, string dummyPath) { }

        public virtual void SetAnimatorParamFloat(string name, float value) { }


        public virtual void ChangeSkin(string drawableId) { }


        public virtual AnimationData GetAnimationData(string animName)
        {
            return null;
        }

        protected abstract Transform FindTransform();


        private float _currentAlpha = 1.0f;
        private float _currentAlphaTarget = 1.0f;
        public void SetAlphaTarget(float alpha, bool isImmediate)
        {
            _currentAlphaTarget = alpha;
            if (isImmediate)
            {
                _currentAlpha = this._currentAlphaTarget;
                SetAlpha(_currentAlpha);
            }
        }
        protected abstract void SetAlpha(float alpha);

        public bool IsUseAnimationFace = false;
        public bool IsUseAnimationFaceOver = false;

        public float PosToDegree(Vector3 pos)
        {
            float ret = 0;
            Vector3 myPos = MyTransform.position;

            var dirWorld = pos - myPos;
            dirWorld.z = 0;
            dirWorld.y = dirWorld.y / CAMERA_SIN;
            ret = Vector3.Angle(dirWorld, Vector3.right);
            if (dirWorld.y > 0)
            {
                ret = -ret;
            }

            return ret;
        }

        /// <summary>
        /// Does nothing while an animation drives facing. It re-aims at the body target, eases the
        /// body angle by a factor of 10 × deltaTime and snaps within 0.5°. The head goal is then
        /// recomputed against the current body angle, clamped and eased the same way.
        /// </summary>
        private void UpdateFace()
        {
            if (IsUseAnimationFace)
            {
                return;
            }
            if (_bodyLookTarget != null)
            {
                this.LookAt(_bodyLookTarget.GetLookAtWorldPos());
            }
            // Computed before the lerp, so a frame that reaches the target still applies it.
            // Paused frames, with deltaTime 0, skip applying.
            bool needSet = (_bodyDegree != _bodyDegreeTarget)
                           && (Time.deltaTime != 0);
            _bodyDegree = Mathf.LerpAngle(_bodyDegree, _bodyDegreeTarget, 10 * UnityEngine.Time.deltaTime);
            if (needSet)
            {
                if (Mathf.Abs(_bodyDegree - _bodyDegreeTarget) < 0.5f)
                {
                    _bodyDegree = _bodyDegreeTarget;
                }
                this.SetBodyDegree(_bodyDegree);
            }

            if (_headTarget != null)
            {
                _headTargetDegree = this.PosToDegree(_headTarget.GetLookAtWorldPos());
                _headTargetDegree -= _bodyDegree;
                while (_headTargetDegree > 180)
                {
                    _headTargetDegree -= 360;
                }
                while (_headTargetDegree < -180)
                {
                    _headTargetDegree += 360;
                }
                _headTargetDegree = Mathf.Clamp(_headTargetDegree, -HeadDegreeMax, HeadDegreeMax);
            }

            bool needSetHead = _headCurrentDegree != _headTargetDegree
                               && (Time.deltaTime != 0);
            _headCurrentDegree = Mathf.LerpAngle(_headCurrentDegree, _headTargetDegree, 10 * UnityEngine.Time.deltaTime);
            if (needSetHead)
            {
                if (Mathf.Abs(_headCurrentDegree - _headTargetDegree) < 0.5f)
                {
                    _headCurrentDegree = _headTargetDegree;
                }
            }
            // Unlike the body angle, the head angle is applied on every call, even when it has not
            // changed.
            this.SetHeadDegree(_headCurrentDegree);
        }




        /// <summary>
        /// Eases by a factor of 7 × deltaTime and snaps within 0.01. For example, going from 1
        /// toward 0 with deltaTime 0.02 covers 14% of the gap, reaching 0.86.
        /// </summary>
        private void UpdateAlpha()
        {
            if (_currentAlpha != this._currentAlphaTarget)
            {
                _currentAlpha = Mathf.Lerp(_currentAlpha, this._currentAlphaTarget, 7 * UnityEngine.Time.deltaTime);
                if (Mathf.Abs(this._currentAlphaTarget - this._currentAlpha) < 0.01f)
                {
                    _currentAlpha = this._currentAlphaTarget;
                }
                SetAlpha(_currentAlpha);
            }
        }

        /// <summary>
        /// Only removes the object from the registry; it does not call Unload.
        /// </summary>
        public void Destroy()
        {
            DrawableObject.sDrawableObjList.Remove(this);
        }

        /// <summary>
        /// The subclass advances its animation first, then facing and alpha are applied on top of
        /// that frame's pose.
        /// </summary>
        public void UpdateFrame(float deltaTime)
        {
            this.UpdateFrameSelf(deltaTime);
            this.UpdateFace();
            this.UpdateAlpha();
        }

        public void UpdateLogic()
        {
            this.UpdateLogicSelf();
        }
    }
}
