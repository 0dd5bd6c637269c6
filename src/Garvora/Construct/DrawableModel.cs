/*
 * Renders a drawable as an instantiated 3D prefab whose Animator is stepped by hand instead of by
 * the engine. Init starts an async prefab load. OnPrefabLoaded then instantiates the prefab,
 * merges several skinned meshes into one renderer, builds helper transforms for head turning and
 * facing, calls the load callback and replays any animation asked for before loading finished.
 * Each frame UpdateFrameSelf pulls overshooting time back into range, advances the Animator by
 * deltaTime times the animation scale, feeds the key observer, raises key events and tracks when a
 * cross-fade completes. ChangeSkin swaps the active SkinnedMeshRenderer and caches each skin after
 * retargeting it onto this model's bones; _mats is refreshed whenever _renderer changes, so alpha
 * and unload act on the active skin.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Garvora.Construct
{
    public class DrawableModel : DrawableObject
    {
        /// <summary>
        /// Resources-relative folder. The model or skin name is appended after a slash, so a name
        /// "X" loads "Prefab/Model/X".
        /// </summary>
        private static readonly string PrefabResourcesPath = "Prefab/Model";

        /// <summary>
        /// Null until the prefab has loaded. PlayAnimation queues its request and UpdateFrameSelf
        /// does nothing while it is null.
        /// </summary>
        private Animator _animator;

        private Transform _transform;

        /// <summary>
        /// Active renderer whose materials are held in _mats. It is first set to CombineMeshes'
        /// result and is later replaced by ChangeSkin.
        /// </summary>
        private Renderer _renderer;


        /// <summary>
        /// Helper created as a sibling of the head bone. SetHeadDegree briefly reparents the head
        /// under it to apply a pitch.
        /// </summary>
        private Transform _transHeadRotater;

        private Transform _headBone;

        /// <summary>
        /// Tracks animation key events for the clip being played. It is created once the Animator
        /// exists and is cleared by Unload.
        /// </summary>
        private AnimationKeyObserver _keyObserver;

        private string _modelName;

        private Material[] _mats;

        /// <summary>
        /// State the Animator has settled on. Play calls update it, and so does the end of a
        /// cross-fade. It is used for time correction and to restore the pose in
        /// SimluteLinkTransform.
        /// </summary>
        private string _currentAnim = "zhanli";

        /// <summary>
        /// Cache of retargeted skins keyed by drawable id, so each skin prefab is instantiated and
        /// bone-mapped only once.
        /// </summary>
        private Dictionary<string, SkinnedMeshRenderer> _skinDict = new Dictionary<string, SkinnedMeshRenderer>();


        //cross fade
        public static bool sIsUseCrossFade = true;

        /// <summary>
        /// True from the start of a cross-fade until UpdateFrameSelf sees the Animator's current
        /// state match _crossFadeTarget.
        /// </summary>
        private bool _isCrossFading;

        private string _crossFadeTarget;

        /// <summary>
        /// Seconds since the cross-fade began. UpdateFrameSelf accumulates it, and GetAnimationTime
        /// reports it during the fade.
        /// </summary>
        private float _crossFadeTime;

        /// <summary>
        /// Set by PlayReverseAnimation. The next PlayAnimation skips cross-fading and clears the
        /// flag.
        /// </summary>
        private bool _isLastAnimationReverse;


        /// <summary>
        /// Animation requested before the Animator existed. OnPrefabLoaded plays it and then clears
        /// it.
        /// </summary>
        private string _animationAfterLoad = string.Empty;

        /// <summary>
        /// Marker under Bip001 that PlayAnimation converts to a body angle before it switches
        /// states.
        /// </summary>
        private Transform _transFaceTarget;
        /// <summary>
        /// The model's own skin, kept so that ChangeSkin with this object's own id can switch back
        /// to it.
        /// </summary>
        private SkinnedMeshRenderer _skinOrigin;


        /// <summary>
        /// Only records the name; loading starts when the base class calls Init.
        /// </summary>
        public DrawableModel(string modelName)
        {
            _modelName = modelName;
        }

        protected override void Init(System.Action<DrawableObject> onComplete)
        {
            LoadPrefab(onComplete);
        }

        /// <summary>
        /// Callback held across the async load and invoked from OnPrefabLoaded.
        /// </summary>
        private System.Action<DrawableObject> _onLoadComplete;

        private void LoadPrefab(System.Action<DrawableObject> onComplete)
        {
            _onLoadComplete = onComplete;
            // The prefab arrives later through OnPrefabLoaded. Until then _animator is null, so
            // PlayAnimation only remembers its request and UpdateFrameSelf returns early.
            GameAssetManager.LoadPrefabAsync(PrefabResourcesPath + "/" + _modelName, OnPrefabLoaded);
        }

        private void OnPrefabLoaded(GameObject prefab)
        {
            var model = GameObject.Instantiate(prefab);
            //animatior 
            _animator = model.GetComponentInChildren<Animator>();
            _transform = model.transform;
            _renderer = CombineMeshes(model);
            // Disabled so the Animator does not advance by itself. UpdateFrameSelf advances it
            // manually with deltaTime times the animation scale, and that scale may be negative
            // for reverse play.
            _animator.enabled = false;

            _transHeadRotater = new GameObject("HeadRotater").transform;
            // Head bone found by a fixed path on the rig. SetHeadDegree rotates it.
            _headBone = _animator.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 Head");
            // With identity local values under the head's parent, the rotater coincides with that
            // parent's space. Moving the head into it and back therefore keeps the head's local
            // pose apart from the added rotation.
            _transHeadRotater.SetParent(_headBone.transform.parent);
            _transHeadRotater.localScale = Vector3.one;
            _transHeadRotater.localEulerAngles = Vector3.zero;
            _transHeadRotater.localPosition = Vector3.zero;

            // Renderer.materials hands back per-renderer material instances, which is why SetAlpha
            // can change them individually and Unload destroys them.
            _mats = _renderer.materials;
            for (int i = 0; i < _mats.Length; ++i)
            {
                int queue = _mats[i].renderQueue;
                // Rebinds each material to the shader found under the same name. Assigning a
                // shader can reset the render queue, so the queue is saved first and restored
                // afterwards.
                _mats[i].shader = Shader.Find(_mats[i].shader.name);
                _mats[i].renderQueue = queue;
            }

            // Built only now because it needs the loaded Animator. PlayAnimation and
            // UpdateFrameSelf call into it.
            _keyObserver = new AnimationKeyObserver(_animator, DrawableID);

            _transFaceTarget = new GameObject("_FaceTarget").transform;
            _transFaceTarget.parent = _animator.transform.Find("Bip001");
            // Places the marker at x = -1 and z = minus Bip001's local y. With Bip001 at local y
            // 0.8, the marker sits at (-1, 0, -0.8) relative to Bip001.
            _transFaceTarget.localPosition = new Vector3(-1, 0, -_animator.transform.Find("Bip001").localPosition.y);
            _transFaceTarget.localEulerAngles = Vector3.zero;
            _transFaceTarget.localScale = Vector3.one;

            // Captured after combining, so ChangeSkin can return to this skin later.
            _skinOrigin = model.GetComponentInChildren<SkinnedMeshRenderer>();

            // The callback runs before the queued animation. Because _animator is already set, any
            // PlayAnimation it makes plays directly.
            if (_onLoadComplete != null)
            {
                _onLoadComplete(this);
            }

            if (!string.IsNullOrEmpty(_animationAfterLoad))
            {
                PlayAnimation(_animationAfterLoad);
                _animationAfterLoad = string.Empty;
            }
        }


        /// <summary>
        /// Merges all skinned meshes under the model into the first renderer. Each submesh becomes
        /// one CombineInstance, materials are concatenated in the same renderer order, and bones
        /// are matched by name against every transform in the hierarchy. When there is at most one
        /// renderer, the first is returned unchanged.
        /// </summary>
        private Renderer CombineMeshes(GameObject go)
        {
            var rendererArray = go.GetComponentsInChildren<SkinnedMeshRenderer>();
            var allTransform = go.GetComponentsInChildren<Transform>();

            if (rendererArray.Length <= 1)
            {
                return rendererArray[0];
            }

            Debug.LogWarning("rendererArray.Length = " + rendererArray.Length);

            //combine renderer
            List<CombineInstance> combineList = new List<CombineInstance>();
            List<Material> materials = new List<Material>();
            List<Transform> bonesTransform = new List<Transform>();
            for (int i = 0; i < rendererArray.Length; ++i)
            {
                materials.AddRange(rendererArray[i].sharedMaterials);
                // One entry per submesh keeps geometry in step with the collected materials. For
                // example, renderers with 2 and 1 submeshes yield 3 entries, matching 3 materials
                // when each renderer has one material per submesh.
                for (int iMesh = 0; iMesh < rendererArray[i].sharedMesh.subMeshCount; ++iMesh)
                {
                    CombineInstance comnb = default(CombineInstance);
                    Debug.LogWarning("Mesh Name : " + rendererArray[i].sharedMesh.name);
                    comnb.mesh = rendererArray[i].sharedMesh;
                    comnb.subMeshIndex = iMesh;
                    combineList.Add(comnb);
                }

                //get bones transforms
                foreach (Transform t1 in rendererArray[i].bones)
                {
                    // The first transform with the same name wins, and the inner search stops
                    // there.
                    foreach (Transform t2 in allTransform)
                    {
                        if (t1.name == t2.name)
                        {
                            bonesTransform.Add(t2);
                            break;
                        }
                    }
                }
            }

            Debug.LogWarning("combineList.Count = " + combineList.Count);

            rendererArray[0].sharedMesh = new Mesh();
            // mergeSubMeshes false keeps each entry as its own submesh, so each can keep its
            // material. useMatrices false ignores the source transforms.
            rendererArray[0].sharedMesh.CombineMeshes(combineList.ToArray(), false, false);
            //set bones
            rendererArray[0].bones = bonesTransform.ToArray();

            // The materials list was built in renderer order, so it lines up with the submesh
            // order of the combined mesh.
            rendererArray[0].materials = materials.ToArray();

            for (int i = 1; i < rendererArray.Length; ++i)
            {
                // Destroys the other renderers' objects, whose geometry now lives in the first
                // renderer.
                GameObject.Destroy(rendererArray[i].gameObject);
            }
            return rendererArray[0];
        }


        /// <summary>
        /// Passing this object's own id switches back to the original skin. Any other id must name
        /// a Model-type resource: its prefab is loaded synchronously from Resources, retargeted
        /// onto this skeleton, cached, then shown while the previous renderer is hidden. Ids that
        /// are unknown or not of Model type change nothing.
        /// </summary>
        public override void ChangeSkin(string drawableId)
        {
            if (drawableId == DrawableID)
            {
                if (_renderer != _skinOrigin)
                {
                    _renderer.gameObject.SetActive(false);
                    _skinOrigin.gameObject.SetActive(true);
                    _renderer = _skinOrigin;
                    _mats = _renderer.materials;
                }
                return;
            }
            DrawableResInfoData resInfoData = ConfManager.Instance.LoadDrawableResInfoSheet().GetDrawableResInfoData(drawableId);
            if (resInfoData == null || resInfoData.Type != (int)DrawType.Model)
            {
                return;
            }

            SkinnedMeshRenderer skinSkinned = null;
            if (_skinDict.ContainsKey(drawableId))
            {
                skinSkinned = _skinDict[drawableId];
            }
            else
            {
                GameObject skinPrefab = Resources.Load(PrefabResourcesPath + "/" + resInfoData.Name, typeof(GameObject)) as GameObject;
                GameObject go = GameObject.Instantiate(skinPrefab);

                skinSkinned = go.GetComponentInChildren<SkinnedMeshRenderer>();
                Transform[] bones = new Transform[skinSkinned.bones.Length];
                for (int i = 0; i < skinSkinned.bones.Length; ++i)
                {
                    Transform bone = skinSkinned.bones[i];
                    // Builds the bone's path upward until Bip001 or the root, then finds the same
                    // path under this model's Animator. For example, Head under Neck under Bip001
                    // gives "Bip001/Neck/Head".
                    string path = bone.gameObject.name;
                    while (true)
                    {
                        bone = bone.parent;
                        if (bone == null)
                        {
                            break;
                        }

                        path = bone.gameObject.name + "/" + path;
                        if (bone.gameObject.name == "Bip001")
                        {
                            break;
                        }
                    }

                    //load bone from path
                    bones[i] = _animator.transform.Find(path);
                }
                // The skin now deforms with this model's skeleton. Its renderer is moved under the
                // Animator before the loaded prefab is destroyed, so the renderer survives that
                // Destroy.
                skinSkinned.bones = bones;
                skinSkinned.transform.parent = _animator.transform;
                skinSkinned.transform.localPosition = Vector3.zero;
                GameObject.Destroy(go);
                _skinDict[drawableId] = skinSkinned;
            }

            // Activates the new skin before hiding the old one. When the chosen skin is already
            // active, nothing changes.
            if (skinSkinned != _renderer)
            {
                skinSkinned.gameObject.SetActive(true);

                var renderOld = _renderer;
                _renderer = skinSkinned;
                _mats = _renderer.materials;
                renderOld.gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// Destroys the material instances in _mats, then those of every cached skin and of the
        /// original skin, skipping whichever one is the active renderer so its materials are not
        /// destroyed a second time. Returns at once if the model never loaded.
        /// </summary>
        public override void Unload()
        {
            if (_mats == null)
            {
                return;
            }
            for (int i = 0; i < _mats.Length; ++i)
            {
                Material.Destroy(_mats[i]);
            }
            foreach (var skin in _skinDict.Values)
            {
                if (skin != _renderer)
                {
                    foreach (var mat in skin.materials) Material.Destroy(mat);
                }
            }
            if (_skinOrigin != _renderer)
            {
                foreach (var mat in _skinOrigin.materials) Material.Destroy(mat);
            }
            _keyObserver = null;
        }


        /// <summary>
        /// Before the prefab loads, it only remembers the name. After that it checks the state
        /// exists on layer 0. It then either cross-fades over 0.3 s of fixed time or plays
        /// instantly from time 0, evaluates the pose with Update(0) and notifies the key observer.
        /// Cross-fade is skipped after a reverse animation, or when animation-driven facing is
        /// being finished; in that last case the body is snapped to TargetBodyDegree and both
        /// facing flags are cleared.
        /// </summary>
        public override void PlayAnimation(string anim, bool isCrossFade = true)
        {
            if (_animator == null)
            {
                _animationAfterLoad = anim;
                return;
            }
            if (_animator.HasState(0, Animator.StringToHash(anim)) == false)
            {
                Debug.LogError("State NOT Found ! : " + anim);
                return;
            }

            if (_isLastAnimationReverse || (IsUseAnimationFace && IsUseAnimationFaceOver))
            {
                isCrossFade = false;
            }

            if (IsUseAnimationFace && IsUseAnimationFaceOver)
            {
                Debug.LogWarning("_transFaceTarget.position = ");
                Debug.LogWarning("_transFaceTarget.position = " + _transFaceTarget.position);
                Debug.LogWarning("center.position = " + MyTransform.position);
            }

            // Computed before the switch; it is only written to the log below.
            float prevBodyDegree = this.PosToDegree(_transFaceTarget.position);

            if (sIsUseCrossFade && isCrossFade != false)
            {
                _isCrossFading = true;
                _crossFadeTarget = anim;
                // Only _crossFadeTarget changes here. _currentAnim keeps the old state until
                // UpdateFrameSelf sees the target become current.
                _animator.CrossFadeInFixedTime(anim, 0.3f, 0, 0);
                _crossFadeTime = 0;
            }
            else
            {
                _animator.Play(anim, 0, 0);
                _currentAnim = anim;
            }
            // Update(0) applies the new state right away, because the disabled Animator would
            // otherwise not change until the next manual update.
            _animator.Update(0);
            _keyObserver.DoWhilePlayAnimation(anim);


            _isLastAnimationReverse = false;

            if (IsUseAnimationFace && IsUseAnimationFaceOver)
            {
                Debug.LogWarning("prevBodyDegree = " + prevBodyDegree);
                _bodyDegree = TargetBodyDegree;
                this.SetBodyDegree(TargetBodyDegree);

                IsUseAnimationFace = false;
                IsUseAnimationFaceOver = false;
            }
        }


        /// <summary>
        /// Starts the clip at its end (normalized time 1) with no cross-fade, so a negative
        /// animation scale in UpdateFrameSelf runs it backward. The key observer also receives the
        /// clip's duration. Does nothing when the clip has no animation data.
        /// </summary>
        public override void PlayReverseAnimation(string anim)
        {
            var info = _animator.GetAnimationData(anim);
            if (info == null)
            {
                return;
            }
            _animator.Play(anim, 0, 1f);
            _currentAnim = anim;
            _animator.Update(0);
            _keyObserver.DoWhilePlayAnimation(anim, info.Duration);

            _isLastAnimationReverse = true;
        }


        /// <summary>
        /// A pending cross-fade to anim counts as playing. Otherwise anim must be the current
        /// layer-0 state. A looping state always counts as playing; a non-looping one ends once
        /// normalized time reaches 1 going forward or 0 going backward. For example, t = 1.2 at
        /// scale 1 returns false, and t = 0.5 returns true.
        /// </summary>
        public override bool IsAnimationPlaying(string anim)
        {
            if (_animator == null)
            {
                return false;
            }
            if (_isCrossFading && _crossFadeTarget == anim)
            {
                Log("isCrossFading");
                return true;
            }

            var info = _animator.GetCurrentAnimatorStateInfo(0);
            if (info.IsName(anim) == false)
            {
                Log("name Not OK");
                return false;
            }

            float t = info.normalizedTime;
            bool loop = info.loop;
            if (loop == false)
            {
                if ((t >= 1.0f && _animationScale > 0)
                    || (t <= 0.0f && _animationScale < 0))
                {
                    return false;
                }
            }
            return true;
        }

        public override bool IsCurrentAnimationLooping()
        {
            return _animator.GetCurrentAnimatorStateInfo(0).loop;
        }

        /// <summary>
        /// When cross-fading into the state already recorded as current, returns the elapsed fade
        /// seconds. Otherwise it converts layer-0 normalized time to seconds within one cycle,
        /// clamping negative times to 0. For example, t = 2.25 on a 4 s clip gives 0.25 × 4 = 1 s.
        /// </summary>
        public override float GetAnimationTime()
        {
            if (_isCrossFading && _crossFadeTarget == _currentAnim)
            {
                return _crossFadeTime;
            }
            else
            {
                var info = _animator.GetCurrentAnimatorStateInfo(0);
                float normalizedTime = info.normalizedTime;
                if (normalizedTime < 0)
                {
                    normalizedTime = 0;
                }

                return (normalizedTime % 1) * info.length;
            }
        }

        public override Transform GetTransformFoot()
        {
            return _animator.transform;
        }


        protected override Transform FindTransform()
        {
            return _transform;
        }

        /// <summary>
        /// Outside a cross-fade, it first pulls normalized time back into range when it has passed
        /// the start while playing forward, or the end while playing backward, and resyncs the
        /// observer. It then advances by deltaTime × scale, lets the observer check for keys and
        /// forwards each fired key to OnAnimationKeyTrigger. Finally it ends the cross-fade once
        /// the target state is current.
        /// </summary>
        protected override void UpdateFrameSelf(float deltaTime)
        {
            if (_animator == null)
            {
                return;
            }
            if (_isCrossFading == false)
            {
                //adjust
                bool adjust = false;
                var info = _animator.GetCurrentAnimatorStateInfo(0);
                if (info.normalizedTime < 0 && _animationScale > 0)
                {
                    if (_animator.GetAnimationData(_currentAnim) != null)
                    {
                        // Example: normalized time -0.1 on a 2 s clip steps forward by 0.1 × 2 =
                        // 0.2 s, which lands on the start.
                        _animator.Update((-1) * info.normalizedTime * _animator.GetAnimationData(_currentAnim).Duration);
                        adjust = true;
                    }
                }
                else if (info.normalizedTime > 1 && _animationScale < 0 && _animator.GetAnimationData(_currentAnim) != null)
                {
                    // Example: normalized time 1.05 on a 2 s clip steps back by 0.05 × 2 = 0.1 s,
                    // which lands on the end.
                    _animator.Update((-1) * (info.normalizedTime - 1) * _animator.GetAnimationData(_currentAnim).Duration);
                    adjust = true;
                }

                if (adjust)
                {
                    _keyObserver.SetTime(GetAnimationTime());
                }
            }

            //update animator
            _animator.Update(deltaTime * _animationScale);
            // The scale is set on the observer before UpdateCheck runs.
            _keyObserver.AnimationScale = _animationScale;
            _keyObserver.UpdateCheck(deltaTime);

            if (OnAnimationKeyTrigger != null)
            {
                for (int i = 0; i < _keyObserver.CurrentEvents.Count; ++i)
                {
                    var key = _keyObserver.GetKeyInfo(_keyObserver.CurrentEvents[i]);
                    OnAnimationKeyTrigger(key);
                }
            }

            if (_isCrossFading)
            {
                if (_animator.GetCurrentAnimatorStateInfo(0).IsName(_crossFadeTarget))
                {
                    _isCrossFading = false;
                    _currentAnim = _crossFadeTarget;
                }
                // Fade time still accumulates on the frame in which the fade completes.
                _crossFadeTime += deltaTime;
            }
        }

        /// <summary>
        /// Sets the Animator transform's local yaw to 90 + degree, so degree 0 gives 90° and degree
        /// -30 gives 60°.
        /// </summary>
        protected override void SetBodyDegree(float degree)
        {
            Vector3 angle = _animator.transform.localEulerAngles;
            angle.y = 90 + degree;
            _animator.transform.localEulerAngles = angle;
        }

        /// <summary>
        /// Pitches the head bone by -degree around x without leaving an extra parent. The rotater
        /// is reset to the head's parent space, the head is moved into it, the rotater is rotated
        /// and the head is moved back. Reparenting keeps the world pose, so the rotation ends up in
        /// the head's local rotation. The saved local scale and position are then restored.
        /// </summary>
        protected override void SetHeadDegree(float degree)
        {
            if (_headBone == null)
            {
                return;
            }
            Vector3 oldScale = _headBone.localScale;
            Vector3 oldPos = _headBone.localPosition;

            _transHeadRotater.localScale = Vector3.one;
            _transHeadRotater.localEulerAngles = Vector3.zero;
            _transHeadRotater.localPosition = Vector3.zero;

            _headBone.transform.parent = _transHeadRotater;
            _transHeadRotater.localEulerAngles = new Vector3(-degree, 0, 0);

            _headBone.transform.parent = _transHeadRotater.parent;
            _headBone.localScale = oldScale;
            _headBone.localPosition = oldPos;
        }

        protected override void UpdateLogicSelf()
        {

        }

        /// <summary>
        /// Depth of the active renderer's bounds center rather than of the transform; 0 before
        /// load.
        /// </summary>
        public override float RenderZ
        {
            get
            {
                if (_renderer == null)
                {
                    return 0;
                }
                return _renderer.bounds.center.z;
            }
        }

        /// <summary>
        /// Writes one _Alpha value to every material of the active renderer; inactive skins keep
        /// whatever value they had.
        /// </summary>
        protected override void SetAlpha(float alpha)
        {
            if (_mats == null)
            {
                return;
            }
            for (int i = 0; i < _mats.Length; ++i)
            {
                _mats[i].SetFloat("_Alpha", alpha);
            }
        }

        /// <summary>
        /// Samples where a dummy transform sits on the first frame of animName when facing
        /// faceDegree, and copies its world position and rotation into transRet. It then restores
        /// the body angle, the current state and its normalized time, each pose being evaluated
        /// with Update(0) within this one call.
        /// </summary>
        public override void SimluteLinkTransform(Transform transRet, string animName, float faceDegree, string dummyPath)
        {
            var info = _animator.GetCurrentAnimatorStateInfo(0);

            float normalizedTime = info.normalizedTime;
            _animator.Play(animName, 0, 0);
            _animator.Update(0);
            SetBodyDegree(faceDegree);
            var dummy = _animator.transform.Find(dummyPath);
            transRet.position = dummy.position;
            transRet.eulerAngles = dummy.eulerAngles;
            SetBodyDegree(_bodyDegree);

            _animator.Play(_currentAnim, 0, normalizedTime);
            _animator.Update(0);

        }

        public override void SetAnimatorParamFloat(string name, float value)
        {
            _animator.SetFloat(name, value);
        }

        public override AnimationData GetAnimationData(string animName)
        {
            return _animator.GetAnimationData(animName);
        }



    }
}
