namespace Common.Constants
{
    /// <summary>
    /// These start at 100, apart from other small counts.
    /// </summary>
    public enum EnumAuswertungAusblenden
    {
        /// <summary>
        /// Auswertungsbutton ausblenden
        /// </summary>
        OhneAuswertung = 100,
        /// <summary>
        /// Auswertungsbutton ausblenden
        /// </summary>
        KeinBetriebstagebuch = 101,
    }
}
