/*
 * Exposes one fixed blue, RGB (8, 43, 240), built afresh on each read.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Common.Constants
{
    public static class IxmelixColors
    {
        #region Properties

        public static Color ixmelixBlau => Color.FromArgb(8, 43, 240);

        #endregion
    }
}
