namespace DavidDatabaseRequest
{
    /// <summary>
    /// Angaben zur Datenbankanfrage einer Sitzung.
    /// </summary>
    public class TRequestInformation
    {
    }
}
