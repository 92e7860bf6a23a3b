// Stand-in for Unity's UI package (UnityEngine.UI): a button's click event and an image's colour.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public Image image => GetComponent<Image>();
    }

    public class Image : MonoBehaviour
    {
        public Color color;
    }
}
