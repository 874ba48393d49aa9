// A plain stand-in for the Unity engine's UI, which can't be had here: nothing is drawn; a text
// keeps its string and an image its colour.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
