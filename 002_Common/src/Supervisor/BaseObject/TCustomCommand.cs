using System;


namespace Common.Supervisor.BaseObject
{
    /// <summary>
    /// Kapselt einen benutzerdefinierten Methodenaufruf am Server: Name der Methode und ihre Parameter.
    /// </summary>
    [System.Serializable()]
    public class TCustomCommand
    {
        public string Name { get; set; }

        public object[] Parameter { get; set; }
    }
}
