/*
 * Two plain enums whose members take their numbers from their position.
 */
namespace DavidUtil.Enums
{
    /// <summary>
    /// Art eines Tages.
    /// </summary>
    public enum EnumDayType
    {
        /// <summary>
        /// Only Unknown is fixed at 0; Arbeitstag to SundayDay follow as 1 to 4.
        /// </summary>
        Unknown = 0,
        Arbeitstag,
        Werktag,
        SaturdayDay,
        SundayDay
    }

    /// <summary>
    /// Systemparameter, deren Eingabe SystemParameterMethods.IsValidInput prüft.
    /// </summary>
    public enum EnumSystemparameter
    {
        /// <summary>
        /// Members are numbered 0 to 26 in order. If these numbers are ever stored, add new members
        /// only at the end so the earlier ones keep theirs.
        /// </summary>
        HofApp2Aktualisierungsintervall,
        HofApp2NeuesteAuftraegeAnzahl,
        HofApp2NeusteListeFilter,
        FahrerAppHofAppAnbindung,
        FahrerAppContainerErfassung,
        FahrerAppZwischenstaende,
        HofApp2FilterSuchcode,
        BegrenzteVertraegeSperren,
        VorkassenProzess,
        PositionsLeistungszeitraum,
        DatevUebergabeGruppiertNachLeistungsdatum,
        HofApp2WiegungRestmenge,
        HofApp2UnterschriftAnfordern,
        SignPadLieferschein,
        SignPadVertrag,
        SignPadAngebot,
        SignPadAnfrage,
        SignPadBargutschrift,
        SignPadBarrechnung,
        AlternativeBezeichnungRGAnhang,
        NachweispflichtigeAVVsOhneNachweisErstellen,
        JobTaskSammeltourWochentag,
        JobTaskTelematikversandWochentag,
        AuswertungDatenlimit,
        DupliziereKfzAuftragZeitraum,
        DispoMailversandAbholauftragVertragTypen,
        DispoMailversandWareneingangsscheinVertragTypen
    }
}
