// Stand-in for Unity's TextMesh Pro package (TMPro): TextMeshProUGUI, TMP_Dropdown, TMP_InputValidator.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public void SetText(string sourceText, bool syncTextInputBox = true) => text = sourceText;
    }

    public class TMP_Dropdown : Behaviour
    {
        public int value;
    }

    public abstract class TMP_InputValidator : ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
