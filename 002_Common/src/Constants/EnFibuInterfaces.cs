namespace Common.Constants
{
    /// <summary>
    /// Every member has an explicit value, so order does not matter, but numbers must stay unique
    /// and never be reused; None at -1 keeps 0 for Datev.
    /// </summary>
    public enum EnFibuInterfaces
    {
        None = -1,

        Datev               = 0,
        Navision            = 1,
        Diamant             = 2,
        StdFibu             = 3,
        SAPR2               = 4,
        Diamant2            = 5,
        DKS                 = 6,
        FibuNet             = 7,
        Mivitec            = 8,
        Infoma              = 9,
        BRZ                 = 10,
        ARRIBA              = 11,
        NavisionCALSANIX         = 12,
        Varial              = 13,
        EOS                 = 14,
        DatevZW             = 15,
        KBW                 = 16,
        KHK                 = 17,
        NavisionBravonia     = 18,
        VarialPritania = 19,
        /// <summary>
        /// DatevExtf and DatevZwExtf use the category codes of EnDatevExtfDatenkategorien in their
        /// export files.
        /// </summary>
        DatevExtf           = 20,
        DatevZwExtf         = 21,

        /// <summary>
        /// 2017-08-07 SAP EOS
        /// </summary>
        SAP_EOS             = 22,

        /// <summary>
        /// 2019-07-31 GTS
        /// </summary>
        GTS                 = 23,

        /// <summary>
        /// 2019-10-04 HH Doppik
        /// </summary>
        HHDoppik            = 24,

        /// <summary>
        /// 2019-12-17 Fimox
        /// </summary>
        Fimox               = 25,

        /// <summary>
        /// 2020-02-19 SAP
        /// </summary>
        Tordatec          = 26,

        /// <summary>
        /// 2020-05-13 GDI
        /// </summary>
        GDI                 = 27,

        /// <summary>
        /// 2020-06-17 Easytec
        /// </summary>
        Easytec             = 28,

        /// <summary>
        /// 2020-06-24 eGECKO
        /// </summary>
        eGECKO              = 29,

        /// <summary>
        /// 2020-07-02 SAP
        /// </summary>
        SapExcel            = 30,

        /// <summary>
        /// 2020-07-27 Comarch
        /// </summary>
        Comarch             = 31,

        /// <summary>
        /// 2020-11-02
        /// </summary>
        Cybetor              = 32,

        /// <summary>
        /// 2021-01-25 ABACUS
        /// </summary>
        Abacus              = 33,

        /// <summary>
        /// 2021-02-15
        /// </summary>
        CybetorIntern        = 34,

        /// <summary>
        /// 2021-05-30 DIAMANT mit Fibunet-Entsorgerschnittstelle
        /// </summary>
        Diamant4            = 35,
    }
}
