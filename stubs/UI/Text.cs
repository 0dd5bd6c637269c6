// Stand-in for Unity's UnityEngine.UI.Text (engine not available here): holds its string.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }
}
