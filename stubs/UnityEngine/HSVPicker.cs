// Stand-in for the HSV colour-picker asset (HSVPicker.ColorPicker): setting CurrentColor raises onValueChanged.
using UnityEngine;
using UnityEngine.Events;

namespace HSVPicker
{
    public class ColorPicker : MonoBehaviour
    {
        Color currentColor;
        public UnityEvent<Color> onValueChanged = new UnityEvent<Color>();

        public Color CurrentColor
        {
            get => currentColor;
            set
            {
                currentColor = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
