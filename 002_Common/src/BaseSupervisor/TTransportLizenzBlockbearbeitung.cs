/*
 * Serializable holder of three check states and two package names, copied one to one from the
 * constructor arguments into public fields; nothing here checks how the flags combine.
 */
using System;

namespace Common.BaseSupervisor
{
    [Serializable]
    public class TTransportLizenzBlockbearbeitung
    {
        public bool chbWennChecked;
        public bool rbLizenzierenChecked;
        public bool rbWennNichtLizenziertChecked;
        public string lizenzPaket;
        public string wennLizenzPaket;

        public TTransportLizenzBlockbearbeitung(bool chbWennChecked, bool rbLizenzierenChecked, bool rbWennNichtLizenziertChecked, string lizenzPaket, string wennLizenzPaket)
        {
            this.chbWennChecked = chbWennChecked;
            this.rbLizenzierenChecked = rbLizenzierenChecked;
            this.rbWennNichtLizenziertChecked = rbWennNichtLizenziertChecked;
            this.lizenzPaket = lizenzPaket;
            this.wennLizenzPaket = wennLizenzPaket;
        }
    }
}
