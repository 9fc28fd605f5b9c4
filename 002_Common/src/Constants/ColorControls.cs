/*
 * Chooses a control's background color from whether it is enabled, the form state and the
 * Obligation flag. Enabled controls get blue shades in New state and tan or peach in any other
 * state, with the darker shade of each pair used when Obligation is set.
 */
using System.Drawing;

namespace Common.Constants
{
    public static class ColorControls
    {
        private static readonly Color DisabledViewColor = Color.FromArgb(224, 245, 194);

        public static Color GetControlColor(bool Enabled, enFrmState State, bool Obligation = false)
        {
            if (Enabled)
            {
                if (State == enFrmState.New)
                {
                    if (Obligation)
                        return Color.CornflowerBlue;

                    else
                        return Color.LightSteelBlue;                
                }
                else
                {
                    if (Obligation)
                        return Color.Tan;

                    else
                        return Color.PeachPuff;
                }
            }
            else
            {
                // Disabled controls ignore Obligation; only View gets the light green, and every
                // other state falls back to Gainsboro.
                if (State == enFrmState.View)
                    return DisabledViewColor;

                else
                    return Color.Gainsboro;
            }
        }
    }
}
