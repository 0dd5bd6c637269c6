/*
 * Plays a list of Spine animations one after another on the same skeleton, with only the last one
 * allowed to loop. DoRestart starts from the first name and hooks the skeleton's completion
 * callback; each completion moves to the next name until the list is used up.
 */
using Spine;
using Spine.Unity;
using UnityEngine;


[RequireComponent(typeof(SkeletonAnimation))]
public class SpineAnimationQueue : MonoBehaviour
{
    public string[] AnimationQueue;
    public bool LastLoop;

    private SkeletonAnimation _skeletonAnimation;
    private int _animationIndex = 0;

    public void DoRestart()
    {
        if (_skeletonAnimation == null)
        {
            _skeletonAnimation = GetComponent<SkeletonAnimation>();
        }

        _animationIndex = 0;
        // AnimationQueue needs at least one name; with a single entry the first animation is also
        // the last, so LastLoop applies straight away.
        if (_animationIndex == AnimationQueue.Length - 1)
        {
            _skeletonAnimation.loop = LastLoop;
        }
        else
        {
            _skeletonAnimation.loop = false;
        }

        _skeletonAnimation.AnimationName = AnimationQueue[_animationIndex];
        _skeletonAnimation.Restart();
        _skeletonAnimation.OnComplete = OnSpineComplete;
    }

    private void OnSpineComplete()
    {
        _animationIndex++;
        if (_animationIndex < AnimationQueue.Length)
        {
            if (_animationIndex == AnimationQueue.Length - 1)
            {
                _skeletonAnimation.loop = LastLoop;
            }
            else
            {
                _skeletonAnimation.loop = false;
            }

            _skeletonAnimation.AnimationName = AnimationQueue[_animationIndex];
            _skeletonAnimation.OnComplete = OnSpineComplete;
        }
    }
}
