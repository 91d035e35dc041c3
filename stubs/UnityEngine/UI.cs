// Stand-in for Unity's UI components that the game's scripts use: plain values, nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public float fillAmount = 1;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }
}
