/*
 * Places a popsicle piece over a group of puzzle blocks and plays its collect sequence.
 * AdjustTransform centres the piece on the blocks and picks its rotation and size from their
 * coordinate bounding box. It also sets _shouldRotate, which Pop reads later, so AdjustTransform
 * has to run first for the rotate clip to be chosen. Pop starts a coroutine that reparents the
 * piece to the collect layer, plays the optional rotate clip and then an idle phase with a
 * scale-up. It then drops the piece toward the FindHidden target and finishes through OnDead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PelviRio;
using DG.Tweening;
using System;

public class GameStatePopsicle : GamePuzzleState
{
    private const string POPSICLE_ROTATE_ANI_NAME = "binggun_zhuan";
    private const string POPSICLE_IDLE_ANI_NAME = "binggun_idle";

    public Animation PopsicleAni;
    public Vector3 finalScale = new Vector3(0.5f, 0.5f, 1);

    private bool _shouldRotate = false;

    public override void Pop(int param, Action popFinish)
    {
        // Only params below 1 start the collect sequence; any other value returns at once, so
        // neither popFinish nor OnDead runs.
        if (param < 1)
        {
            Vector3 target;
            if (GameMain.Instance.GetTargetPosition(GameTargetType.FindHidden, out target))
            {
                GarvoraCoroutine.Instance.StartCoroutine(PlayPopAnimation(target, popFinish));
            }
            else
            {
                // With no FindHidden target the piece is finished at once and popFinish is never
                // invoked.
                OnDead();
            }
        }
    }

    private IEnumerator PlayPopAnimation(Vector3 target, Action popFinish)
    {
        //Change parent
        transform.SetParent(GameMain.Instance.GetPopEffLayer("Collect"));

        //Play sound
        PelviRio.Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.CollectPopsicle);

        if (_shouldRotate)
        {
            //Do rotate Animation
            PopsicleAni.Play(POPSICLE_ROTATE_ANI_NAME);
           
            //Wait for checking animation event
            yield return new GarvoraWaitForSeconds(0.5f);
        }

        // Stop halts every clip on PopsicleAni, so the rotate clip does not keep playing under the
        // idle clip.
        PopsicleAni.Stop();

        //Play idle animation
        PopsicleAni.Play(POPSICLE_IDLE_ANI_NAME);

        DoScale(RuntimeSingleton<SwitchConfiguration>.Instance.PopsicleMaxScale,
            RuntimeSingleton<SwitchConfiguration>.Instance.PopsicleIdleTime);

        //Wait for checking animation event
        yield return new GarvoraWaitForSeconds(RuntimeSingleton<SwitchConfiguration>.Instance.PopsicleIdleTime);

        PopsicleAni.Stop();

        GamePuzzleEffect.PlayNodeDropOutAnimation(target, transform, new Callback(()=> 
        {
            // popFinish runs before OnDead, and only once the drop-out animation calls back.
            popFinish?.Invoke();
            OnDead();
        }));
        // This shrink starts alongside the drop-out rather than after it, lasting 1.5 seconds.
        image.transform.DOScale(finalScale, 1.5f);
    }

    private void DoScale(float scaleTo, float duration)
    {
        image.transform.DOScale(new Vector3(scaleTo, scaleTo, 1), duration);
    }

    public void AdjustTransform(List<PuzzleBlockInstance> bList)
    {
        transform.position = GetCenterPostion(bList);

        float scale;
        transform.rotation = Quaternion.Euler(GetRotation(bList, out scale));
        image.transform.localScale = new Vector3(scale, scale, 1);
    }

    private Vector3 GetCenterPostion(List<PuzzleBlockInstance> bList)
    {
        Vector3 sum = Vector3.zero;
        for (int i = 0; i < bList.Count; i++)
        {
            sum += bList[i].SceneBlock.transform.position;
        }
        return sum / bList.Count;
    }

    private Vector3 GetRotation(List<PuzzleBlockInstance> bList, out float scale)
    {
        int minY = int.MaxValue;
        // The maxima start at -1, so coordinates are expected to be zero or more.
        int maxY = -1;
        int minX = int.MaxValue;
        int maxX = -1;
        for (int i = 0;  i < bList.Count; i++)
        {
            if (bList[i].Coord.x > maxX)
            {
                maxX = bList[i].Coord.x;
            }
            if (bList[i].Coord.x < minX)
            {
                minX = bList[i].Coord.x;
            }
            if (bList[i].Coord.y > maxY)
            {
                maxY = bList[i].Coord.y;
            }
            if (bList[i].Coord.y < minY)
            {
                minY = bList[i].Coord.y;
            }
        }
        int height = maxY - minY + 1;
        int width = maxX - minX + 1;

        //default direction
        float rz;
        // Example: blocks at (2,3), (2,4), (2,5) give height 3 and width 1, so scale 1.5 and no
        // rotation; a 2-wide row gives scale 1 and -90 degrees; a square box takes the rotate
        // branch.
        if (height > width)
        {
            //rotate not needed
            scale = (height / 2f);
            rz = 0;
            _shouldRotate = false;
        }
        else
        {
            //rotate needed
            scale = (width / 2f);
            rz = -90;
            _shouldRotate = true;
        }

        return new Vector3(0, 0, rz);
    }
}
