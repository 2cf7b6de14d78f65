// Stand-in for Unity's UI package: an image that holds its colour; nothing is rendered.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color;
    }
}
