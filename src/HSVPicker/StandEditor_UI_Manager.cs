/*
 * Drives a multi-step stand editor through a singleton that holds the buttons, color pickers and
 * an ordered array of form objects. Each click on the send button calls NextForm, which steps to
 * the next form. After the last form it calls SendData on CurrentStandSender and resets the index
 * to zero. BackForm returns to the first form and shows the load button again. Showing a form
 * enables only that form and sets the stand's height, so CurrentStandSender must be assigned
 * before any form change.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HSVPicker
{
    public class StandEditor_UI_Manager : MonoBehaviour
    {
        [SerializeField] private Button loadDataButton;
        [SerializeField] private Button sendDataToServerButton;
        [SerializeField] private ColorPicker[] colorPickers;

        [SerializeField] private GameObject[] forms;
        private ushort currentForm = 0;

        public static StandEditor_UI_Manager Instance { get; private set; }
        public StandSender CurrentStandSender { get; set; }

        public Button LoadDataButton { get => loadDataButton; }
        public Button SendDataToServerButton { get => sendDataToServerButton; }

        /// <summary>
        /// Reads the component from the second form, so forms needs at least two entries.
        /// </summary>
        public ContactData ContactData { get => forms[1].GetComponent<ContactData>(); }

        public ColorPicker GetColorPicker(int index)
        {
            return colorPickers[index];
        }
        public void ActiveColorPicker (int index)
        {
            // Enables only the picker at index; an index outside the array hides every picker.
            for (int i = 0; i < colorPickers.Length; i++)
            {
                if (index == i)
                    colorPickers[i].gameObject.SetActive(true);
                else
                    colorPickers[i].gameObject.SetActive(false);
            }
        }

        public void NextForm()
        {
            currentForm++;
            loadDataButton.gameObject.SetActive(false);
            // Example: with three forms, a click on form 2 makes currentForm 3, which sends the
            // data and resets the index to 0.
            if (currentForm >= forms.Length)
            {
                CurrentStandSender.SendData();
                currentForm = 0;
            } 
            else
            {
                ActiveCurrentForm();
            }
                
        }
        public void BackForm()
        {
            currentForm = 0;
            loadDataButton.gameObject.SetActive(true);
            ActiveCurrentForm();
        }

        public void SetStandY(float y)
        {
            // Keeps the stand's x and z and replaces only its height.
            Vector3 standPos = CurrentStandSender.transform.position;
            CurrentStandSender.transform.position = new Vector3(standPos.x, y, standPos.z);
        }

        private void ActiveCurrentForm()
        {
            // Form 1 lifts the stand to y 1000; every other form puts it back at 0.
            if (currentForm == 1)
                SetStandY(1000);
            else
                SetStandY(0);

            for (int i = 0; i < forms.Length; i++)
            {
                if (i == currentForm)
                    forms[i].SetActive(true);
                else
                    forms[i].SetActive(false);
            }
        }

        private void Awake()
        {
            // The first instance is kept; any later duplicate destroys its whole GameObject.
            if (Instance == null)
                Instance = this;
            else
                Destroy(gameObject);
        }

        void Start()
        {
            sendDataToServerButton.onClick.AddListener(NextForm);
        }
    }
}
