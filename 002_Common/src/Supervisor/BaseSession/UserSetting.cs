using System;

namespace Common.Supervisor.BaseSession
{
    /// <summary>
    /// Eine Benutzereinstellung; NeedsProcessing markiert sie zum Speichern am Server.
    /// </summary>
    [Serializable]
    public class UserSetting
    {
        public long UserID { get; set; }
        public EnumUserSettingCode Code { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
        public bool NeedsProcessing { get; set; }
    }
}
