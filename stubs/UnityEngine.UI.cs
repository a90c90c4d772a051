// Stand-in for Unity's UI (UnityEngine.UI): the components hold their values; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    /// <summary>A disabled button takes no clicks.</summary>
    public class Button : MonoBehaviour { }
}
