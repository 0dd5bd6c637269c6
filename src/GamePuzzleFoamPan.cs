/*
 * Places a foam overlay on a puzzle block by moving it onto the block and parenting it to the
 * board's "NodeLayer". ReSet picks its sprite, and RemoveFromTarget unloads it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePuzzleFoamPan : MonoBehaviour, IGamePan
{

    public Image image;

    public List<Sprite> PanSpriteList = new List<Sprite>();
    

    public void AddToTarget(PuzzleBlockInstance blockInstance)
    {
        transform.position = blockInstance.SceneBlock.transform.position;
        transform.SetParent(blockInstance.ParentBoard.BoardView.GetGridLayer("NodeLayer"));
        transform.localScale = Vector3.one;
    }

    public void RemoveFromTarget()
    {
        GameMain.UnloadObject(gameObject);
    }

    public void ReSet(int index)
    {
        // The index must lie within PanSpriteList.
        image.sprite = PanSpriteList[index];
    }
    
}
