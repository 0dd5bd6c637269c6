using XLua;

/*
 * The Lua global table AudioConfig seen from C# (AudioConfig.cs): XLua calls each method on the table with
 * the table as self.
 */
[CSharpCallLua]
public interface IAudioConfig
{
    string GetNodePopClip(int popCount);
    string GetRocketPopClip(int popCount);
    string GetBombPopClip(int popCount);
    int GetMaxSEDropConcurrentCount();
    float GetClipNodeItemSpinDelay();
}
