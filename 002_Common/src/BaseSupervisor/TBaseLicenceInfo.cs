/*
 * Holds a tenant's licence limits in readonly fields that only the constructor sets, and, as a
 * dictionary keyed by module name, the licensed modules with their name, module object and
 * optional expiry date; module entries are added after construction through the dictionary itself.
 */
using System;
using System.Collections.Generic;

namespace Common.BaseSupervisor
{
    /// <summary>
    /// Lizenzwerte des Mandanten und die lizenzierten Module (Name -> Name, Modul, Ablaufdatum).
    /// </summary>
    public class TBaseLicenceInfo : Dictionary<string, Tuple<string, TBaseModule, DateTime?>>
    {
        public readonly int MaximumNumberOfUsers;
        public readonly int MaximaleVersion;
        /// <summary>
        /// Nullable, so a licence can be built without an expiry date; PTVAblaufdatum works the
        /// same way.
        /// </summary>
        public readonly DateTime? Ablaufdatum;
        public readonly int Mandant;
        public readonly int FahrerAppUsers;
        public readonly int HofAppUsers;
        public readonly int WiegeAppUsers;
        public readonly int SelbstverwiegungUsers;
        public readonly int BewertungsAppUsers;
        public readonly string PTVApiKey;
        public readonly int PTVAnzahlFahrzeuge;
        public readonly DateTime? PTVAblaufdatum;

        /// <summary>
        /// The twelve parameters map in order onto the fields of the same name, so callers must
        /// keep this positional order; swapping two int arguments still compiles.
        /// </summary>
        public TBaseLicenceInfo(int MaximumNumberOfUsers, int MaximaleVersion, DateTime? Ablaufdatum, int Mandant, int FahrerAppUsers,
            int HofAppUsers, int WiegeAppUsers, int SelbstverwiegungUsers, int BewertungsAppUsers, string PTVApiKey, int PTVAnzahlFahrzeuge, DateTime? PTVAblaufdatum)
        {
            this.MaximumNumberOfUsers = MaximumNumberOfUsers;
            this.MaximaleVersion = MaximaleVersion;
            this.Ablaufdatum = Ablaufdatum;
            this.Mandant = Mandant;
            this.FahrerAppUsers = FahrerAppUsers;
            this.HofAppUsers = HofAppUsers;
            this.WiegeAppUsers = WiegeAppUsers;
            this.SelbstverwiegungUsers = SelbstverwiegungUsers;
            this.BewertungsAppUsers = BewertungsAppUsers;
            this.PTVApiKey = PTVApiKey;
            this.PTVAnzahlFahrzeuge = PTVAnzahlFahrzeuge;
            this.PTVAblaufdatum = PTVAblaufdatum;
        }
    }
}
