// Stand-in for Unity's UnityEngine.UI.InputField: an editable text field; a test types by setting text.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [SerializeField] string m_Text = string.Empty;

        public string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
    }
}
