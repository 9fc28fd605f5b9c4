namespace Common.BaseSupervisor
{
    /// <summary>
    /// Verwaltet die Sitzungen des Servers.
    /// </summary>
    public class TBaseSupervisor
    {
    }
}
