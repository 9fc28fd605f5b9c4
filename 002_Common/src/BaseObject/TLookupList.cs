/*
 * Maps integer codes to text and back by scanning the items in list order, so on duplicates the
 * first match wins.
 */
using Common.Constants;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.BaseObject
{
       public sealed class TLookupList : List<TLookupItem>
    {
    
        public String GroupCode;


        public String Lookup(Int32 enumCode)
        {
            foreach (TLookupItem li in this)
            {
                if (li.GroupEnum == enumCode)
                    return li.Text;
            }
            return "";
        }
          
        /// <summary>
        /// Text must match exactly and case-sensitively; when nothing matches, the method returns
        /// errorResult, which defaults to -1.
        /// </summary>
        public Int32 ReverseLookup(String bez, int errorResult = (-1))
        {
            foreach (TLookupItem li in this)
            {
                if (li.Text == bez)
                    return li.GroupEnum;
            }
            return errorResult;
        }
    
        /// <summary>
        /// This is a case-insensitive prefix match; for example, "ro" matches "Rot". An empty bez
        /// matches the first item, because IndexOf of an empty string is 0. An item with null Text
        /// throws.
        /// </summary>
        public Int32 ReverseMatch(String bez)
        {
            foreach (TLookupItem li in this)
            {
  
                if   (  (li.Text.ToLower().IndexOf(bez.ToLower())) == 0 )
                {
                    return li.GroupEnum;
                }
            }
            return -1;
        }
   
    }
}
