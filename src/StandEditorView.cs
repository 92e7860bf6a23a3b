/*
 * Shows the stand and editor whose index matches the saved "standType" preference, then shifts the
 * main camera along world Z by an offset chosen for that stand type.
 */
using UnityEngine;

public class StandEditorView : MonoBehaviour
{
    [SerializeField] StandSender[] standCreator;
    [SerializeField] GameObject[] editors;
    [SerializeField] int index;

    /// <summary>
    /// The parameter shadows the field. Only the matching pair is activated; an index outside the
    /// array activates nothing, but the default camera offset is still applied.
    /// </summary>
    void ShowStand(int index)
    {
        for (int i = 0; i < standCreator.Length; i++)
        {
            if (i == index)
            {
                standCreator[i].gameObject.SetActive(true);
                editors[i].SetActive(true);
                break;
            }
        }

        float zPos;
        switch (index)
        {
            case 2:
                zPos = -1;
                break;
            case 1:
                zPos = 0;
                break;
            default:
                zPos = 0.5f;
                break;
        }

        // The offset is added to the camera's current position; for example, type 2 moves it 1
        // unit toward negative Z and type 0 moves it 0.5 forward.
        Camera.main.transform.position += Vector3.forward * zPos;
    }
    private void Start()
    {
        ShowStand(PlayerPrefs.GetInt("standType"));
    }


}
