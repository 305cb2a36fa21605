// Stand-in for the Unity engine's UI (not the engine): components that hold their values.
namespace UnityEngine.UI
{
    /// <summary>
    /// Setters here only store the value; unlike Unity, Slider does not clamp and Toggle fires no
    /// change event.
    /// </summary>
    public class Text : MonoBehaviour
    {
        [SerializeField] private string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value; } }
    }

    public class Image : MonoBehaviour
    {
        [SerializeField] private Sprite m_Sprite;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
    }

    public class Slider : MonoBehaviour
    {
        [SerializeField] private float m_Value;

        public float value { get { return m_Value; } set { m_Value = value; } }
    }

    public class Toggle : MonoBehaviour
    {
        [SerializeField] private bool m_IsOn;

        public bool isOn { get { return m_IsOn; } set { m_IsOn = value; } }
    }
}
