// Stand-in for the Unity engine's UI (UnityEngine.UI), not the engine itself: nothing is drawn; the start
// prints what the screen would show.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public FontStyle fontStyle;
    }

    public class Image : Behaviour
    {
        public Color color;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
