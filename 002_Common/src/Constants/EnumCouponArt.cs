namespace Common.Constants
{
    /// <summary>
    /// Enum zur Kennzeichnung der Art der Gutscheine
    /// </summary>
    public enum EnumCouponArt
    {
        /// <summary>
        /// Auswahl der Art des Gutscheins wurde noch nicht angegeben.
        /// </summary>
        BitteWaehlen = 0,

        /// <summary>
        /// Art des Gutscheins ist ein Mengengutschein; Mengen(gewichts)gutschrift.
        /// </summary>
        Mengengutschein,
    }
}
