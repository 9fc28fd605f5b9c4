/*
 * Serializable holder for one Int64 ID, exposed through a plain property.
 */
using System;


namespace Common.Supervisor.BaseObject
{
    [System.Serializable()]
    public class TDispoPlanFahrzeug
    {
        private System.Int64 m_ID;
        public System.Int64 ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }
    }
}
