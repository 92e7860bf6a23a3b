using HSVPicker;
using UnityEngine;
using UnityEngine.UI;

namespace HSVPicker
{
    public class ColorSelector : MonoBehaviour
    {
        [SerializeField] private Material _material;
        [SerializeField] private Color currentColor = Color.red;
        [SerializeField] private bool SetColorOnStart = false;
        [SerializeField] private int index;

        private ColorPicker colorPicker;
        private Button button;

        private void ShowColorPicker()
        {
            StandEditor_UI_Manager.Instance.ActiveColorPicker(index);
        }

        private void Awake()
        {
            // Needs a Button on this GameObject, or Start fails.
            button = GetComponent<Button>();
        }

        /// <summary>
        /// Runs in Start so the manager's Instance is read only after every Awake has run.
        /// </summary>
        private void Start()
        {

            // save a reference to color picker of this object
            colorPicker = StandEditor_UI_Manager.Instance.GetColorPicker(index);

            // to show this instance of color picker
            button.onClick.AddListener(delegate { ShowColorPicker(); });

            // when a color is picked in the color picker
            colorPicker.onValueChanged.AddListener(delegate (Color color)
            {
                _material.SetColor("_Color", color);
                button.image.color = color;
                currentColor = color;
            });

            // set start color on start
            if (SetColorOnStart)
            {
                // The listener is added first, so if setting CurrentColor raises onValueChanged,
                // the preset also reaches the material and button.
                colorPicker.CurrentColor = currentColor;
            }
        }

    }
}
