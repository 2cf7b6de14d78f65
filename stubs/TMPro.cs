// Stand-in for TextMesh Pro: a text component that holds its string; nothing is rendered.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
    }
}
