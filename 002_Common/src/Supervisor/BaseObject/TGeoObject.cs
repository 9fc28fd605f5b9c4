/*
 * Serializable location record combining address parts, coordinates, map marker settings and
 * dispatch time values. Its two BildeDisplayName overloads build text from the address parts. One
 * gives a comma-joined, JavaScript-encoded label with optional extra district fields. The other
 * gives a short street-and-postcode line. The constructor sets the map title layout defaults and a
 * zero Duration.
 */
using System;
using System.Linq;
using Common.Constants;
using Newtonsoft.Json;

namespace Common.Supervisor.BaseObject
{
	[System.Serializable]
	public class TGeoObject
	{
        private System.Int64 _ID;
        public System.Int64 ID { get; set; }
		public EnumGeoTyp GeoType { get; set; }
		public long AuftragID { get; set; }
		public long AdresseID { get; set; }        
        public string AuftragCountValue { get; set; }
		public string Strasse { get; set; }
		public string HausNr { get; set; }
		public string PLZ { get; set; }
		public string Ort { get; set; }
        public string Regierungsbezirk { get; set; }
		public string Bundesland { get; set; }
		public string Staat { get; set; }
        public string Kreis { get; set; }
		public EnumGeoMapType EnumAdresseVerwaltungTyp { get; set; }
        public string Kontinent { get; set; }
        public double Longitude { get; set; }
        public double Latitude { get; set; }
        public string IsoStaatCode { get; set; }
        public bool IsValide { get; set; }
        public string MapDescription { get; set; }
        public string MapTitle { get; set; }
        public string MarkerBildFileName { get; set; }
        public string CityDistrict { get; set; }
        public string SubUrban { get; set; }
        public string Index { get; set; }
        public string MarkerColor { get; set; }
        public bool IsShowIndexInMapTitle { get; set; }
        public int XOffsetTitle { get; set; }
        public int YOffsetTitle { get; set; }
        public string MarkerLabel { get; set; }
        public bool Disponiert { get; set; }
        public DateTime? FixTermin { get; set; }
        public DateTime? DispoVon { get; set; }
        public DateTime? DispoVonMitZeit { get; set; }
        public DateTime? DispoBis { get; set; }
        public DateTime? DispoBisMitZeit { get; set; }
        public TimeSpan? Duration { get; set; }
        public DateTime? Departure { get; set; }

        /// <summary>
        /// Joins each non-empty part with ", " in a fixed order: Strasse, then SubUrban,
        /// CityDistrict and Kreis (only when MitZusatzInfos is true), then Ort, Bundesland, PLZ,
        /// Staat and Kontinent. HausNr is never included. For example, with Strasse "S", Ort "O"
        /// and Staat "C", the result is "S, O, C". A call with no argument binds to the
        /// parameterless overload below, not to this one.
        /// </summary>
        public string BildeDisplayName(bool MitZusatzInfos = false)
        {
            var DisplayString = new System.Text.StringBuilder();
            if (!string.IsNullOrEmpty(this.Strasse))
            {
                DisplayString.Append(this.Strasse);
            }

            if(MitZusatzInfos)
            {
                if (!string.IsNullOrEmpty(this.SubUrban))
                {
                    // The separator is chosen from the current buffer, so the first non-empty part
                    // gets no leading comma. The same rule repeats for every later part.
                    var Trenner = string.IsNullOrEmpty(DisplayString.ToString()) ? "" : ", ";
                    DisplayString.Append(Trenner + this.SubUrban);
                }

                if (!string.IsNullOrEmpty(this.CityDistrict))
                {
                    var Trenner = string.IsNullOrEmpty(DisplayString.ToString()) ? "" : ", ";
                    DisplayString.Append(Trenner + this.CityDistrict);
                }

                if (!string.IsNullOrEmpty(this.Kreis))
                {
                    var Trenner = string.IsNullOrEmpty(DisplayString.ToString()) ? "" : ", ";
                    DisplayString.Append(Trenner + this.Kreis);
                }
            }

            if (!string.IsNullOrEmpty(this.Ort))
            {
                var Trenner = string.IsNullOrEmpty(DisplayString.ToString()) ? "" : ", ";
                DisplayString.Append(Trenner + this.Ort);
            }

            if (!string.IsNullOrEmpty(this.Bundesland))
            {
                var Trenner = string.IsNullOrEmpty(DisplayString.ToString()) ? "" : ", ";
                DisplayString.Append(Trenner + this.Bundesland);
            }

            if (!string.IsNullOrEmpty(this.PLZ))
            {
                var Trenner = string.IsNullOrEmpty(DisplayString.ToString()) ? "" : ", ";
                DisplayString.Append(Trenner + this.PLZ);
            }

            if (!string.IsNullOrEmpty(this.Staat))
            {
                var Trenner = string.IsNullOrEmpty(DisplayString.ToString()) ? "" : ", ";
                DisplayString.Append(Trenner + this.Staat);
            }

            if (!string.IsNullOrEmpty(this.Kontinent))
            {
                var Trenner = string.IsNullOrEmpty(DisplayString.ToString()) ? "" : ", ";
                DisplayString.Append(Trenner + this.Kontinent);
            }

            // Environment.NewLine is replaced with a space before encoding. JavaScriptStringEncode
            // then escapes quotes, backslashes and any remaining control characters, so the text
            // can sit inside a JavaScript string literal.
            return System.Web.HttpUtility.JavaScriptStringEncode(DisplayString.ToString().Replace(Environment.NewLine, " "));

        }

        /// <summary>
        /// Builds "Strasse HausNr, PLZ Ort" without any encoding. With Strasse "S", HausNr "N", PLZ
        /// "P" and Ort "O", it returns "S N, P O".
        /// </summary>
        public string BildeDisplayName()
        {
            var DisplayString = new System.Text.StringBuilder();
            if (!string.IsNullOrEmpty(this.Strasse))
            {
                DisplayString.Append(this.Strasse + " ");
            }
            if (!string.IsNullOrEmpty(this.HausNr))
            {
                DisplayString.Append(this.HausNr);
            }
            // The comma is appended once whenever Strasse or HausNr produced text, even if PLZ and
            // Ort are empty. With only Strasse "S", the result is "S , ".
            DisplayString.Append(DisplayString.ToString() == string.Empty ? "" : ", ");
            if (!string.IsNullOrEmpty(this.PLZ))
            {
                DisplayString.Append(this.PLZ + " ");
            }
            if (!string.IsNullOrEmpty(this.Ort))
            {
                DisplayString.Append(this.Ort);
            }
            return DisplayString.ToString();
        }

		/// <summary>
		/// Sets the map display defaults: the index is shown in the title, the title is offset by
		/// 20 on both axes, the map type is PTV, and the title and description are empty strings.
		/// Duration starts as zero, not null. Other strings stay null.
		/// </summary>
		public TGeoObject()
		{
			IsShowIndexInMapTitle = true;
			XOffsetTitle = 20;
			YOffsetTitle = 20;
			EnumAdresseVerwaltungTyp = EnumGeoMapType.PTV;
			MapTitle = string.Empty;
            MapDescription = string.Empty;
            Duration = new TimeSpan();
		}
	}
}
