/*
 * Wraps a Spine skeleton as a drawable town object. Init loads a prefab asynchronously from
 * Prefab/Spine by name, and OnSpineLoaded instantiates it, caches its skeleton, renderer and
 * materials, replays any animation requested during the load, and then calls the stored completion
 * callback. After loading, the skeleton only advances when UpdateFrameSelf gives it a frame delta.
 * Each animation name is a base name plus a suffix chosen by the current direction, and the same
 * direction entry decides whether the skeleton is mirrored on x.
 */
using UnityEngine;
using Spine.Unity;
using System;

namespace Garvora.Construct
{
    public class DrawableSpine : DrawableObject
    {
        static readonly string PrefabResourcesPath = "Prefab/Spine";
        /// <summary>
        /// Indexed by _currentDirection. The first value of a row is appended to the animation
        /// name, and the second is multiplied into the skeleton's x scale, so -1 mirrors it. For
        /// example, direction 3 gives row {3, 1}: animation "daiji_3" with a positive x scale.
        /// </summary>
        static readonly int[][] DirectionRenderData = {
            new int[]{4, -1},
            new int[]{3, -1},
            new int[]{2, 1},
            new int[]{3, 1},
            new int[]{4, 1},
            new int[]{5, 1},
            new int[]{6, 1},
            new int[]{5, -1},
        };

        static readonly string[] LoopAnimations = {
            "zhanli",
            "daiji",
            "zoulu",
        };

        string _spineName;
        private SkeletonAnimation _skeletonAniamtion;
        private Transform _transform;
        private Renderer _renderer;
        private Material[] _mats;
        private const float DirectionDegree = 45;        
        private int _currentDirection = 3;
        private string _currentAnimationName;
        /// <summary>
        /// Holds a request made before the prefab finished loading; an empty value means nothing is
        /// pending.
        /// </summary>
        private string _animationAfterLoad = string.Empty;
        private Action<DrawableObject> _onSpineLoaded;
        public DrawableSpine(string spineName)
        {
            _spineName = spineName;
        }

        protected override void Init(Action<DrawableObject> onComplete)
        {
            LoadPrefab(onComplete);
        }
        
        private void LoadPrefab(Action<DrawableObject> onComplete)
        {
            // The callback is stored because the load completes later, inside OnSpineLoaded.
            _onSpineLoaded = onComplete;
            GameAssetManager.LoadPrefabAsync(PrefabResourcesPath + "/" + _spineName, OnSpineLoaded);
        }

        private void OnSpineLoaded(GameObject prefab)
        {
            GameObject go = GameObject.Instantiate(prefab) as GameObject;
            _skeletonAniamtion = go.GetComponentInChildren<SkeletonAnimation>();
            _transform = go.transform;
            _skeletonAniamtion.Initialize(true);
            _renderer = _skeletonAniamtion.GetComponent<Renderer>();
            // With the component disabled, Unity no longer updates it each frame, so
            // UpdateFrameSelf drives it by hand.
            _skeletonAniamtion.enabled = false;
            // Reading materials gives this renderer its own material instances, which SetAlpha
            // edits and Unload destroys.
            _mats = _renderer.materials;
            // Reapplies any saved renderer data on the root object after half a second. The timer
            // key includes DrawableID, so each drawable has its own delay, and the timer is tied
            // to the instantiated object.
            TimerUtility.Instance.AddDelay("SpineRenderFix_" + DrawableID, 0.5f, () =>
            {
                var c = go.GetComponent<RendererDataSave>();
                if (c != null)
                {
                    c.LoadData2();
                }
            }, _transform.gameObject);
            // Replayed before the completion callback runs, so callers find the requested
            // animation already set.
            if (!string.IsNullOrEmpty(_animationAfterLoad))
            {
                PlayAnimation(_animationAfterLoad);
                _animationAfterLoad = string.Empty;
            }
            if (_onSpineLoaded != null)
            {
                _onSpineLoaded(this);
            }
        }

        private int DegreeToDirection(float degree)
        {
            return 3;
        }

        private bool IsAnimationLoop(string animName)
        {
            for (int i = 0; i < LoopAnimations.Length; i++)
            {
                if (LoopAnimations[i] == animName)
                {
                    return true;
                }
            }
            return false;
        }
         
        public override void Unload()
        {
            if (_mats == null)
            {
                return;
            }
            for (int i = 0; i < _mats.Length; i++)
            {
                GameObject.Destroy(_mats[i]);
            }
        }        
        
        public override void PlayAnimation(string anim, bool isCrossFade = true)
        {
            // Before the skeleton exists, the name is only remembered, and a later call made
            // before loading replaces it.
            if (_skeletonAniamtion == null)
            {
                _animationAfterLoad = anim;
                return;
            }
            // Every name other than "zoulu" becomes "daiji", so these two are the only base names
            // ever played.
            if (anim != "zoulu")
            {
                anim = "daiji";
            }
            int[] render = DirectionRenderData[_currentDirection];
            string animName = anim +"_"+ render[0];            
            _skeletonAniamtion.loop = IsAnimationLoop(anim);
            _skeletonAniamtion.AnimationName = animName;
            _currentAnimationName = anim;            
            _skeletonAniamtion.Restart();
            // The x scale keeps its magnitude and takes its sign from the direction row, so
            // repeated calls never compound the flip.
            Vector3 scale = _skeletonAniamtion.transform.localScale;
            scale.x = Mathf.Abs(scale.x) * render[1];
            _skeletonAniamtion.transform.localScale = scale;
        }

        public override void PlayReverseAnimation(string anim) { }

        public override bool IsAnimationPlaying(string anim)
        {
            if (anim == "zhanli")
            {
                anim = "daiji";
            }
            if (_skeletonAniamtion == null)
            {
                return false;
            }
            return _currentAnimationName == anim && _skeletonAniamtion.IsPlaying;
        }

        public override bool IsCurrentAnimationLooping()
        {
            return false;
        }

        public override float GetAnimationTime()
        {
            return _skeletonAniamtion.GetPlayTime();
        }
        
        public override Transform GetTransformFoot()
        {
            return _skeletonAniamtion.transform;
        }

        protected override Transform FindTransform()
        {
            return _transform;
        }

        protected override void UpdateFrameSelf(float deltaTime)
        {
            if(_skeletonAniamtion != null)
            {
                _skeletonAniamtion.Update(deltaTime);
                //刷新，防止动作组件重置调整后的顶点位置
                _skeletonAniamtion.LateUpdate();
            }
        }

        protected override void SetBodyDegree(float degree)
        {
            int newDire = DegreeToDirection(degree);
            if (_currentDirection != newDire)
            {
                _currentDirection = newDire;
                // Records how far into the current loop the skeleton is; for example, a play time
                // of 2.5 with a duration of 1.0 gives 0.5. After PlayAnimation restarts the
                // skeleton, it is advanced by that amount, so the new direction continues at the
                // same phase.
                float currentNormalizedPlayTime = _skeletonAniamtion.GetPlayTime() % _skeletonAniamtion.GetDuration();
                PlayAnimation(_currentAnimationName);
                _skeletonAniamtion.Update(currentNormalizedPlayTime);
                _skeletonAniamtion.LateUpdate();
            }            
        }
        protected override void SetHeadDegree(float degree) { }
        protected override void UpdateLogicSelf() {}

        public override float RenderZ
        {
            get
            {
                if(_renderer == null)
                {
                    // Returns zero until the prefab has loaded.
                    return 0.0f;
                }
                return _renderer.bounds.center.z;
            }
        }

        protected override void SetAlpha(float alpha)
        {
            if (_mats == null)
            {
                return;
            }
            for (int i = 0; i < _mats.Length; i++)
            {
                _mats[i].SetFloat("_Alpha", alpha);
            }
            _renderer.materials = _mats;
        }
    } 
}
