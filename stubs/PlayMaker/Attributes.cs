// Stand-in for PlayMaker's action attributes in HutongGames.PlayMaker (PlayMaker's runtime is not available here); they only describe actions to the editor.
using System;

namespace HutongGames.PlayMaker
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActionCategoryAttribute : Attribute
    {
        public readonly string Category;
        public ActionCategoryAttribute(string category) { Category = category; }
    }

    public sealed class TooltipAttribute : Attribute
    {
        public readonly string Text;
        public TooltipAttribute(string text) { Text = text; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RequiredFieldAttribute : Attribute { }

    /// <summary>
    /// Takes a single component type here; PlayMaker's CheckForComponent attribute also accepts up
    /// to three types.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class CheckForComponentAttribute : Attribute
    {
        public readonly Type Type0;
        public CheckForComponentAttribute(Type type0) { Type0 = type0; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HasFloatSliderAttribute : Attribute
    {
        public readonly float MinValue, MaxValue;
        public HasFloatSliderAttribute(float minValue, float maxValue) { MinValue = minValue; MaxValue = maxValue; }
    }
}
