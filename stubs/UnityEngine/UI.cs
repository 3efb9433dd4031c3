// Stand-in for Unity's UI components (UnityEngine.UI) as the game uses them: they hold what the game
// sets and nothing is drawn. Like Unity's, they make their GameObject's Transform a RectTransform.
namespace UnityEngine.UI
{
    public class Image : Component, IRectComponent
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        public void SetNativeSize() { }
    }

    public class Text : Component, IRectComponent
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class Toggle : Component, IRectComponent
    {
        public bool isOn;
    }

    public class Scrollbar : Component, IRectComponent
    {
        public float value;
    }
}
