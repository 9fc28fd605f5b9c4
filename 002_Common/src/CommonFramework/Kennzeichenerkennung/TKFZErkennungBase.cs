using System.Xml;

namespace CommonFramework.Kennzeichenerkennung
{
    /// <summary>
    /// Base for plate readers. Subclasses supply Art, GetKennzeichen and the sample answer that the
    /// literal Url "debug" swaps in; ValidateSettings may be overridden to check the Url.
    /// </summary>
    public abstract class TKFZErkennungBase
    {
        public string Name { get; set; }

        public int WaageNr { get; set; }

        public string Url { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public abstract Kamera.EnumKameraArt Art { get; }

        public abstract string GetKennzeichen();

        /// <summary>
        /// Returns a message for the user, or an empty string when the settings are accepted. The
        /// base accepts every setting.
        /// </summary>
        public virtual string ValidateSettings()
        {
            return string.Empty;
        }

        protected abstract string GetDebugData();

        #region Protected methods

        /// <summary>
        /// The cameras' lookup: direct children only, names ignoring case, the first match's inner
        /// text or an empty string.
        /// </summary>
        protected string GetInnerTextFromNodeCaseInsensitive(XmlNode xmlNode, string nodeName)
        {
            return Kamera.BaseKamera.GetInnerTextFromNodeCaseInsensitive(xmlNode, nodeName);
        }

        #endregion
    }
}
