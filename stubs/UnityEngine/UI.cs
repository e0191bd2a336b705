// Stand-in for Unity's UI (UnityEngine.UI): what the game's screens set; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }
}
