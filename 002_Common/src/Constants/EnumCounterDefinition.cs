namespace Common.Constants
{
    public enum EnumCounterDefinition
    {
        /// <summary>
        /// Values 1 to 15 are explicit; Groups (11) and Positionzaehler (15) work together as a
        /// group counter and its sub-counter.
        /// </summary>
        BitteWaehlen = 0,
        Zaehler = 1,
        Debitornummer = 2,
        Kreditornummer = 3,
        Rechnungzaehler = 4,
        Gutschriftzaehler = 5,
        Stornozaehler = 6,
        Barrechnungzaehler = 7,
        Bargutschriftzaehler = 8,
        Barstornozaehler = 9,
        Barzaehler = 10,
        Groups = 11,
        Vertragzaehler = 12,
        Angebotzaehler = 13,

        /// <summary>
        /// 2021-02-09
        /// </summary>
        Anfragezaehler = 14,

        /// <summary>
        /// Letzter Zähler für Untergruppe von Groups muss für den Typ setzen
        /// </summary>
        Positionzaehler = 15
    }
}
