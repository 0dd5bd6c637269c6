/*
 * Runs an on-screen preview tool that spawns one configured person model at the world origin. From
 * IMGUI lists the user picks the person, an attached link object and an animation, and can scrub
 * the playing animation frame by frame. Awake loads the person and link tables, spawns the first
 * person and sets up the game camera. OnGUI then redraws every list and the scrub bar on each GUI
 * pass, reading and updating the shared fields _currentPerson, _animator and
 * _currentAnimationName. RefreshAnimator must follow ReloadCurrentPerson, because it reads the
 * Animator from the newly spawned person.
 */
using PelviRio;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Garvora
{
    namespace Construct
    {
        public class ModelPreviewEditor : Singleton<ModelPreviewEditor>
        {
            /// <summary>
            /// Frames per second used to turn clip time into frame numbers: the scrub bar steps by
            /// 1/30 s, the frame label multiplies seconds by 30, and key-frame markers are placed
            /// at FrameIndex / 30.
            /// </summary>
            private const float AnimationSamplingFrequency = 30f;

            public Transform TransModelRoot;

            private PersonBaseInfoData _currentPersonData;

            private string _currentAnimationName;

            private Vector2 _personScrollPos;
            private Vector2 _animationScrollPos;
            private Vector2 _linkSrollPos;
            /// <summary>
            /// Plane through the origin with a normal along negative z, i.e. the z = 0 plane;
            /// Raycast projects the mouse onto it to get a look-at target.
            /// </summary>
            private static Plane sHitPlane = new Plane(Vector3.back, Vector3.zero);

            /// <summary>
            /// Rows of the person and link config sheets, loaded once in Awake; the reload button
            /// clears the manager cache, but these arrays are not reassigned after Awake.
            /// </summary>
            private PersonBaseInfoData[] _personDatas;
            private PersonLinkObjectInfoData[] _linkDatas;

            private Person _currentPerson;
            private float _animationProgress;
            /// <summary>
            /// Animation names found for the current person by ReloadPersonAnimation;
            /// _animationList is rebuilt from it through the search filter on every GUI pass.
            /// </summary>
            private string[] _personAnimationArray;
            private Animator _animator;
            /// <summary>
            /// Whether the preview plays on its own; it is copied into _currentPerson.enabled, and
            /// scrubbing or clicking a key-frame marker sets it to false.
            /// </summary>
            private bool _isAnimatorPlaying = true;


            private string _animationSearchKey = string.Empty;

            /// <summary>
            /// Filtered animation names shown in the right-hand list; it is cleared and refilled on
            /// every OnGUI call, so entries never carry over between passes.
            /// </summary>
            private List<string> _animationList = new List<string>();

            #region Impl Singleton abstract

            /// <summary>
            /// The person sheet must have at least one row, since row 0 is read directly. Tables
            /// load first, then the first row is spawned and given its animation list and Animator,
            /// and only then is the camera set.
            /// </summary>
            protected override void Awake()
            {
                _currentAnimationName = "zhanli";
                _personDatas = SimpleSingleton<ConfManager>.Instance.LoadPersonBaseInfoSheet().DataArray;
                _linkDatas = SimpleSingleton<ConfManager>.Instance.LoadPersonLinkObjectInfoSheet().DataArray;

                _currentPersonData = _personDatas[0];

                ReloadCurrentPerson();
                ReloadPersonAnimation(_currentPersonData.PersonId);

                RefreshAnimator();

                ConstructManager.Instance.GameCamera.transform.localPosition = new Vector3(0, 350, -10000);
                ConstructManager.Instance.GameCamera.orthographicSize = 4;
                ConstructManager.Instance.GameCamera.backgroundColor = new Color32(0, 100, 171, 255);

                ConstructManager.Instance.GameCameraRT.enabled = false;
            }
            #endregion Impl Singleton abstract

            #region UnityCoreFunction
            private static GUISkin GuiSkin = null;
            private void OnGUI()
            {
                // The skin is loaded from Resources once and cached in a static field shared by
                // all instances.
                if (GuiSkin == null)
                {
                    GuiSkin = Resources.Load("GUISkin", typeof(GUISkin)) as GUISkin;
                }
                GUI.skin = GuiSkin;

                // Button size is recomputed on each pass from the screen, so the layout follows
                // resolution changes; for example, 1920x1080 gives buttons 320 by about 98 pixels.
                ConstructUtility.ButtonWidth = Screen.width / 6f;
                ConstructUtility.ButtonHeight = Screen.height / 11f;

                if (GUI.Button(ConstructUtility.ButtonRect(1, 0), "配置表Reload"))
                {
                    SimpleSingleton<ConfManager>.Instance.ClearCache();
                }

                // Upper left half of the screen: one button per person row; the content height
                // (rows times button height) lets the view scroll when the list outgrows half the
                // screen.
                _personScrollPos = GUI.BeginScrollView(new Rect(0, 0, ConstructUtility.ButtonWidth, Screen.height / 2f), _personScrollPos, new Rect(0, 0, ConstructUtility.ButtonWidth, _personDatas.Length * ConstructUtility.ButtonHeight));
                for (int i = 0; i < _personDatas.Length; i++)
                {
                    string personName = TranslateManager.Instance.Translate(_personDatas[i].Name);
                    // The selected row gets a check mark; TranslateManager only changes the
                    // displayed text, while selection compares the data objects themselves.
                    if (_personDatas[i] == _currentPersonData)
                    {
                        personName = "✔" + personName;
                    }
                    if (GUI.Button(ConstructUtility.ButtonRect(0, i), personName))
                    {
                        // Clicking the already selected person does nothing. Otherwise the old
                        // person is hidden, disabled and stripped of its link object before the
                        // new one spawns. The new person is asked to play the same animation name,
                        // and the name it actually plays is read back.
                        if (_currentPersonData != _personDatas[i])
                        {
                            _currentPersonData = _personDatas[i];
                            _currentPerson.SetVisible(false, true);
                            _currentPerson.enabled = false;
                            _currentPerson.HideLinkObject();
                            ReloadCurrentPerson();
                            ReloadPersonAnimation(_currentPersonData.PersonId);
                            _currentPerson.PlayAnimation(_currentAnimationName);
                            RefreshAnimator();

                            _currentAnimationName = _currentPerson.CurrentAnimation;
                        }
                    }
                }
                GUI.EndScrollView();

                // Lower left half: row 0 holds the remove-link button, so link rows are shifted
                // down by one and the content height counts Length + 1 rows.
                _linkSrollPos = GUI.BeginScrollView(new Rect(0, Screen.height / 2f + 10, ConstructUtility.ButtonWidth, Screen.height / 2f - 10), _linkSrollPos, new Rect(0, 0, ConstructUtility.ButtonWidth, (_linkDatas.Length + 1) * ConstructUtility.ButtonHeight));
                if (GUI.Button(ConstructUtility.ButtonRect(0, 0), "去除Link物件"))
                {
                    _currentPerson.HideLinkObject();
                }
                for (int i = 0; i < _linkDatas.Length; i++)
                {
                    string linkId = _linkDatas[i].LinkId;
                    // The check mark follows the person's current link id; clicking the marked
                    // link again hides it, and clicking any other link replaces it through
                    // ShowLinkObject.
                    if (linkId == _currentPerson.CurrentLinkId)
                    {
                        linkId = "✔" + linkId;
                    }
                    if (GUI.Button(ConstructUtility.ButtonRect(0, i + 1), linkId))
                    {
                        if (_currentPerson.CurrentLinkId == _linkDatas[i].LinkId)
                        {
                            _currentPerson.HideLinkObject();
                        }
                        else
                        {
                            _currentPerson.ShowLinkObject(_linkDatas[i].LinkId);
                        }
                    }
                }
                GUI.EndScrollView();


                // Search box; its text filters the animation list below within the same pass.
                _animationSearchKey = GUI.TextField (ConstructUtility.ButtonRect(-1, 0), _animationSearchKey);

                _animationList.Clear ();
                // A blank or whitespace-only key shows every animation; otherwise a
                // case-insensitive substring match is used, so the key "RUN" keeps both "run_fast"
                // and "Run".
                if (string.IsNullOrEmpty (_animationSearchKey.Trim ())) {
                    for (int i = 0; i < _personAnimationArray.Length; i++ ) 
                    {
                        _animationList.Add (_personAnimationArray [i]);
                    }

                } else {
                    for (int i = 0; i < _personAnimationArray.Length; i++) {
                        if (_personAnimationArray [i].ToLower ().IndexOf (_animationSearchKey.ToLower ()) != -1) {
                            _animationList.Add (_personAnimationArray [i]);
                        }
                    }
                }


                // Right-hand column, starting one button height down and sized to the filtered
                // list.
                _animationScrollPos = GUI.BeginScrollView(new Rect(Screen.width - ConstructUtility.ButtonWidth, ConstructUtility.ButtonHeight, ConstructUtility.ButtonWidth, Screen.height - ConstructUtility.ButtonHeight), _animationScrollPos, new Rect(0, 0, ConstructUtility.ButtonWidth, _animationList.Count * ConstructUtility.ButtonHeight));

                for (int i = 0; i < _animationList.Count; i++)
                {
                    string animationName = _animationList[i];
                    if (animationName == _currentAnimationName)
                    {
                        animationName = "✔" + animationName;
                    }

                    // The ® suffix marks animations that have a row in the animation state sheet;
                    // the sheet is queried for every listed name on every GUI pass.
                    AnimationStateInfoData stateInfo = SimpleSingleton<ConfManager>.Instance.LoadAnimationStateInfoSheet().GetAnimationStateInfoData(_animationList[i]);
                    if (stateInfo != null)
                    {
                        animationName += "®";
                    }

                    if (GUI.Button(ConstructUtility.ButtonRect(0, i), animationName))
                    {
                        // Picking an animation re-reads the Animator and plays the clip. A
                        // zero-time Animator update makes the new state show at once, playback
                        // resumes, and the name the person reports as current is stored.
                        _currentAnimationName = _animationList[i];
                        RefreshAnimator();
                        if (_currentPerson != null)
                        {
                            _currentPerson.PlayAnimation(_currentAnimationName);
                            if (_animator != null)
                            {
                                _animator.Update(0f);
                            }
                            _isAnimatorPlaying = true;
                            _currentPerson.enabled = true;
                            GUI.changed = false;

                            _currentAnimationName = _currentPerson.CurrentAnimation;
                        }
                    }
                }
                GUI.EndScrollView();

                #region 动画
                // Without an Animator, the scrub bar, play button and key-frame markers are not
                // drawn.
                if (_animator == null)
                {
                    return;
                }

                // Progress comes from layer 0, where normalizedTime counts whole loops. Looping
                // clips keep only the fractional part, non-looping clips are clamped to 0..1, and
                // the result is scaled to seconds. For a 2 s looping clip at normalizedTime 2.25
                // this gives 0.25, then 0.5 s, shown as frame 15 of 60.
                AnimatorStateInfo info = _animator.GetCurrentAnimatorStateInfo(0);
                float maxLength = info.length;
                float normalPlayProgress = info.normalizedTime;

                if (info.loop)
                {
                    normalPlayProgress %= 1.0f;
                }
                else
                {
                    normalPlayProgress = Mathf.Clamp01(normalPlayProgress);
                }

                _animationProgress = normalPlayProgress * maxLength;
                float leftMargin = ConstructUtility.ButtonWidth * 2;
                float barY = Screen.height - 25 - 50;
                float barWidth = Screen.width - ConstructUtility.ButtonWidth * 4;
                float barHeight = 50;

                // Pixel width of one frame on the bar; an 800 px bar for a 2 s clip at 30 fps
                // holds 60 frames of about 13.3 px each.
                float frameWidth = barWidth / (maxLength * AnimationSamplingFrequency);

                // Cleared just before the scrollbar so that, together with the value comparison
                // below, only a change made on the scrollbar triggers scrubbing.
                GUI.changed = false;
                float animationProgress = GUI.HorizontalScrollbar(new Rect(leftMargin, barY, barWidth, barHeight), _animationProgress, 1f / AnimationSamplingFrequency, 0f, maxLength);
                GUI.Label(new Rect(Screen.width - ConstructUtility.ButtonWidth * 2 + 10, Screen.height - 25 - 50, ConstructUtility.ButtonWidth, 50), "" + (int)(_animationProgress * AnimationSamplingFrequency) + "/" + (int)(maxLength * AnimationSamplingFrequency));


                // Toggling play also sets DrawableModel.sIsUseCrossFade, so crossfading is on only
                // while the preview is playing.
                if (GUI.Button(new Rect(ConstructUtility.ButtonWidth * 2 - 100, Screen.height - 25 - 50, 80, 50), _isAnimatorPlaying ? "暂停" : "播放"))
                {
                    _isAnimatorPlaying = !_isAnimatorPlaying;
                    _currentPerson.enabled = _isAnimatorPlaying;
                    DrawableModel.sIsUseCrossFade = _isAnimatorPlaying;
                }

                // Scrubbing stops playback and replays the clip with the second PlayAnimation
                // argument set to true. The Animator is updated with zero time, and UpdateAnimator
                // moves it to the dragged time in seconds. The new time is stored so the next pass
                // does not see another change.
                if (animationProgress != _animationProgress && GUI.changed)
                {
                    _isAnimatorPlaying = false;
                    _currentPerson.enabled = _isAnimatorPlaying;
                    DrawableModel.sIsUseCrossFade = _isAnimatorPlaying;
                    _currentPerson.PlayAnimation(_currentAnimationName, true);
                    _animator.Update(0f);
                    _currentPerson.UpdateAnimator(animationProgress);
                    _animationProgress = animationProgress;
                }
                GUI.changed = false;
                // The frame under the playhead is the truncated frame number (0.5 s gives frame
                // 15); key frames are looked up by DrawableId, an underscore and the animation
                // name.
                int currentKeyFrameIndex = (int)(_animationProgress * AnimationSamplingFrequency);
                string seqKey = _currentPerson.PersonConf.DrawableId + "_" + _currentAnimationName;
                List<AnimationKeyFrameData> animationDatas = SimpleSingleton<ConfManager>.Instance.LoadAnimationKeyFrameSheet().GetAnimationKeyFrameDataList(seqKey);
                if (animationDatas != null)
                {
                    for (int i = 0; i < animationDatas.Count; i++)
                    {
                        float width = 50;
                        string text = "*";
                        // Markers are 50 px asterisks, except the one on the current frame, which
                        // widens to 200 px and shows its key name.
                        if (animationDatas[i].FrameIndex == currentKeyFrameIndex)
                        {
                            width = 200;
                            text = animationDatas[i].KeyName;
                        }
                        // Each marker is centred on its frame cell: with frameWidth 10 and
                        // FrameIndex 4 the centre is leftMargin + 45, so a 50 px marker starts at
                        // leftMargin + 20.
                        float lableX = leftMargin + animationDatas[i].FrameIndex * frameWidth + (frameWidth / 2) - width / 2;
                        if (GUI.Button(new Rect(lableX, barY - ConstructUtility.ButtonHeight, width, ConstructUtility.ButtonHeight), text))
                        {
                            // Clicking a marker pauses playback and seeks to the middle of that
                            // frame, (FrameIndex + 0.5) / 30 s. Frame 9 becomes about 0.317 s,
                            // which truncates back to frame 9.
                            _isAnimatorPlaying = false;
                            _currentPerson.enabled = _isAnimatorPlaying;
                            DrawableModel.sIsUseCrossFade = _isAnimatorPlaying;
                            _currentPerson.PlayAnimation(_currentAnimationName, true);
                            _animator.Update(0f);
                            _currentPerson.UpdateAnimator((animationDatas[i].FrameIndex + 0.5f) / AnimationSamplingFrequency);
                        }
                    }
                }
                #endregion
            }
            /// <summary>
            /// While left Control is held, the person turns toward the point where the mouse ray
            /// meets the z = 0 plane; nothing happens when the ray is parallel to the plane or
            /// points away from it.
            /// </summary>
            private void Update()
            {
                Vector3 hit;
                if (Input.GetKey(KeyCode.LeftControl) && Raycast(Input.mousePosition, out hit))
                {
                    _currentPerson.LookAt(hit, false, false);
                }
            }


            /// <summary>
            /// Spawns the selected person through PersonManager and detaches it, keeping its world
            /// position, so the following zero localPosition puts it at the world origin. Colliders
            /// and auto idle are turned off, and the component is enabled only while preview
            /// playback is on.
            /// </summary>
            private void ReloadCurrentPerson()
            {
                _currentPerson = PersonManager.Instance.AddPerson(_currentPersonData.PersonId);
                _currentPerson.transform.SetParent(null, true);
                _currentPerson.transform.localPosition = Vector3.zero;
                _currentPerson.SetColliderAvailable(false);
                if (!_currentPerson.IsVisible)
                {
                    _currentPerson.SetVisible(true);
                }
                _currentPerson.IsAnimationAutoIdle = false;
                _currentPerson.enabled = _isAnimatorPlaying;
            }

            private void ReloadPersonAnimation(string personId)
            {
                PersonBaseInfoData personData = SimpleSingleton<ConfManager>.Instance.LoadPersonBaseInfoSheet().GetPersonBaseInfoData(personId);
                DrawableResInfoData drawableResInfoData = SimpleSingleton<ConfManager>.Instance.LoadDrawableResInfoSheet().GetDrawableResInfoData(personData.DrawableId);

                if (drawableResInfoData.Type == 0)
                {
                    string modelFolder = Application.dataPath + "/AssetConstruct/Model/" + drawableResInfoData.Name;
                    string[] fileNames = Directory.GetFiles(modelFolder, "*@*.FBX", SearchOption.TopDirectoryOnly);
                    _personAnimationArray = new string[fileNames.Length];
                    for (int i = 0; i < fileNames.Length; i++)
                    {
                        string fileName = fileNames[i].Substring(fileNames[i].LastIndexOf("@") + 1);
                        fileName = fileName.Substring(0, fileName.LastIndexOf("."));
                        _personAnimationArray[i] = fileName;
                    }
                }
                else
                {
                    _personAnimationArray = new string[] {};
                }
            }

            /// <summary>
            /// Returns false with a zero hit when the ray from Camera.main does not meet the z = 0
            /// plane; otherwise hit is the intersection point.
            /// </summary>
            private bool Raycast(Vector2 screenPos, out Vector3 hit)
            {
                Ray mRay = Camera.main.ScreenPointToRay(screenPos);
                float mDistance = 0f;
                bool result = sHitPlane.Raycast(mRay, out mDistance);
                hit = !result ? Vector3.zero : mRay.GetPoint(mDistance);
                return result;
            }

            /// <summary>
            /// Takes the first Animator found on the person or its children; the zero-time update
            /// applies pending state changes without advancing time.
            /// </summary>
            private void RefreshAnimator()
            {
                _animator = _currentPerson.GetComponentInChildren<Animator>();
                if (_animator != null)
                {
                    _animator.Update(0f);
                }
            }
            #endregion UnityCoreFunction
        }
    }
}
