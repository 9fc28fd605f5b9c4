/*
 * Represents one lookup entry: an integer code within a group, a sort index, display text and an
 * optional description. Sorting compares GroupIndex only, and the display members fall back to an
 * empty string instead of returning null.
 */
using Common.Constants;
using System;

namespace Common.BaseObject
{
    public class TLookupItem : System.IComparable
    {
        public int GroupEnum;
        public int GroupIndex;
        public String Text;
        private String _Beschreibung = String.Empty;
        public String Beschreibung { get => _Beschreibung; set => _Beschreibung = value; }

        /// <summary>
        /// obj must be a non-null TLookupItem. Two items with equal GroupIndex compare as 0
        /// whatever their text.
        /// </summary>
        public int CompareTo(object obj)
        {
            TLookupItem src = (TLookupItem)obj;
            return this.GroupIndex.CompareTo(src.GroupIndex);
        }
        public override string ToString()
        {
            if (Text != null)
                return Text;
            else
                return String.Empty;
        }
          /// <summary>
          /// The description wins over the text; for example, an empty description with text "Red"
          /// returns "Red".
          /// </summary>
          public string BeschreibungOrText
        {
            get 
            {
                if (string.IsNullOrEmpty(this.Beschreibung) == false)
                    return this.Beschreibung;
                if (string.IsNullOrEmpty(this.Text) == false)
                    return this.Text;
                return String.Empty;
            }
                    }
    }
}
