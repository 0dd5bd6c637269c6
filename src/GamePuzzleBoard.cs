/*
 * Builds and manages the view of a puzzle board: CreateBoardView instantiates the board prefab,
 * and Init stacks the named layers under GridRoot and turns the block layer into a grid sized to
 * the level width. Init must run before InitBlocks, InitPans, SetPosition or GetPosition, because
 * they rely on the grid it creates. InitBlocks binds one block view per cell, and InitPans,
 * InitDropCollect and InitTeleport then attach extra views to those bound blocks. PlayReshuffle
 * animates nodes back onto their blocks after a reshuffle panel delay.
 */
using System;
using System.Collections.Generic;
using PelviRio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Garvora.Lua;
using TableConfig;

public class GamePuzzleBoard : MonoBehaviour
{
	private const string BOARD_PREFAB_PATH = "Puzzle/BoardRoot";
	private const string BLOCK_PREFAB_PATH = "Puzzle/PuzzleBlock";
	private const string PAN_PREFAB_PATH = "Puzzle/PuzzlePanBlock";
	private const string DROPOUT_PATH = "Puzzle/DropCollectOut";
	private const string TELEPORT_PATH = "Puzzle/PuzzleTelepotBlock";
	private const string BLOCK_NEW_PREFAB_PATH = "Puzzle1/PuzzleBlock";
	private const string PAN_NEW_PREFAB_PATH = "Puzzle1/PuzzlePanBlock";
	private static readonly Vector2 BLOCK_SIZE = new Vector2(112f, 112f);

	//分层结构定义
	public const string PAN_LAYER = "PanLayer";
	public const string BLOCK_LAYER = "BlockLayer";
	public const string BLOCK_STATUS_LAYER = "BlockStatusLayer";
	public const string BLOCK_UPPER_LAYER = "BlockUpperLayer";
	public const string NODE_BELOW_LAYER = "NodeBelowLayer";
	public const string NODE_LAYER = "NodeLayer";
	public const string NODE_UPPER_LAYER = "NodeUpperLayer";
	public const string TUTORIAL_LAYER = "TUTORIAL_LAYER";

	/// <summary>
	/// Creation order follows this list, so later layers become later siblings under GridRoot and
	/// are drawn above earlier ones by Unity UI.
	/// </summary>
	private static readonly List<string> sGridLayerName = new List<string>
	{
		PAN_LAYER, BLOCK_LAYER, BLOCK_STATUS_LAYER, BLOCK_UPPER_LAYER, NODE_BELOW_LAYER, NODE_LAYER, NODE_UPPER_LAYER,
		TUTORIAL_LAYER,
	};

	/// <summary>
	/// Layers listed here get their own override-sorting Canvas with this sorting order; every
	/// other layer reports 0 from GetSortLayer.
	/// </summary>
	public static readonly Dictionary<string, int> sLayerSpecialSortLayer = new Dictionary<string, int>
	{
		{NODE_UPPER_LAYER, 99},
	};

	private System.Collections.Generic.Dictionary<string, Transform> _gridRootDic =
		new Dictionary<string, Transform>();

	private GridLayoutGroup _blockGrids;
	public GridLayoutGroup BlockGrids { get { return _blockGrids; } }

	public Transform GridRoot;

	public void Init(GameLevelData levelData)
	{
		InitGridLayer(levelData);
		transform.localPosition = Vector3.zero;
	}

	public void Reset()
	{
		DestroyImmediate(gameObject);
	}

	/// <summary>
	/// Every layer is stretched to fill GridRoot and registered by name, so a name appearing twice
	/// in sGridLayerName would make Dictionary.Add throw.
	/// </summary>
	private void InitGridLayer(GameLevelData levelData)
	{
		for (int i = 0; i < sGridLayerName.Count; i++)
		{
			GameObject layerGameObject = new GameObject(sGridLayerName[i]);
			layerGameObject.AddComponent<RectTransform>();
			layerGameObject.transform.SetParent(GridRoot, false);
			TransformUtility.FullInGridCell(layerGameObject.transform as RectTransform);
			_gridRootDic.Add(sGridLayerName[i], layerGameObject.transform);
			if (sLayerSpecialSortLayer.ContainsKey(sGridLayerName[i]))
			{
				var canvas = layerGameObject.AddComponent<Canvas>();
				canvas.overrideSorting = true;
				canvas.sortingLayerName = "Default";
				canvas.sortingOrder = sLayerSpecialSortLayer[sGridLayerName[i]];
			}
		}

		InitBlockGridLayoutGroup(levelData);
	}

	private void InitBlockGridLayoutGroup(GameLevelData levelData)
	{
		GameObject goBlocks = _gridRootDic[BLOCK_LAYER].gameObject;
		_blockGrids = goBlocks.AddComponent<GridLayoutGroup>();
		_gridRootDic[BLOCK_LAYER] = goBlocks.transform;
		_blockGrids.cellSize = BLOCK_SIZE;
		// Starting at the lower right along the horizontal axis places the first child in the
		// bottom-right cell and fills each row leftward, then moves up a row.
		_blockGrids.startCorner = GridLayoutGroup.Corner.LowerRight;
		_blockGrids.startAxis = GridLayoutGroup.Axis.Horizontal;
		_blockGrids.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
		_blockGrids.constraintCount = levelData.Width;
		_blockGrids.childAlignment = TextAnchor.MiddleCenter;
	}

	/// <summary>
	/// Logs an error and returns null for an unknown key, so callers that chain .transform on the
	/// result need a registered layer name.
	/// </summary>
	public Transform GetGridLayer(string key)
	{
		if (_gridRootDic.ContainsKey(key))
		{
			return _gridRootDic[key];
		}
		else
		{
			GameDebug.LogError("no exist layer");
			return null;
		}
	}

	public int GetSortLayer(string key)
	{
		if (sLayerSpecialSortLayer.ContainsKey(key))
		{
			return sLayerSpecialSortLayer[key];
		}

		return 0;
	}

	/// <summary>
	/// Only instantiates the board under the scene's board root; the caller still has to call Init
	/// on the result.
	/// </summary>
	public static GamePuzzleBoard CreateBoardView(GamePuzzleScene scene)
	{
		GamePuzzleBoard boardPrefab = Singleton<GameAssetManager>.Instance.LoadAsset<GamePuzzleBoard>(BOARD_PREFAB_PATH, false);
		GamePuzzleBoard boardView = Instantiate(boardPrefab, scene.BoardGroupRoot);
		return boardView;
	}

	/// <summary>
	/// Expects a non-empty list of width*height blocks that share one ParentBoard. Row i runs
	/// bottom to top, and j walks columns from width-1 down to 0. This matches the lower-right
	/// start corner of the grid: with width 3, row 0 creates children for first coordinates 2, 1,
	/// 0, which land right, middle, left.
	/// </summary>
	public void InitBlocks(List<PuzzleBlockInstance> blocks, int width, int height)
	{
		string prefabPath = BLOCK_PREFAB_PATH;
		GamePuzzleBlock blockPrefab = Singleton<GameAssetManager>.Instance.LoadAsset<GamePuzzleBlock>(prefabPath, false);
		var board = blocks[0].ParentBoard;
		for (int i = 0; i < height; ++i)
		{
			for (int j = 0; j < width; ++j)
			{
				int index = board.CoordToIndex(width - j - 1, i);
				PuzzleBlockInstance blockInstance = blocks[index];
				GamePuzzleBlock blockView = Instantiate(blockPrefab, _blockGrids.transform);
				blockView.transform.SetParent(_blockGrids.transform, false);
				blockView.transform.localScale = Vector3.one;
				blockInstance.BindBlockView(blockView);
			}
		}
	}

	/// <summary>
	/// Drop-collect markers are parented to the block view, so this must run after InitBlocks has
	/// bound a SceneBlock to every flagged block.
	/// </summary>
	public void InitDropCollect(List<PuzzleBlockInstance> blocks)
	{
		GameBlockDropCollect prefab = Singleton<GameAssetManager>.Instance.LoadAsset<GameBlockDropCollect>(DROPOUT_PATH, false);
		for (int i = 0; i < blocks.Count; i++)
		{
			PuzzleBlockInstance blockInstance = blocks[i];

			if (blockInstance.CanDropCollect)
			{
				GameBlockDropCollect dropCollect = Instantiate(prefab, blockInstance.SceneBlock.transform);
				dropCollect.transform.localScale = Vector3.one;
				dropCollect.Init(blockInstance);
			}
		}
	}

	private void InitTeleport(GamePuzzleTelepotBlock prefab, PuzzleBlockInstance block, bool isIn, PuzzleScene.PuzzleDir dir)
	{
		var teleportBlock = Instantiate(prefab, block.SceneBlock.transform);
		teleportBlock.transform.localScale = Vector3.one;
		teleportBlock.Setup(isIn, dir);
		block.TeleportBlock = teleportBlock;
	}

	/// <summary>
	/// An ID of -1 means no teleport on that side. A block with both an in ID and an out ID gets
	/// two teleport views, and the out view is the one left in block.TeleportBlock.
	/// </summary>
	public void InitTeleport(List<PuzzleBlockInstance> blocks)
	{
		var prefab = Singleton<GameAssetManager>.Instance.LoadAsset<GamePuzzleTelepotBlock>(TELEPORT_PATH, false);
		ListUtility.ForEach(blocks, block =>
		{
			if (block.TeleportInID != -1)
			{
				InitTeleport(prefab, block, true, block.GetTeleportInDir());
			}

			if (block.TeleportOutID != -1)
			{
				InitTeleport(prefab, block, false, block.GetTeleportOutDir());
			}
		});
	}

	/// <summary>
	/// Uses the same cell order as InitBlocks but places pans in PAN_LAYER, copying each block
	/// view's world position, so block views must already be bound.
	/// </summary>
	public void InitPans(List<PuzzleBlockInstance> blocks, int width, int height)
	{
		string prefabPath = PAN_PREFAB_PATH;
		GamePuzzlePanBlock panPrefab = Singleton<GameAssetManager>.Instance.LoadAsset<GamePuzzlePanBlock>(prefabPath, false);
		var board = blocks[0].ParentBoard;
		for (int i = 0; i < height; ++i)
		{
			for (int j = 0; j < width; ++j)
			{
				int index = board.CoordToIndex(width - j - 1, i);
				GamePuzzleBlock blockView = blocks[index].SceneBlock;
				GamePuzzlePanBlock panView = Instantiate(panPrefab, _gridRootDic[PAN_LAYER]);
				panView.transform.position = blockView.transform.position;
				blockView.PanBlock = panView;
				panView.Setup(blockView.BlockInstance);
			}
		}
	}

	/// <summary>
	/// Converts a position in cell units to local units: (1, -2) with 112x112 cells gives (112,
	/// -224).
	/// </summary>
	public void SetPosition(Vector2 vector2)
	{
		transform.localPosition = Vector2.Scale(vector2, _blockGrids.cellSize);
	}

	/// <summary>
	/// Returns the board's current local position plus blockPos scaled by the cell size, so (2, 0)
	/// with the board at (112, 0) gives (336, 0).
	/// </summary>
	public Vector2 GetPosition(Vector2 blockPos)
	{
		var relativePos = Vector2.Scale(blockPos, _blockGrids.cellSize);

		return (Vector2) transform.localPosition + relativePos;
	}

	public void SetNodeToNodeLayer(GamePuzzleNode node)
	{
		node.transform.SetParent(_gridRootDic[NODE_LAYER].transform);
		node.SetPositionZ();
	}

	/// <summary>
	/// 调整顺序提示
	/// </summary>
	public void PlayReshuffle(List<PuzzleBlockInstance> blockList, Action finishCallback)
	{
		Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.ReshuffleAppear);
		LuaManager.OpenLuaPanel("PanelReshuffle", null);

		Sequence seq = DOTween.Sequence();
		var panelTime = RuntimeSingleton<SwitchConfiguration>.Instance.ReShufflePanelTime;
		Singleton<UnityTimer>.Instance.StartTimer(panelTime, () =>
		{
			Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.Reshuffle);
		});
		seq.AppendInterval(panelTime);

		for (int i = 0; i < blockList.Count; i++)
		{
			// Only nodes resting on a normal node are animated, and nodes already within 0.1 world
			// units of their block are skipped.
			if (blockList[i] != null && blockList[i].StayingNode != null && blockList[i].StayingNode.IsNormalNode())
			{
				SwitchConfiguration configration = RuntimeSingleton<SwitchConfiguration>.Instance;
				var node = blockList[i].StayingNode.SceneNode;
				if ((blockList[i].SceneBlock.transform.position - node.transform.position).magnitude < 0.1f) continue;
				// If the block lies to the right of the node, the node rotates by the negative
				// configured angle. The control point is lifted ReShuffleControlDis above
				// whichever of the two points is higher, so the curve arches over them.
				bool isFromLeft = blockList[i].SceneBlock.transform.position.x > node.transform.position.x;
				bool isFromTop = blockList[i].SceneBlock.transform.position.y > node.transform.position.y;
				var rotateAngle = isFromLeft ? -configration.ReShuffleRotate : configration.ReShuffleRotate;
				var controlPoint = isFromTop
					? blockList[i].SceneBlock.transform.position + new Vector3(0, configration.ReShuffleControlDis, 0)
					: node.transform.position + new Vector3(0, configration.ReShuffleControlDis, 0);
				var wayPoint = new List<Vector3>();
				wayPoint.Add(node.transform.position);
				wayPoint.Add(controlPoint);
				wayPoint.Add(blockList[i].SceneBlock.transform.position);
				// The path runs from the node's current position through the control point to the
				// block, sampled as 100 Bezier points and then followed as a CatmullRom path.
				var path = CurveUtility.GetBezierPoints(wayPoint.ToArray(), 100, null);
				// All node tweens are inserted at panelTime, so every node moves, rotates and
				// fades in parallel once the panel interval ends.
				seq.Insert(panelTime, node.transform.DOPath(path, configration.ReShuffleTime, PathType.CatmullRom).SetEase(configration.ReShuffleMoveCurve));
				seq.Insert(panelTime, node.transform.DOBlendableLocalRotateBy(new Vector3(0, 0, rotateAngle), configration.ReShuffleTime)
					.SetEase(configration.ReShuffleRotateCurve));
				if (node.ImageForAni != null)
				{
					var col = node.ImageForAni.color;
					col.a = configration.ReShuffleFadeAlpha;
					seq.Insert(panelTime, node.ImageForAni.DOBlendableColor(col, configration.ReShuffleTime).SetEase(configration.ReShuffleRotateCurve));
				}
			}
		}

		// The callback fires when the whole sequence completes, which is after panelTime even if
		// no node needed to move.
		seq.OnComplete(() =>
		{
			finishCallback();
		});
	}
}
