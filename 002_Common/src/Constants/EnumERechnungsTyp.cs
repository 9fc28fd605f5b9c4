namespace Common.Constants
{
    /// <summary>
    /// https://www.merkur-service.de/support/public/edifact/E-Invoice.pdf
    /// </summary>
    public enum EnumERechnungsTyp
    {
        /// <summary>
        /// Handelsrechnung
        /// </summary>
        commercial_invoice = 380,
        /// <summary>
        /// Gutschrift
        /// </summary>
        credit_note = 381,
        /// <summary>
        /// Selbst fakturiert (Gutschriftverfahren)
        /// </summary>
        self_billed_invoice = 389,
        /// <summary>
        /// Berichtigte Rechnung
        /// </summary>
        corrected_invoice = 384
    }
}
