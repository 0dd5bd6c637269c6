/*
 * Plays a wallpaper spreading effect from a block with a Spine skeleton. Reset subscribes to mask
 * events and hides the skeleton. Pop turns a direction into a rotation and starts a coroutine that
 * moves the skeleton and stretches a mask every frame until Dead is called. The coroutine then
 * fades the skeleton along a configured curve and ends with OnDead, while Update keeps the
 * sprite's alpha matched to the pan canvas group.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using PelviRio;
using System;
using Spine.Unity;

public class GameStateWallPaperSpine : GamePuzzleState
{
    public string AnimationName;
	public SkeletonAnimation _skeletonAni;
	public SpriteRenderer spriteRenderer;
	public Transform maskTransform;
	public GameObject imageToShowInMask;
	float _animateTime;
    bool isDead = false;


    public override void Reset(int state)
	{
		// These listeners are removed only in OnDestroy.
		CitrusEventManager.instance.AddListener<AddMask>(UsePower, false);
		CitrusEventManager.instance.AddListener<RemoveMask>(UsePowerDone, false);
		_skeletonAni.gameObject.SetActive(false);
    }

	private void UsePower(AddMask e)
	{
		imageToShowInMask.SetActive(true);
	}

	private void UsePowerDone(RemoveMask e)
	{
		imageToShowInMask.SetActive(false);
		image.gameObject.SetActive(false);
	}

	public void OnDestroy()
	{
		CitrusEventManager.instance.RemoveListener<AddMask>(UsePower);
		CitrusEventManager.instance.RemoveListener<RemoveMask>(UsePowerDone);
	}


	public void Update()
	{
		// Only alpha is copied, so the sprite fades with PanCanvsGroup while keeping its own tint.
		spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, GameMain.GamePuzzleScene.PanCanvsGroup.alpha);
	}

	public void PlayAni(PuzzleScene.PuzzleDir dir)
	{
        _skeletonAni.AnimationName = AnimationName;
		//Init position
		switch (dir)
		{
			case PuzzleScene.PuzzleDir.Down:
				transform.rotation = Quaternion.Euler(0, 0, 180);
				break;
			case PuzzleScene.PuzzleDir.Right:
				transform.rotation = Quaternion.Euler(0, 0, -90);
				break;
			case PuzzleScene.PuzzleDir.Left:
				transform.rotation = Quaternion.Euler(0, 0, 90);
                break;
		}
		GarvoraCoroutine.Instance.StartCoroutine(PopOutCorotine(dir));
	}

	public override void Pop(int param, Action popFinish)
	{
        // A param of -1 skips the animation and ends the state after one block's move time; any
        // other value is read as a PuzzleDir.
        if (param == -1)
        {
            PelviRio.Singleton<PelviRio.UnityTimer>.Instance.StartTimer(RuntimeSingleton<EliminateConfiguration>.Instance.WallPaperMoveOneBlockTime,
                () =>
                {
                    OnDead();
                });
            return;
        }
		PuzzleScene.PuzzleDir dir = (PuzzleScene.PuzzleDir)param;
		PlayAni(dir);
		// The static sprite is hidden after one block's move time, while the coroutine keeps
		// running.
		PelviRio.Singleton<PelviRio.UnityTimer>.Instance.StartTimer(RuntimeSingleton<EliminateConfiguration>.Instance.WallPaperMoveOneBlockTime, () =>
		{
			spriteRenderer.gameObject.SetActive(false);
		});
	}

	public void Dead()
	{
        isDead = true;
        PelviRio.Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.StopWallPaper);
    }

	IEnumerator PopOutCorotine(PuzzleScene.PuzzleDir dir)
	{
		PelviRio.Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.WallPaper);
		_skeletonAni.gameObject.SetActive(true);
        Renderer rend = _skeletonAni.gameObject.GetComponent<Renderer>();
        rend.sortingOrder += 1;
        // Moves every frame until Dead sets isDead; nothing else ends this loop.
        while (!isDead)
        {
            DoMove(dir);
            yield return null;
        }
        // Example: with a 0.5 s fade time and 0.02 s frames the curve is sampled at 0.04, 0.08 and
        // so on up to 1, then OnDead runs.
        while (_animateTime < RuntimeSingleton<EliminateConfiguration>.Instance.WallPaperFadeOutTime)
		{
			_animateTime += PuzzleTimer.deltaTime;
			DoFadeOut();
            yield return null;
        }
        OnDead();
        yield return null;
    }


	void DoFadeOut()
	{
		_skeletonAni.skeleton.a = RuntimeSingleton<EliminateConfiguration>.Instance.WallPaperFadeOutCurve.Evaluate(_animateTime / RuntimeSingleton<EliminateConfiguration>.Instance.WallPaperFadeOutTime);
    }

	void DoMove(PuzzleScene.PuzzleDir dir)
	{
		// deltaTime is the fraction of one block covered this frame. Example: a move time of 0.2 s
		// and a frame of 0.02 s give 0.1, so the mask's y scale grows by 0.1 and the skeleton
		// moves a tenth of the block's world width; after the full move time the mask has grown by
		// 1.
		float deltaTime = PuzzleTimer.deltaTime / RuntimeSingleton<EliminateConfiguration>.Instance.WallPaperMoveOneBlockTime;
        float yReal = deltaTime * _skeletonAni.transform.TransformVector(GameMain.Instance.GetBlockSize().x, GameMain.Instance.GetBlockSize().y, 0).x;
		maskTransform.localScale = new Vector3(maskTransform.localScale.x, maskTransform.localScale.y + deltaTime, maskTransform.localScale.z);
		var localPosition = _skeletonAni.transform.position;
		// Both vertical directions add to y and both horizontal ones add to x; the sign is not
		// flipped per direction.
		switch (dir)
		{
			case PuzzleScene.PuzzleDir.Down:
            case PuzzleScene.PuzzleDir.Up:
                localPosition.y += yReal;
				break;
			case PuzzleScene.PuzzleDir.Left:
            case PuzzleScene.PuzzleDir.Right:
                localPosition.x += yReal;
				break;
		}
		_skeletonAni.transform.position = localPosition;
    }
}
