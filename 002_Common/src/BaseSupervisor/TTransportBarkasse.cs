/*
 * Serializable holder of an amount, an invoice number and an end point.
 */
using System;

namespace Common.BaseSupervisor
{
    [Serializable]
    public class TTransportBarkasse
    {
        public double amount = 0D;
        public string rechnungNr = string.Empty;
        public string endpunkt = string.Empty;
    }
}
