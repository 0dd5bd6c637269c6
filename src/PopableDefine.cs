/*
 * PopableElementConfig pairs an element type with an integer Param. It has value equality and
 * hashing, so two configs with the same fields count as the same key. Clone makes an independent
 * copy.
 */
using System;
using SameGame;

[Serializable]
public class PopableElementConfig
{
    public PopableElementType Type;
    public int Param = 1;

    public override bool Equals(object obj)
    {
        PopableElementConfig other = obj as PopableElementConfig;
        if (other == null) { return false; }
        return Type == other.Type && Param == other.Param;
    }

    public override int GetHashCode()
    {
        // unchecked lets the multiply-by-397 wrap instead of throwing on overflow, and the result
        // is then XORed with Param.
        return unchecked(Type.GetHashCode() * 397 ^ Param);
    }

    public override string ToString()
    {
        return string.Format("{0}_{1}", Type, Param);
    }

    public PopableElementConfig Clone()
    {
        PopableElementConfig newConfig = new PopableElementConfig();
        newConfig.Type = this.Type;
        newConfig.Param = this.Param;
        return newConfig;
    }
}

public static class PopableElementHelper
{
    /// <summary>
    /// Block and NoHidden are the only types excluded.
    /// </summary>
    public static bool CanInvolveInPop(this PopableElementType type)
    {
        return type != PopableElementType.Block && type != PopableElementType.NoHidden;
    }
}
