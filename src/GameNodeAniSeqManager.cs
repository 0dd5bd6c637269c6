/*
 * Tags DOTween sequences with an id built from a GameObject's hash code and an animation type
 * name, so one object's sequences can be killed or queried by type or in groups. The id is a
 * string such as "1234Blast" for hash 1234. Switching kills dither and hint; dropping kills those
 * plus blast and wind.
 */
using UnityEngine;
using DG.Tweening;

public class GameNodeAniSeqManager
{
    
    public enum SeqAniType
    {
        Dither,
        Blast,
        Hint,
        Wind,
        Count,
    }

    private SeqAniType[] KillInSwitch = new SeqAniType[] { SeqAniType.Dither, SeqAniType.Hint };

    private SeqAniType[] KillInDrop = new SeqAniType[] { SeqAniType.Dither, SeqAniType.Hint, SeqAniType.Blast, SeqAniType.Wind};
    
    /// <summary>
    /// Only the id is set here; callers fill and play the returned sequence.
    /// </summary>
    public Sequence GetAnimationSequence(GameObject obj, SeqAniType type)
    {
        int objid = obj.GetHashCode();
        var seq = DOTween.Sequence();
        seq.SetId(objid + type.ToString());
        return seq;
    }

    public int KillSeqInSwitch(GameObject obj)
    {
        return KillSeqArray(obj, KillInSwitch);
    }

    public int KillSeqInDrop(GameObject obj)
    {
        return KillSeqArray(obj, KillInDrop);
    }

    private int KillSeqArray(GameObject obj, SeqAniType[] array)
    {
        int kill_num = 0;
        int objid = obj.GetHashCode();
        for (int i = 0; i < array.Length; i++)
        {
            kill_num += DOTween.Kill(objid + array[i].ToString());
        }
        return kill_num;
    }

    public int KillAllSeqControled(GameObject obj)
    {
        int kill_num = 0;
        int objid = obj.GetHashCode();
        // Loops over every value below Count, so a new type must be declared before Count to be
        // covered.
        for (int i = 0; i < (int)SeqAniType.Count; i++)
        {
            kill_num += DOTween.Kill(objid + ((SeqAniType)i).ToString());
        }
        return kill_num;
    }

    public int KillSeq(GameObject obj, SeqAniType type, bool complete)
    {
        int objid = obj.GetHashCode();
        // With complete true, DOTween jumps the sequence to its end before killing it.
        return DOTween.Kill(objid + type.ToString(), complete);
    }

    public bool IsPlayingTween(GameObject obj, SeqAniType type)
    {
        int objid = obj.GetHashCode();
        return DOTween.IsTweening(objid + type.ToString());
    }
}
