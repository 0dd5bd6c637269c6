using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Steps through a sub-level's block list, which is shared by reference and not copied. MoveNext
/// must return true before Current is read. Reset moves back only one position, while Clear starts
/// over. SeekTo sets the position onto a block, so the next MoveNext goes to the block after it.
/// </summary>
public class PuzzleBoardActiveBlockEnumerator : IEnumerator<PuzzleBlockInstance>
{

    private List<PuzzleBlockInstance> _blocks = new List<PuzzleBlockInstance>();
    private int _index = -1;

    public PuzzleBoardActiveBlockEnumerator(List<PuzzleBlockInstance> blocks)
    {
        _blocks = blocks;
        _index = -1;
    }

    public PuzzleBlockInstance Current
    {
        get
        {
            return _blocks[_index];
        }
    }

    object IEnumerator.Current
    {
        get
        {
            return Current;
        }
    }

    public void SeekTo(PuzzleBlockInstance block)
    {
        // FindIndex returns -1 for a block not in the list, which makes the next MoveNext start
        // from the first block.
        _index = _blocks.FindIndex(var => var == block);
    }

    public List<PuzzleBlockInstance> GetAllBlocks()
    {
        return _blocks;
    }

    public bool MoveNext()
    {
        _index++;
        return _index < _blocks.Count;
    }

    public void Reset()
    {
        _index--;
    }

    public void Clear()
    {
        _index = -1;
    }

    public void Dispose()
    {
    }
}
