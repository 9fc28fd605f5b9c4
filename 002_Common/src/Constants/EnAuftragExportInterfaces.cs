namespace Common.Constants
{
    /// <summary>
    /// Members after SAPMUEG take implicit values counting up from 0, so inserting an entry
    /// mid-list renumbers every later one; append new targets at the end.
    /// </summary>
    public enum EnAuftragExportInterfaces
    {
        None = -1,
        /// <summary>
        /// 2017-04-10 SAP
        /// </summary>
        SAPMUEG = 0,

        /// <summary>
        /// 2019-02-21 SAP
        /// </summary>
        SAPTordatec,

        /// <summary>
        /// 2019-05-30 Navision
        /// </summary>
        NavisionZenbetra,

        /// <summary>
        /// 2020-02-18 ZRO
        /// </summary>
        ZRO,

        /// <summary>
        /// 2020-08-04 Navision
        /// </summary>
        NavisionAWSAS,

        /// <summary>
        /// 2020-11-17 WinOpti
        /// </summary>
        WinOpti,

        ///<summary>
        /// 2022-11-25 SAP XML
        ///</summary>
        SAPXml,
    }
}
