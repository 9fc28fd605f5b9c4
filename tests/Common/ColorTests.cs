/*
 * Checks the colour tables used for grid cells and controls: each status enum's cell style,
 * index-based palettes, the runstate indexer, control colours by form state, grouped-table ramps,
 * and the ColorHelper arithmetic beneath them. AssertStyle holds the rule shared by all cell
 * styles, so each status assertion only names its back and fore colours.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common.Constants;
using IxmelixUtil;
using Xunit;

namespace Tests
{
    /// <summary>Status cell styles, palettes, runstate and control colours, ColorHelper (needs an X display).</summary>
    public class ColorTests
    {
        /// <summary>
        /// Every style checked here must use DefaultStyle's font and take its selection back colour
        /// from its back colour darkened by 0.07. Selection fore defaults to the fore colour.
        /// Colours are compared by ToArgb because Color equality also compares names, so a named
        /// colour and an equal ARGB value would differ.
        /// </summary>
        private static void AssertStyle(DataGridViewCellStyle style, Color back, Color fore, Color? selectionFore = null)
        {
            Assert.Equal(back.ToArgb(), style.BackColor.ToArgb());
            Assert.Equal(fore.ToArgb(), style.ForeColor.ToArgb());
            Assert.Equal((selectionFore ?? fore).ToArgb(), style.SelectionForeColor.ToArgb());
            Assert.Equal(ColorHelper.ChangeColorBrightness(back, -0.07f).ToArgb(), style.SelectionBackColor.ToArgb());
            Assert.Equal(ColorHelper.DefaultStyle.Font, style.Font);
        }

        [Fact]
        public void StatusCellStyles_PerStatus_UnknownGivesDefault()
        {
            AssertStyle(ColorAuftragStatus.GetStatusCellStyle(EnumAuftragStatus.Storniert), Color.Crimson, Color.White);
            // An undefined status (99) returns the DefaultStyle instance itself, so whatever edits
            // the returned style edits the shared default.
            Assert.Same(ColorHelper.DefaultStyle, ColorAuftragStatus.GetStatusCellStyle((EnumAuftragStatus)99));
            // BereitsVorhanden: YellowGreen (154,205,50) lightened by 0.25.
            AssertStyle(ColorImportStatus.GetCellStyle(EnumImportStatus.BereitsVorhanden), Color.FromArgb(179, 217, 101), Color.FromArgb(63, 63, 63), Color.FromArgb(58, 58, 58));
            Assert.Equal(ColorHelper.DefaultStyle.BackColor, ColorImportStatus.GetCellStyle(EnumImportStatus.KeinImport).BackColor);
            AssertStyle(ColorExportStatus.GetCellStyle(EnumExportStatus.Exportiert), Color.Green, Color.White);
            AssertStyle(ColorAuftragFreigabeStatus.GetCellStyle(EnumAuftragFreigabeStatus.WirdAbgeschlossen), Color.Magenta, Color.Black);
            AssertStyle(ColorMailVersandStatus.GetCellStyle(EnumRechnungEmailVersandstatus.DruckFehlgeschlagen), Color.Red, Color.White);
            AssertStyle(ColorEmailStatusType.GetCellStyle(EnumEmailVersandStatus.Gesendet), Color.GreenYellow, Color.Black);
            AssertStyle(ColorAbrechnungsweg.GetAbrechnungswegCellStyle(EnumAbrechnungsweg.Eingangsbeleg), Color.FromArgb(247, 218, 131), Color.Black);
            AssertStyle(ColorMessageType.GetCellStyle(EnumMessageType.Exception), Color.DarkRed, Color.White);
            Assert.Same(ColorHelper.DefaultStyle, ColorMessageSubType.GetCellStyle(EnumMessageSubType.None));
        }

        [Fact]
        public void Palettes_RunstateControlGroupedColours_AndHelpers()
        {
            // The palette's first colour is the background (Transparent/Black for "Andere").
            Assert.Equal(Color.Red, ColorAuftrag.GetBackColor(1));
            Assert.Equal(Color.White, ColorAuftrag.GetForeColor(1));
            // Out-of-range codes, both high (99) and negative (-3), fall back to the "Andere"
            // colours instead of throwing.
            Assert.Equal(Color.Transparent, ColorAuftrag.GetBackColor(99));
            Assert.Equal(Color.Black, ColorAuftrag.GetForeColor(-3));
            Assert.Equal(20652, ColorAuftrag.GetTranslateCode(1));
            Assert.Equal(Color.Crimson, ColorWaage.GetBG(8));
            Assert.Equal(Color.White, ColorWaage.GetFG(8));
            Assert.Equal((Color.Black, Color.White), ColorWaage.GetColorInfo(ColorWaage.GetColorCount()));

            Assert.Equal(Color.Red, RunstateColor.Instance[EnumRunstate.Test]);
            Assert.Equal(Color.Purple, RunstateColor.Instance[EnumRunstate.OfflineTest]);
            Assert.Equal(SystemColors.ButtonFace, RunstateColor.Instance[EnumRunstate.Produktiv]);
            Assert.Equal(SystemColors.HotTrack, RunstateColor.Instance[EnumRunstate.OfflineProduktiv]);
            // Any value outside the four named runstates throws NotImplementedException rather
            // than returning a default colour.
            Assert.Throws<NotImplementedException>(() => RunstateColor.Instance[(EnumRunstate)9]);

            Assert.Equal(Color.CornflowerBlue, ColorControls.GetControlColor(true, enFrmState.New, true));
            Assert.Equal(Color.PeachPuff, ColorControls.GetControlColor(true, enFrmState.Edit));
            Assert.Equal(Color.FromArgb(224, 245, 194), ColorControls.GetControlColor(false, enFrmState.View, true));
            Assert.Equal(Color.Gainsboro, ColorControls.GetControlColor(false, enFrmState.Edit));

            Tuple<Color, Color>[] grouped = ColorGroupedTable.GetGroupedColors(true, enFrmState.View);
            Assert.Equal(21, grouped.Length);
            Assert.Equal(Color.FromArgb(150, 220, 80), grouped[0].Item1);
            Assert.Equal(Color.FromArgb(168, 226, 111), grouped[1].Item1);
            // The ramp for true/View has 21 steps with Black text. It starts at (150,220,80) and
            // gets lighter, but its last step's blue is still below 255, so it never reaches
            // white.
            Assert.True(grouped.All(o => o.Item2 == Color.Black) && grouped[20].Item1.B < 255);
            Assert.Equal(new[] { Color.Gray, Color.DarkGray, Color.LightGray }, ColorGroupedTable.GetGroupedColors().Select(o => o.Item1));

            // ToAbgr packs alpha, blue, green and red from the high byte down: R=0x11, G=0x22,
            // B=0x33 become 0xFF332211.
            Assert.Equal(unchecked((int)0xFF332211), Color.FromArgb(0x11, 0x22, 0x33).ToAbgr());
            // A factor of -0.5 halves each channel: 200 to 100, 100 to 50, 50 to 25.
            Assert.Equal(Color.FromArgb(100, 50, 25), ColorHelper.ChangeColorBrightness(Color.FromArgb(200, 100, 50), -0.5f));
            // The expected values fit a 3:1 weight for the first colour, truncated: red
            // 255*3/4=191, blue 255/4=63. Without a weight each channel is halved, 255/2=127.
            Assert.Equal(Color.FromArgb(255, 191, 0, 63), ColorHelper.GetAvaregeColor(Color.Red, Color.Blue, 3));
            Assert.Equal(Color.FromArgb(255, 127, 0, 127), ColorHelper.GetAvaregeColor(Color.Red, Color.Blue));
            Assert.Equal(Color.White, ColorHelper.GetForeColor(Color.Green));
            // With explicit candidates, a black background picks the light one, Ivory, over Navy.
            Assert.Equal(Color.Ivory, ColorHelper.GetForeColor(Color.Black, Color.Navy, Color.Ivory));
            DataGridViewCellStyle style = ColorHelper.GetStyle(IxmelixColors.ixmelixBlau);
            Assert.Equal(Color.White, style.ForeColor);
            Assert.Equal(ColorHelper.DefaultStyle.Font, style.Font);
        }
    }
}
