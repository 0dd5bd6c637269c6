using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base for board pan states: ReSet shows the sprite at an index in PanSpriteList, AddToTarget does
/// nothing unless overridden, and RemoveFromTarget unloads the object through GameMain.
/// </summary>
public class GameStatePan : GamePuzzleState,IGamePan
{
    public List<Sprite> PanSpriteList = new List<Sprite>();
    public void ReSet(int index) {
        // The index must be within PanSpriteList.
        image.sprite = PanSpriteList [index];
    }

    public virtual void AddToTarget(PuzzleBlockInstance blockInstance)
	{
	}

	public virtual void RemoveFromTarget()
	{
		GameMain.UnloadObject (gameObject);
	}
}
