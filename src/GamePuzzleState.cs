using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base for the block state objects. Reset, Pop, DoInfluenceAni and SetSortLayer do nothing unless
/// overridden, and OnDead unloads the object through GameMain.
/// </summary>
public class GamePuzzleState : MonoBehaviour 
{
	public Image image;

	public virtual void Reset(int life)
    {
    }

	protected virtual void OnDead()
	{
		GameMain.UnloadObject(gameObject);
	}

    public virtual void Pop(int param, System.Action popFinish)
    {
    }

    public virtual void DoInfluenceAni(InfluenceParam influPara)
    {
    }

    public virtual void SetSortLayer(int order)
    {
    }
}
