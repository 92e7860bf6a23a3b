using System;

/// <summary>
/// A saved stand as the backend returns it; the field names are the ones the save posts.
/// </summary>
[Serializable]
public class StandsDownloaded
{
    public StandDownloaded[] items;
}

[Serializable]
public class StandDownloaded
{
    public string nombre, descripcion, contacto, telefono, email, celular, direccion, extra;
    public string mampara1, mampara2, mampara3, mampara4, mampara5;
    public string video1, video2;
    public string logo1, logo2, logo3;
    public string color1, color2, color3;
    public string web, whatsapp, telegram, enlace1, enlace2, enlace3, enlace4, enlace5;
}
