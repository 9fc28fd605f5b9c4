/*
 * Gives each runtime state a display color through an indexer on one shared instance, which the
 * static constructor creates once.
 */
using System;
using System.Drawing;

namespace Common.Constants
{
    /// <summary>
    /// Quelle für das Laufzeitumgebungfarbschema.
    /// </summary>
    public class RunstateColor
    {
        /// <summary>
        /// Singleton-Instanz von <see cref="RunstateColor"/>.
        /// </summary>
        public static readonly RunstateColor Instance;

        /// <summary>
        /// Private, so Instance is the only object of this class.
        /// </summary>
        private RunstateColor()
        {
        }

        static RunstateColor()
        {
            Instance = new RunstateColor();
        }

        /// <summary>
        /// Erhält die Farbe anhand der <see cref="EnumRunstate"/>.
        /// </summary>
        /// <param name="State"></param>
        /// <returns></returns>
        public Color this[EnumRunstate State]
        {
            get
            {
                switch (State)
                {
                    case EnumRunstate.Test:
                        return Color.Red;
                    case EnumRunstate.OfflineTest:
                        return Color.Purple;
                    case EnumRunstate.Produktiv:
                        return SystemColors.ButtonFace;
                    case EnumRunstate.OfflineProduktiv:
                        return SystemColors.HotTrack;
                    default:
                        // Any state outside the four listed cases throws instead of falling back
                        // to a default color, so each new state needs its own case here.
                        throw new NotImplementedException(nameof(RunstateColor));
                }
            }
        }
    }
}
