// Stand-in for the game engine's UI components: Text, and Image and Scrollbar whose values clamp to 0..1.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1f;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Scrollbar : Behaviour
    {
        float position;
        public float value { get => position; set => position = Mathf.Clamp01(value); }
    }
}
