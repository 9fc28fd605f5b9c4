namespace Common.Constants
{
    public enum EnumAuftragStatus
    {
        /// <summary>
        /// Entsorgerauftragsstatus "Offen"
        /// </summary>
        Offen = 0,

        /// <summary>
        /// Entsorgerauftragsstatus "In Bearbeitung"
        /// </summary>
        InBearbeitung = 1,


        /// <summary>
        /// Entsorgerauftragsstatus "Erledigt"
        /// </summary>
        Erledigt = 2,

        /// <summary>
        /// Entsorgerauftragsstatus "Freigegeben"
        /// </summary>
        Freigegeben = 3,

        /// <summary>
        /// Entsorgerauftragsstatus "Abgeschlossen"
        /// </summary>
        Abgeschlossen = 4,

        /// <summary>
        /// Storniert and Abgelehnt come after Abgeschlossen in value, so a check such as "status
        /// &gt;= Freigegeben" would also take them in.
        /// </summary>
        Storniert = 5,
        Abgelehnt = 6

    }
}
