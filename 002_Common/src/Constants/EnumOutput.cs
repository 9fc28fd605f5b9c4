namespace Common.Constants
{
    /// <summary>
    /// Welche Kamera-Ausgaben laufen: alle, nur das Archiv oder nur die Datei.
    /// </summary>
    public enum EnumOutput
    {
        All,
        Archive,
        File
    }
}
