/*
 * One stand slot: its link's input field, its screen and a placeholder object.
 */
using System;
using UnityEngine;
using TMPro;

[Serializable]
public struct ImageProyector
{
    public TMP_InputField url;
    public Renderer imageScreen;
    public GameObject goToHide;
}
