using System;
using UnityEngine;

/// <summary>
/// Everything a stand saves: its link slots, its colours and the forms' contact and social data.
/// </summary>
[Serializable]
public class StandCreatorParamas
{
    public ImageProyector[] logoProyectors;
    public ImageProyector[] imageProyectors;
    public VideoProyector[] videoProyectors;
    public string[] colors;
    public SocialMediaLinks socialMediaLinks;
    public ContactData contactData;

    /// <summary>
    /// One "RRGGBB" string per material, without "#".
    /// </summary>
    public void SetColors(Material[] materials)
    {
        colors = new string[materials.Length];
        for (int i = 0; i < materials.Length; i++)
        {
            colors[i] = ColorUtility.ToHtmlStringRGB(materials[i].color);
        }
    }
}
