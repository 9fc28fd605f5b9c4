namespace Common.Constants
{
    /// <summary>
    /// https://www.merkur-service.de/support/public/edifact/E-Invoice.pdf
    /// </summary>
    public enum EnumEdifactRechnungTyp
    {
        /// <summary>
        /// nicht definiert
        /// </summary>
        NotDefined = 0,
        /// <summary>
        /// Handelsrechnung https://www.unece.org/?id=39621
        /// </summary>
        Handelsrechnung = 380,
        /// <summary>
        /// Gutschrift https://www.unece.org/?id=39621
        /// </summary>
        Gutschrift = 381,
        /// <summary>
        /// Wertgutschrift and Wertbelastung are listed after 381 but have smaller values; order in
        /// the list does not match the value order.
        /// </summary>
        Wertgutschrift = 83,
        Wertbelastung = 84,
        Liefernachweis = 325,
    }
}
