using System;

namespace Common.BaseSupervisor
{
    /// <summary>
    /// Das Modul ist nicht lizenziert.
    /// </summary>
    public class UnlicencedModuleException : Exception
    {
    }

    /// <summary>
    /// Der Benutzer darf das Modul nicht öffnen.
    /// </summary>
    public class UnallowedModuleAccessException : Exception
    {
    }
}
