/*
 * Keys for interface settings, grouped in numeric blocks: general flags from 1, paths from 50,
 * OAuth from 100, FTP from 200, SFTP from 300, web endpoints from 400, document options from 1000,
 * transaction types from 1101, and more settings from 10000. Every value is explicit, so a new key
 * can take a free number in its block without shifting any other.
 */
using System;

namespace Common.Supervisor.Constants
{
	public enum EnumInterfaceProperty
	{
		NotDefined = 0,

		AutomaticImport = 1,
		Version = 2,

		ImportPath = 50,
		ExportPath = 51,
		DonePath = 52,
		ErrorPath = 53,

		OAuth_ServerURL = 100,
		OAuth_UserID = 101,
		OAuth_Secret = 102,
		OAuth_AuthToken = 103,
		OAuth_RefreshToken = 104,
		OAuth_ExpiryDate = 105,

		FTP_Host = 200,
		FTP_User = 201,
		FTP_Password = 202,

		SFTP_Host = 300,
		SFTP_User = 301,
		SFTP_Password = 302,
		SFTP_Port = 303,

		Web_ExportUrl = 400,
		Web_ImportUrl = 401,
		Web_Username = 402,
		Web_Password = 403,
		Web_Url = 404,
		
		AnschriftAusblendenBeiHandelStrecke = 1000,
        ZentekAlteOptionDontUse = 1001,
        AuftragPosEntAlsAnschrift = 1002,
        GutschriftAlsSelbstfakturierteRechnung = 1003,
        GutschriftKeinAddresstausch = 1004,
        StornoAlsRechnungskorrektur = 1005,

        TxType_Ausgangsrechnung = 1101,
        TxType_Ausgangsgutschrift = 1102,
        TxType_Eingangsrechnung = 1103,
        TxType_Eingangsgutschrift = 1104,
        TxType_Kassenbuch = 1105,

        /// <summary>
        /// This block runs without gaps from 10000 to DokumentWartezeitStunden = 10020.
        /// </summary>
        SpezifischeAdressen = 10000,

        Kategorie = 10001,
        ExternalMandant = 10002,
        LastRequest = 10003,
        ClientNr = 10004,
        AuthScheme = 10005,
        ImportCustomer = 10006,
        TestMode = 10007,
        WeitereBestNrInfos = 10008,
        ContainerAmountAusContainerLeistung = 10009,
        Telematiksignatur = 10010,
        GruppierterProzess = 10011,
        EingangProzess = 10012,
        AusgangProzess = 10013,
        DummyNr = 10014,

        ForcedCustomer = 10015,
        PlandatumUebernehmen = 10016,
        NewFields = 10017,
        UseEquipmentNumberForLeistung = 10018,
        System = 10019,
        DokumentWartezeitStunden = 10020
    }
}
