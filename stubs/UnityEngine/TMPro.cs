// Stand-in for TextMesh Pro (TMPro): an input field's and a label's text.
using UnityEngine;

namespace TMPro
{
    public class TMP_InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class TMP_Text : MonoBehaviour
    {
        public string text = "";
    }
}
