namespace Common.Supervisor.Constants
{
  // Achtung: Die in der Datenbank benutzten Werte können niemals ungültig werden.
  // Es wäre möglich alte SessionTypen wieder aktiv zu machen indem man einen Kompatilitätswert definiert und
  // im Supervisor den Typ mit dem großen Softwareupdate umschreibt.
  public enum EnSessionType
  {
    Normal = 0,
    PortalTask = 1,
    TelematikTask = 2,
    KrwTask = 3,
    Test = 4,
    TimeProcess = 5,
    Web = 6,
    App = 7,
    EmailTask = 8,
    BBHImportTask = 9,
    FormularVersandTask = 10,
    PeriodicNewsTask = 11,
    /// <summary>
    /// Separate from App (7) so that licensed use is a distinct stored value.
    /// </summary>
    AppMitLizenz = 12, // Lizenz für die HOF-App aktivieren
    Api = 13,
    /// <summary>
    /// Noch nicht angemeldet; wird nie gespeichert und passt in das Byte der Übertragung.
    /// </summary>
    Undefined = 255
  }
}
