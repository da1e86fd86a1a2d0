// Stand-in for Unity's UI (UnityEngine.UI): Text and Image with the members the game's scripts
// set; an object made with one of them gets a RectTransform. Nothing is drawn. Not Unity's code.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public TextAnchor alignment { get; set; }
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMaxSize { get; set; }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }
}
