/*
 * Import statuses 0 to 5, beginning with Offen, which is the default.
 */
namespace Common.Supervisor.Constants
{
	public enum EnumTelematikImportStatus
	{
		Offen = 0,
		Empfangen = 1,
		Aktualisiert = 2, 
		Warnung = 3,
		Fehler = 4,
		Importiert = 5
	}
}
