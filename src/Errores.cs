using System;

/// <summary>
/// The backend's answer: {"error":{"codigo":…,"mensaje":…}}.
/// </summary>
[Serializable]
public class Errores
{
    public Error error;
}

[Serializable]
public class Error
{
    public int codigo;
    public string mensaje;
}
