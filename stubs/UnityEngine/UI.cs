// Stand-in for Unity's UI components: they hold what the scripts set. No rendering.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
        public RectTransform rectTransform => GetComponent<RectTransform>();
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Image image => GetComponent<Image>();
    }
}
