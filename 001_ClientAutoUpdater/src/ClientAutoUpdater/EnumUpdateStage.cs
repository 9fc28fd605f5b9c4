namespace ClientAutoUpdater
{
    /// <summary>
    /// Die Stufen des Updates in der Reihenfolge, in der sie durchlaufen werden. Die Fortschrittsanzeige
    /// vergleicht die Stufen mit &lt; und &gt;, daher muss die Reihenfolge erhalten bleiben.
    /// </summary>
    public enum EnumUpdateStage
    {
        Undefined,
        Start,
        Preparation,
        GetUpdaterConfig,
        InputAdditionalConfig,
        VersionTextEvaluation,
        SaveConfigs,
        LoadPackages,
        DeletePackages,
        UpdatePackages,
        LogPackages,
        PostProcessing,
        Success,
        Fail
    }
}
