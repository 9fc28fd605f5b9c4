namespace Common.Constants
{
    /// <summary>
    /// Laufzeitumgebung des Clients.
    /// </summary>
    public enum EnumRunstate
    {
        Produktiv = 0,
        Test = 1,
        OfflineProduktiv = 2,
        OfflineTest = 3
    }
}
