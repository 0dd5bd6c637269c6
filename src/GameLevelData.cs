using System.Collections.Generic;
using LevelData;
using UnityEngine;

/// <summary>
/// 关卡数据
/// </summary>
[System.Serializable]
public class GameLevelData
{
    /// <summary>
    /// 关卡的画布 以及 初始设定的数据
    /// </summary>
    public SubLevelData[] SubLevelDatas;

    /// <summary>
    /// 生成关卡的宽度
    /// </summary>
    public int Width = 11;

    /// <summary>
    /// 生成关卡的长度
    /// </summary>
    public int Height = 11;

    /// <summary>
    /// 用做生成关卡数据的时候使用的元素数据.
    /// 该数据既是 Blocks 内所有可以选择的 IPuzzleBlock 的集合.
    /// </summary>
    public List<BlockData> PuzzleBlocks = new List<BlockData>();

    /// <summary>
    /// 初始化节点
    /// </summary>
    public InitSet InitSet = new InitSet();
    
    /// <summary>
    /// 下落节点
    /// </summary>
    public DropSet DropSet = new DropSet();

    /// <summary>
    /// 下落节点控制
    /// </summary>
    public DropControl DropControl = new DropControl();

    /// <summary>
    /// 道具下落控制
    /// </summary>
    public ItemControl ItemControl = new ItemControl();

    /// <summary>
    /// 飞机下落控制
    /// </summary>
    public PlaneControl PlaneControl = new PlaneControl();

    /// <summary>
    /// 下落数量限制
    /// </summary>
    public DropLimits DropLimit = new DropLimits();

    /// <summary>
    /// 棋盘偏移值
    /// </summary>
    public Vector2 Offset = Vector2.zero;

    public List<Vector2> RandomPopsicleSizeList = new List<Vector2>();

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="list"></param>
    public GameLevelData(NodeBasicPropList list)
    {
        ResizeBlocks();
        ResetSubLevel();
        InitSet.Reset();
    }

    /// <summary>
    /// 获得指定位置的方块数据
    /// </summary>
    /// <param name="x">横坐标X</param>
    /// <param name="y">纵坐标Y</param>
    /// <returns></returns>
    public BlockData GetBlock(int x, int y)
    {
        int index = y * Width + x;
        if (index < 0 || index >= PuzzleBlocks.Count)
            return null;
        return PuzzleBlocks[index];
    }

    /// <summary>
    /// 根据指定的坐标位置转换为相应的索引
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public int CoordToIndex(int x, int y)
    {
        
        int index = y * Width + x;
        return index;
    }

    /// <summary>
    /// 把 PuzzleBlocks 根据指定的 Width 和 Height 进行重新构建.
    /// 多余的 <see cref="BlockData"/> 对象将会被移除,不足的 <see cref="BlockData"/> 将会被生成New
    /// </summary>
    public void ResizeBlocks()
    {
        var count = Width * Height;
        while(PuzzleBlocks.Count < count)
        {
            PuzzleBlocks.Add(new BlockData());
        }
        if(PuzzleBlocks.Count > count)
        {
            PuzzleBlocks.RemoveRange(count, PuzzleBlocks.Count - count);
        }

        SetEdgeBlocks(false);
    }

    /// <summary>
    /// 设置关卡数据所包含的最外围的无效元素的开关
    /// 用法：假设关卡的Width等于 11, Height 等于 11 那么该方法可以 1 将 BlockDatas 的 前 11 个,最后 11 个,where(i % width == 0 或 i % width == width - 1 )的 Block 设置是否可以使用. 
    /// 注意一个问题, 该方法不会从 PuzzleBlocks 中移除不用的 BlockData 对象. 所以当 Width != PuzzleBlocks.Width 的时候请先执行 ResizeBlocks 方法
    /// 和 ResetSubLevel 对关卡数据进行修复.
    /// </summary>
    /// <param name="isValid"></param>
    public void SetEdgeBlocks(bool isValid)
    {
        for(int x = 0; x < Width; x++)
        {
            PuzzleBlocks[x].InvalidBlock = !isValid;
            PuzzleBlocks[PuzzleBlocks.Count - 1 - x].InvalidBlock = !isValid;
        }

        for(int y = 0; y < Height; y++)
        {
            PuzzleBlocks[y * Width].InvalidBlock = !isValid;
            PuzzleBlocks[(y + 1) * Width - 1].InvalidBlock = !isValid;
        }
    }

    /// <summary>
    /// 还原子关卡的区域(当修改 Width 或 Height 的时候).
    /// 只写了只会在 GameLevelData 构造函数内部执行一次的
    /// GameLevelData.SubLevelDatas 的重识
    /// </summary>
    public void ResetSubLevel()
    {
        if(SubLevelDatas != null && SubLevelDatas.Length == 1)
        {
            SubLevelDatas[0].Rect = new Rect(0, 0, Width, Height);
            return;
        }

        SubLevelDatas = new SubLevelData[1];
        SubLevelDatas[0] = new SubLevelData();
        SubLevelDatas[0].Rect = new Rect(0, 0, Width, Height);
    }
}
