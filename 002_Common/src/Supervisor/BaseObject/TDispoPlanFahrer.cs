/*
 * Serializable record made of an ID, a name, a string-typed FahrzeugID and two flags. It also
 * carries arrays of TDispoPlanAuftrag and TDispoPlanTour objects, which lets one instance group
 * its related orders and tours. Every property passes its backing field through unchanged, with no
 * checks or conversions. The FahrzeugID here is a string, while TDispoPlanAuftrag stores its
 * FahrzeugID as Int64.
 */
using System;


namespace Common.Supervisor.BaseObject
{
    [System.Serializable()]
    public class TDispoPlanFahrer
    {
        private System.String m_ID;
        public System.String ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        private System.String _Name;
        public System.String Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private System.String m_FZID;
        public System.String FahrzeugID
        {
            get { return m_FZID; }
            set { m_FZID = value; }
        }

        private System.Boolean _IsAusgefallen;
        public System.Boolean IsAusgefallen
        {
            get { return _IsAusgefallen; }
            set { _IsAusgefallen = value; }
        }

        private System.Boolean _IsBeifahrer;
        public System.Boolean IsBeifahrer
        {
            get { return _IsBeifahrer; }
            set { _IsBeifahrer = value; }
        }

        /// <summary>
        /// Both arrays stay null until a caller assigns them, so readers must check for null before
        /// iterating.
        /// </summary>
        public TDispoPlanAuftrag[] DispoPlanAuftragArray { get; set; }
        public TDispoPlanTour[] DispoPlanTourArray { get; set; }
    }
}
