using System;


namespace Common.Supervisor.BaseObject
{
    /// <summary>
    /// Tour eines Fahrers im Dispositionsplan.
    /// </summary>
    [System.Serializable()]
    public class TDispoPlanTour
    {
    }
}
