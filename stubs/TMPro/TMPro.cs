// Stand-in for TextMeshPro (TMPro), written from the game's calls (and the host's: dropdowns and
// the input field it types into).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        [field: SerializeField] public string text { get; set; } = "";
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : MonoBehaviour
    {
        [SerializeField] int m_Value;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();
        public int value
        {
            get => m_Value;
            set
            {
                // Any integer is stored here as given, unlike TextMeshPro's dropdown, which clamps
                // the value to the range of its option list.
                if (m_Value == value) return;
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public abstract class TMP_InputValidator : ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }

    public class TMP_InputField : MonoBehaviour
    {
        [field: SerializeField] public string text { get; set; } = "";
        public TMP_InputValidator inputValidator;
        int caretPosition;

        /// <summary>One typed character: through the validator when there is one.</summary>
        public void ProcessCharacter(char ch)
        {
            if (inputValidator == null)
            {
                text = text.Insert(caretPosition, ch.ToString());
                caretPosition++;
                return;
            }
            string t = text;
            int pos = caretPosition;
            inputValidator.Validate(ref t, ref pos, ch);
            text = t;
            caretPosition = pos;
        }
    }
}
