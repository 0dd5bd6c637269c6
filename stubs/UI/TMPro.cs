// Stand-in for TextMeshPro (namespace TMPro): text components, input field and font asset that hold their values (the package is not available here).
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public TMP_FontAsset font { get; set; }
        public Material fontSharedMaterial { get; set; }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TMP_InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class TMP_FontAsset : ScriptableObject
    {
    }

    public class TMP_TextInfo
    {
    }
}
