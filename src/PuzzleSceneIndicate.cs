/*
 * Hints at a possible move after the player has been idle long enough. SetPotentialSwitch finds a
 * candidate move on the board. UpdateIndicates runs repeatedly and plays the hint animation once
 * the configured time has passed since the last reset, provided the player can click and all
 * blocks are idle. The highlight effects start only once in each idle stretch. Whenever clicking
 * is blocked or blocks are moving, ResetIndicates destroys the spawned effects and restarts the
 * timer.
 */
using System.Collections.Generic;
using UnityEngine;

public class PuzzleSceneIndicate
{
	private const string INDICATE_EDGE_NAME = "IndicateEdge";

	private const string INDICATE_THUNDER_EFFECT = "FX_Indicate_Dian";

	private PotentialSwitch _potentialSwitch;

	/// <summary>
	/// Makes the highlight effects spawn once per idle stretch, while the hint animation keeps
	/// replaying on each update after the wait.
	/// </summary>
	private bool _isPlayingIndicareEffect;

	private List<GameObject> _nodeIndicateEffectGameObjects = new List<GameObject>();

	private float _indicateTime = PuzzleTimer.time;

	public void ResetIndicates(PuzzleBoard currentBoard)
	{
		UnloadIndicateEffect(currentBoard);
		_indicateTime = PuzzleTimer.time;
		_isPlayingIndicareEffect = false;
	}

	public void SetPotentialSwitch(PuzzleBoard board)
	{
		_potentialSwitch = PotentialPopGroup.GetPotentialSwitch(board);
	}

	public bool HasPotentialSwitch()
	{
		return _potentialSwitch != null;
	}

	public void UpdateIndicates(PuzzleSceneInstance scene, PuzzleBoard board)
	{
		if (TutorialManager.IsTutorialRunning())
		{
			return;
		}
		if (SimpleSingleton<PuzzleGameMain>.Instance.CanPlayerClick() && PuzzleGameMain.GameStatistics.AllBlocksIdle)
		{
			// A candidate whose from and to positions are equal is ignored. For example, with an
			// indicated time of 5 and a reset at time 10, the hint starts on the first update
			// after time 15.
			if (_potentialSwitch != null && _potentialSwitch.MatchPositionFrom != _potentialSwitch.MatchPositionTo && PuzzleTimer.time - _indicateTime > RuntimeSingleton<SwitchConfiguration>.Instance.IndicatedTime)
			{
				DoIndicateAnimation(board);
				if (!_isPlayingIndicareEffect)
				{
					DoIndicateEffect(board);
					_isPlayingIndicareEffect = true;
				}
			}
		}
		else
		{
			ResetIndicates(board);
		}
	}

	private void DoIndicateAnimation(PuzzleBoard board)
	{
		NodeType itemType = _potentialSwitch.ItemType;
		for (int i = 0; i < _potentialSwitch.MatchList.Count; i++)
		{
			PuzzleBlockInstance block = board.GetBlock(_potentialSwitch.MatchList[i]);
			// Only blocks whose node reports that it played the static hint animation also get the
			// hint influence.
			if (block.StayingNode.SceneNode.PlayHintStaticNodeAnimation(itemType))
			{
				DoHinAnimation(block);
			}
		}
		PuzzleBlockInstance block2 = board.GetBlock(_potentialSwitch.MatchPositionFrom);
		block2.StayingNode.SceneNode.PlayHintSwitchNodeAnimation(itemType, _potentialSwitch.MatchPositionTo);
	}

	private void DoIndicateEffect(PuzzleBoard board)
	{
		for (int i = 0; i < _potentialSwitch.MatchList.Count; i++)
		{
			PuzzleBlockInstance block = board.GetBlock(_potentialSwitch.MatchList[i]);
			// Highlight objects are kept only for normal nodes and only when one was returned, so
			// UnloadIndicateEffect destroys just what was spawned here.
			if (block.StayingNode.Type == NodeType.Normal)
			{
				GameObject gameObject = block.StayingNode.SceneNode.PlayIndicateNodeHighLightAnimation();
				if (gameObject != null)
				{
					_nodeIndicateEffectGameObjects.Add(gameObject);
				}
			}
		}
		PuzzleBlockInstance block2 = board.GetBlock(_potentialSwitch.MatchPositionFrom);
		if (block2.StayingNode.Type == NodeType.Normal)
		{
			GameObject gameObject2 = block2.StayingNode.SceneNode.PlayIndicateNodeHighLightAnimation();
			if (gameObject2 != null)
			{
				_nodeIndicateEffectGameObjects.Add(gameObject2);
			}
		}
	}

	private void DoHinAnimation(PuzzleBlockInstance block)
	{
		PuzzleBlockInstance block2 = block;
		InfluenceParam influenceParam = new InfluenceParam();
		influenceParam.InfluType = InfluenceType.Hint;
		PoppableInfluenceManager.DoInfluence(block2, influenceParam);
	}

	private void UnloadIndicateEffect(PuzzleBoard currentBoard)
	{
		for (int i = 0; i < _nodeIndicateEffectGameObjects.Count; i++)
		{
			Object.Destroy(_nodeIndicateEffectGameObjects[i]);
		}
		_nodeIndicateEffectGameObjects.Clear();
	}
}
