/*
 * Drives one spawned effect: it gathers every particle system, animator, legacy animation, sprite
 * sheet, Spine skeleton, trail, audio cue, position lerp and alpha mask under it, restarts them
 * all in OnSpawned, and answers CheckDestroy with whether everything has played out. Ending has
 * two paths: SetDestroyReady stops emission and sets a countdown from the longest trail, while an
 * effect never told to end counts as finished once no looping or still-running part remains.
 * FxManager polls CheckDestroy and then despawns it, or for manual-despawn effects calls
 * CallManualDespawn, which fires OnComplete once and then keeps CheckDestroy false. Simulate steps
 * the parts by hand for editor preview.
 */
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using XLua;

namespace Garvora.Construct
{
    [LuaCallCSharp(GenFlag.No)]
    public class FxObject : MonoBehaviour
    {
        /// <summary>
        /// Filled from this object and all its children by FindFxComponents, which Awake runs.
        /// </summary>
        public HTSpriteSheet[] HTSpriteSheetArray;
        public Animation[] AnimationArray;
        public Animator[] AnimatorArray;
        public ParticleSystem[] ParticleSystemArray;
        public TrailRenderer[] TrailRendererArray;
        public SkeletonAnimation[] SkeletonAnimationArray;
        public AudioInFx[] AudioInFxArray;
        public AnimationPositionLerp[] AnimationPositionLerpArray;
        public AlphaMask[] AlphaMaskArray;

        /// <summary>
        /// Invoked at most once per spawn, from OnDespawned for ordinary effects or from
        /// CallManualDespawn for manual ones, and cleared after it runs.
        /// </summary>
        public Action OnComplete;

        /// <summary>
        /// Set by SetDestroyReady; from then on CheckDestroy looks only at the countdown and live
        /// particles.
        /// </summary>
        private bool _isDestroying;
        /// <summary>
        /// Makes CheckDestroy report done at once, without inspecting particles.
        /// </summary>
        private bool _isDestroyImmediate;
        /// <summary>
        /// Seconds taken from the longest trail time in SetDestroyReady, decreased by Update.
        /// </summary>
        private float _destroyDownCount;
        /// <summary>
        /// Seconds since OnSpawned, compared against particle durations in CheckDestroy.
        /// </summary>
        private float _lifeTime;
        /// <summary>
        /// When set, reaching the finished state leads FxManager to call CallManualDespawn instead
        /// of returning the object to the pool; OnSpawned clears it, so it must be set after each
        /// spawn.
        /// </summary>
        public bool IsManualDespawn;
        /// <summary>
        /// Latched by CallManualDespawn; afterwards CheckDestroy always returns false until the
        /// next OnSpawned.
        /// </summary>
        private bool _isManualDestroyed;
        /// <summary>
        /// When set, Update copies this transform's world rotation every frame.
        /// </summary>
        public Transform TransAngleFollower;

        /**
         * 跟随位置
         */
        public Transform TransPositionFollower;

        /// <summary>
        /// World offset captured in SetFollowTarget and kept constant while following.
        /// </summary>
        private Vector3 _followPositionOffset;

        /// <summary>
        /// Position lerps keyed by their game object name; names must be unique, since
        /// Dictionary.Add in Awake throws on a repeat key.
        /// </summary>
        private Dictionary<string, AnimationPositionLerp> _nameToAnimationLerp =
            new Dictionary<string, AnimationPositionLerp>();

        public void SetAsManualDespawn()
        {
            IsManualDespawn = true;
        }


        /// <summary>
        /// Unknown names are ignored.
        /// </summary>
        public void SetAnimationPositionLerp(string name, int index, Vector3 worldPos)
        {
            if (_nameToAnimationLerp.ContainsKey(name))
            {
                _nameToAnimationLerp[name].SetRealPosition(index, worldPos);
            }
        }

        public void Dispose()
        {
            FxManager.Instance.DisposeFx(this);
        }

        /// <summary>
        /// The flag is set after DisposeFx because SetDestroyReady clears it; set in this order,
        /// the next poll of CheckDestroy returns true.
        /// </summary>
        public void DisposeImmediate()
        {
            FxManager.Instance.DisposeFx(this);
            _isDestroyImmediate = true;
        }

        /// <summary>
        /// Manual time step for previewing: advances animators, particles and Spine skeletons by
        /// deltaTime, then runs OnDespawned when the effect reports it is finished.
        /// </summary>
        public void Simulate(float deltaTime)
        {
            _lifeTime += deltaTime;

            if (_isDestroying && _destroyDownCount > 0)
            {
                _destroyDownCount -= deltaTime;
            }

            //Animator
            for (int i = 0; i < AnimatorArray.Length; i++)
            {
                AnimatorArray[i].Update(deltaTime);
            }

            //Particle System
            for (int i = 0; i < ParticleSystemArray.Length; i++)
            {
                // withChildren is false because the array already holds every child system, so
                // none is stepped twice; restart false adds deltaTime to the current state instead
                // of rewinding.
                ParticleSystemArray[i].Simulate(deltaTime, false, false, false);
            }

            //Spine
            for (int i = 0; i < SkeletonAnimationArray.Length; i++)
            {
                // LateUpdate is called too, so the skeleton is updated and then finalised in the
                // same step without waiting for the engine's frame loop.
                SkeletonAnimationArray[i].Update(deltaTime);
                SkeletonAnimationArray[i].LateUpdate();
            }

            if (CheckDestroy())
            {
                OnDespawned();
            }
        }

        /// <summary>
        /// target must not be null. Example: effect at (5,0,0) and target at (2,0,0) keeps an
        /// offset of (3,0,0), so the effect then stays three units along x from the target.
        /// </summary>
        public void SetFollowTarget(Transform target)
        {
            TransPositionFollower = target;
            _followPositionOffset = transform.position - TransPositionFollower.position;
        }

        /// <summary>
        /// Components are collected once here, the position-lerp map is rebuilt, and the component
        /// disables itself so Update does nothing until OnSpawned enables it.
        /// </summary>
        void Awake()
        {
            FindFxComponents();
            _nameToAnimationLerp.Clear();
            for (int i = 0; i < AnimationPositionLerpArray.Length; i++)
            {
                _nameToAnimationLerp.Add(AnimationPositionLerpArray[i].gameObject.name, AnimationPositionLerpArray[i]);
            }

            enabled = false;
        }

        void Update()
        {
            _lifeTime += Time.deltaTime;

            if (_isDestroying)
            {
                if (_destroyDownCount > 0)
                {
                    _destroyDownCount -= Time.deltaTime;
                }
            }

            //Animator
            for (int i = 0; i < AnimatorArray.Length; i++)
            {
                // Animators are stepped here because OnSpawned disabled them, so they advance only
                // through these manual calls.
                AnimatorArray[i].Update(Time.deltaTime);
            }

            for (int i = 0; i < AnimationPositionLerpArray.Length; i++)
            {
                // Position lerps were disabled in OnSpawned, so this call is what moves them each
                // frame.
                AnimationPositionLerpArray[i].DoPositionLerp();
            }

            if (TransAngleFollower != null)
            {
                transform.eulerAngles = TransAngleFollower.eulerAngles;
            }
            
            // Position follow runs after rotation follow; the offset is in world space, so it does
            // not rotate with the target.
            if (TransPositionFollower != null)
            {
                transform.position = TransPositionFollower.position + _followPositionOffset;
            }
        }

        public void OnSpawned()
        {
            if (!Application.isPlaying)
            {
                // Outside play mode the component lists are gathered again before restarting.
                FindFxComponents();
            }

            _isDestroying = false;
            _isDestroyImmediate = false;
            for (int i = 0; i < ParticleSystemArray.Length; i++)
            {
                ParticleSystemArray[i].Play(false);
            }

            for (int i = 0; i < HTSpriteSheetArray.Length; i++)
            {
                HTSpriteSheetArray[i].Restart();
            }

            for (int i = 0; i < AnimatorArray.Length; i++)
            {
                // Restarts the current state of layer 0 from normalized time 0, applies that pose
                // with a zero-length update, then disables the animator so only Update or Simulate
                // drive it.
                AnimatorStateInfo stateInfo = AnimatorArray[i].GetCurrentAnimatorStateInfo(0);
                AnimatorArray[i].Play(stateInfo.fullPathHash, 0, 0);
                AnimatorArray[i].Update(0);
                AnimatorArray[i].enabled = false;
            }

            for (int i = 0; i < SkeletonAnimationArray.Length; i++)
            {
                // A SpineAnimationQueue, when present, restarts its chain from the first name
                // instead of replaying the skeleton's current animation.
                var squeue = SkeletonAnimationArray[i].GetComponent<SpineAnimationQueue>();
                if (squeue != null)
                {
                    squeue.DoRestart();
                }
                else
                {
                    SkeletonAnimationArray[i].Restart();
                }
            }

            if (Application.isPlaying)
            {
                // Audio cues are scheduled only in play mode.
                for (int i = 0; i < AudioInFxArray.Length; i++)
                {
                    AudioInFxArray[i].Restart();
                }
            }

            for (int i = 0; i < AnimationPositionLerpArray.Length; i++)
            {
                // Disabling stops their own Update from running; FxObject.Update drives them
                // through DoPositionLerp instead.
                AnimationPositionLerpArray[i].enabled = false;
            }


            for (int i = 0; i < AlphaMaskArray.Length; i++)
            {
                AlphaMaskArray[i].IsReset = true;
            }


            // Resetting lifetime and the manual-despawn state before enabling means Update counts
            // from zero for this spawn.
            _lifeTime = 0;
            IsManualDespawn = false;
            _isManualDestroyed = false;
            enabled = true;
        }

        /// <summary>
        /// Clears follow targets and the destroying flag; OnComplete fires here only for ordinary
        /// effects, since manual ones fire it through CallManualDespawn.
        /// </summary>
        public void OnDespawned()
        {
            _isDestroying = false;
            TransAngleFollower = null;
            TransPositionFollower = null;


            if (!IsManualDespawn)
            {
                if (OnComplete != null)
                {
                    OnComplete();
                    OnComplete = null;
                }
            }
        }

        public void CallManualDespawn()
        {
            // Later calls return at once until the next OnSpawned clears the latch.
            if (_isManualDestroyed)
            {
                return;
            }

            if (IsManualDespawn)
            {
                if (OnComplete != null)
                {
                    OnComplete();
                    OnComplete = null;
                }
            }

            _isManualDestroyed = true;
        }
			

        [ContextMenu("检测控件")]
        public void FindFxComponents()
        {

            HTSpriteSheetArray = GetComponentsInChildren<HTSpriteSheet>();
            AnimationArray = GetComponentsInChildren<Animation>();
            AnimatorArray = GetComponentsInChildren<Animator>();
            ParticleSystemArray = GetComponentsInChildren<ParticleSystem>();
            TrailRendererArray = GetComponentsInChildren<TrailRenderer>();
            SkeletonAnimationArray = GetComponentsInChildren<SkeletonAnimation>();
            AudioInFxArray = GetComponentsInChildren<AudioInFx>();
            AnimationPositionLerpArray = GetComponentsInChildren<AnimationPositionLerp>();
            AlphaMaskArray = GetComponentsInChildren<AlphaMask>();
        }

        public void SetDestroyReady()
        {
            // Second and later calls return at once, so the countdown is not reset.
            if (_isDestroying)
            {
                return;
            }

            _isDestroying = true;
            _isDestroyImmediate = false;
            for (int i = 0; i < ParticleSystemArray.Length; i++)
            {
                // Stop(false) halts emission on each system individually; particles already
                // emitted live on until IsAlive turns false.
                ParticleSystemArray[i].Stop(false);
            }

            _destroyDownCount = 0;
            // Example: trails with times 0.5 and 1.2 give a countdown of 1.2 seconds.
            for (int i = 0; i < TrailRendererArray.Length; i++)
            {
                if (TrailRendererArray[i].time > _destroyDownCount)
                {
                    _destroyDownCount = TrailRendererArray[i].time;
                }
            }
        }

        [ContextMenu("检测消失")]
        public void CheckDestroyMenu()
        {
            CheckDestroy(true);
        }
        
        /// <summary>
        /// Order matters: the manual latch wins first, then an ending effect depends only on its
        /// countdown and live particles; otherwise any trail, looping part or still-running part
        /// keeps it alive, and an effect with no parts at all returns true at once. isDebug only
        /// adds animator logging.
        /// </summary>
        public bool CheckDestroy(bool isDebug = false)
        {
            if (_isManualDestroyed)
            {
                return false;
            }

            if (_isDestroying)
            {
                if (_isDestroyImmediate)
                {
                    return true;
                }

                bool r = _destroyDownCount <= 0;

                if (_destroyDownCount <= 0)
                {
                    for (int i = 0; i < ParticleSystemArray.Length; i++)
                    {
                        if (ParticleSystemArray[i].IsAlive())
                        {
                            r = false;
                        }
                    }
                }

                return r;
            }

            // An effect with any trail is never finished on this path and only ends through
            // SetDestroyReady.
            if (TrailRendererArray.Length > 0)
            {
                return false;
            }

            for (int i = 0; i < AnimatorArray.Length; i++)
            {
                AnimatorStateInfo stateIno = AnimatorArray[i].GetCurrentAnimatorStateInfo(0);
                if (isDebug)
                {
                    Debug.LogWarning("stateInfo.loop = " + stateIno.loop);
                    Debug.LogWarning("stateInfo.normalizedTime = " + stateIno.normalizedTime);
                }

                // A looping state, or normalized time below 1 (less than one full pass), keeps the
                // effect alive.
                if (stateIno.loop || stateIno.normalizedTime < 1)
                {
                    return false;
                }
            }

            for (int i = 0; i < ParticleSystemArray.Length; i++)
            {
                var m = ParticleSystemArray[i].main;
                if (m.loop)
                {
                    return false;
                }
                // Example: duration 2, start delay 0.5 and start lifetime 1 mean the system counts
                // as running until lifetime passes 3.5 seconds.
                if (_lifeTime <= ParticleSystemArray[i].main.duration + ParticleSystemArray[i].main.startDelayMultiplier +
                    ParticleSystemArray[i].main.startLifetimeMultiplier)
                {
                    return false;
                }
            }

            for (int i = 0; i < AnimationArray.Length; i++)
            {
                Animation anim = AnimationArray[i];
                // A legacy Animation without a clip is ignored.
                if (anim.clip != null)
                {
                    if (anim.clip.isLooping || anim.isPlaying)
                    {
                        return false;
                    }
                }
            }

            for (int i = 0; i < HTSpriteSheetArray.Length; i++)
            {
                // Every sprite sheet must be one-shot and no longer effecting; any looping sheet
                // keeps the effect alive.
                if (!HTSpriteSheetArray[i].isOneShot || HTSpriteSheetArray[i].IsEffecting)
                {
                    return false;
                }
            }

            for (int i = 0; i < SkeletonAnimationArray.Length; i++)
            {
                if (SkeletonAnimationArray[i].loop || SkeletonAnimationArray[i].IsPlaying)
                {
                    return false;
                }
            }

            return true;
        }
			
	    
    }
}
