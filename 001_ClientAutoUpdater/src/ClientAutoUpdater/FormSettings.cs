/*
 * Two modal settings dialogs edit a caller's UpdateConfig in place, plus a helper that asks
 * shlwapi whether Windows is a server edition. FormSettingsUrl writes the typed address and port
 * into Config.ServerURL on every edit. On the first click of the confirm button, it checks that
 * the server is reachable and that its offline flag matches the runstate. Only then does it give
 * the button an OK result and click it again to close. FormSettingsDirectory shows one install
 * folder per runstate and lets each be changed with a folder picker. It closes with OK once one of
 * the three update buttons sets Config.Runstate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

using Common.Constants;

using Microsoft.WindowsAPICodePack.Dialogs;

namespace ClientAutoUpdater
{
    internal static class OS
    {
        private const int OS_ANYSERVER = 29;

        [DllImport(@"shlwapi.dll", SetLastError = true, EntryPoint = "#437")]
        private static extern bool IsOS(int os);

        /// <summary>
        /// Returns shlwapi's IsOS answer, called by ordinal, for the OS_ANYSERVER query.
        /// </summary>
        public static bool IsWindowsServer()
        {
            return IsOS(OS_ANYSERVER);
        }
    }

    public class FormSettingsUrl : Form
    {
        #region Public methods

        /// <summary>
        /// The form is disposed when the modal loop ends. Edits already written to Config stay
        /// there even when the result is not OK.
        /// </summary>
        public static DialogResult ShowDialog(UpdateConfig Config)
        {
            using (var dlg = new FormSettingsUrl(Config))
                return dlg.ShowDialog();
        }

        #endregion Public methods

        #region Private fields

        /// <summary>
        /// Set while ConfigToUi fills the text boxes. Assigning tbServerUrl.Text raises TextChanged
        /// while tbPort still holds its old text, which would otherwise write a mixed URL back to
        /// Config.
        /// </summary>
        private bool isUpdating;
        private readonly UpdateConfig Config;

        #endregion Private fields

        #region Private constructors

        private FormSettingsUrl(UpdateConfig ClientConfig)
        {
            Config = ClientConfig;

            // InitializeComponent must run first because Translate and ConfigToUi touch its
            // controls. ReadyBAccept(false) then ensures the first confirm click validates instead
            // of closing.
            InitializeComponent();
            CenterToScreen();
            Translate();
            ConfigToUi();
            ReadyBAccept(false);

            SetColor();
        }

        #endregion Private constructors

        #region Private methods

        private void SetColor()
        {
            pBackground.BackColor = Color.White;
            BackColor = Config.AccentColor;
        }

        /// <summary>
        /// Ready makes bAccept the Enter-key button and gives it an OK result, so a click closes
        /// the dialog. Not ready clears both, so a click only runs the validation in bAccept_Click.
        /// </summary>
        private void ReadyBAccept(bool Ready)
        {
            AcceptButton = Ready ? bAccept : null;
            bAccept.DialogResult = Ready ? DialogResult.OK : DialogResult.None;
        }

        private void ConfigToUi()
        {
            isUpdating = true;
            tbServerUrl.Text = Config.ServerAddress;
            tbPort.Text = Config.ServerPort;
            isUpdating = false;
        }

        private void Translate()
        {
            var ListeControls = new Control[]
            {
                this,
                bAccept,
                lServerUrl,
                lExplanation,
                lPort
            };

            foreach (var Control in ListeControls)
                Control.Text = Translator.Translate(Control.Text);
        }

        #endregion Private methods

        #region EventHandler

        /// <summary>
        /// Validation runs only while not ready. On success, PerformClick raises Click again; that
        /// pass sees AcceptButton == bAccept and skips validation, and the OK result closes the
        /// form.
        /// </summary>
        private void bAccept_Click(object sender, EventArgs e)
        {
            if (AcceptButton != bAccept)
            {
                var IsReady = false;
                var ErrorText = string.Empty;

                if (Config.IsServerUrlValid)
                {
                    var RunstateOffline = Config.IsRunstateOffline;
                    var ServerIsOfflineServer = Config.IsServerOfflineInstallation;

                    // The server's offline installation flag must equal the offline runstate. A
                    // mismatch either way shows a message naming what the server actually is.
                    if (ServerIsOfflineServer == RunstateOffline)
                        IsReady = true;
                    else
                        ErrorText = Translator.Translate(ServerIsOfflineServer
                            ? "Bei dem ausgewähltem ixmelix.net Server handelt es sich um ein Offline-System."
                            : "Bei dem ausgewähltem ixmelix.net Server handelt es sich nicht um ein Offline-System.");
                }
                else
                    ErrorText = Translator.Translate("Der Server konnte nicht kontaktiert werden. Bitte überprüfen Sie ihre Eingaben.");

                // An empty ErrorText clears the error marker left by an earlier failed attempt.
                ePWrongInput.SetError(tbServerUrl, ErrorText);

                ReadyBAccept(IsReady);

                // True only when IsReady was set, so a failed check leaves the dialog open with
                // its error shown.
                if (AcceptButton == bAccept)
                    AcceptButton.PerformClick();
            }
        }

        /// <summary>
        /// Shared by both text boxes. For example, address "host" with port "8080" gives
        /// "host:8080", while a blank or whitespace port gives just "host". Any edit resets
        /// readiness so the changed address is checked again.
        /// </summary>
        private void tbServerUrl_TextChanged(object sender, EventArgs e)
        {
            if (!isUpdating)
                Config.ServerURL = string.IsNullOrWhiteSpace(tbPort.Text)
                    ? tbServerUrl.Text
                    : $"{tbServerUrl.Text}:{tbPort.Text}";

            ReadyBAccept(false);
        }

        #endregion EventHandler

        #region Designer

        private IContainer components;
        private Panel pBackground;
        private Label lPort;
        private TextBox tbPort;
        private Label lExplanation;
        private TextBox tbServerUrl;
        private Label lServerUrl;
        private Button bAccept;
        private ErrorProvider ePWrongInput;

        protected override void Dispose(bool disposing)
        {
            // components owns the ErrorProvider, so disposing it releases that provider too.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(FormSettingsUrl));
            pBackground = new Panel();
            lPort = new Label();
            tbPort = new TextBox();
            lExplanation = new Label();
            tbServerUrl = new TextBox();
            lServerUrl = new Label();
            bAccept = new Button();
            ePWrongInput = new ErrorProvider(components);
            pBackground.SuspendLayout();
            ((ISupportInitialize)ePWrongInput).BeginInit();
            SuspendLayout();
            //
            // pBackground
            //
            pBackground.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pBackground.BackColor = Color.White;
            pBackground.Controls.Add(lPort);
            pBackground.Controls.Add(tbPort);
            pBackground.Controls.Add(lExplanation);
            pBackground.Controls.Add(tbServerUrl);
            pBackground.Controls.Add(lServerUrl);
            pBackground.Controls.Add(bAccept);
            pBackground.Location = new Point(5, 5);
            pBackground.Name = "pBackground";
            pBackground.Size = new Size(494, 151);
            pBackground.TabIndex = 0;
            //
            // lPort
            //
            lPort.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lPort.AutoSize = true;
            lPort.Location = new Point(379, 79);
            lPort.Name = "lPort";
            lPort.Size = new Size(29, 13);
            lPort.TabIndex = 11;
            lPort.Text = "Port:";
            //
            // tbPort
            //
            tbPort.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            tbPort.Location = new Point(411, 76);
            tbPort.Name = "tbPort";
            tbPort.Size = new Size(66, 20);
            tbPort.TabIndex = 2;
            tbPort.TextChanged += tbServerUrl_TextChanged;
            //
            // lExplanation
            //
            lExplanation.AutoSize = true;
            lExplanation.Location = new Point(6, 6);
            lExplanation.Name = "lExplanation";
            lExplanation.Size = new Size(301, 26);
            lExplanation.TabIndex = 9;
            lExplanation.Text = "Die Serveradresse konnte nicht automatisch bestimmt werden.\r\nBitte geben Sie diese manuell an.";
            //
            // tbServerUrl
            //
            tbServerUrl.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tbServerUrl.Location = new Point(102, 76);
            tbServerUrl.Name = "tbServerUrl";
            tbServerUrl.Size = new Size(230, 20);
            tbServerUrl.TabIndex = 1;
            tbServerUrl.TextChanged += tbServerUrl_TextChanged;
            //
            // lServerUrl
            //
            lServerUrl.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lServerUrl.AutoSize = true;
            lServerUrl.Location = new Point(7, 79);
            lServerUrl.Name = "lServerUrl";
            lServerUrl.Size = new Size(78, 13);
            lServerUrl.TabIndex = 6;
            lServerUrl.Text = "Serveradresse:";
            //
            // bAccept
            //
            bAccept.Anchor = AnchorStyles.Bottom;
            bAccept.Location = new Point(206, 124);
            bAccept.Name = "bAccept";
            bAccept.Size = new Size(75, 23);
            bAccept.TabIndex = 3;
            bAccept.Text = "Bestätigen";
            bAccept.UseVisualStyleBackColor = true;
            bAccept.Click += bAccept_Click;
            //
            // ePWrongInput
            //
            ePWrongInput.ContainerControl = this;
            //
            // FormSettingsUrl
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(504, 161);
            Controls.Add(pBackground);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximumSize = new Size(520, 200);
            MinimumSize = new Size(520, 200);
            Name = "FormSettingsUrl";
            Text = "Einstellungen";
            pBackground.ResumeLayout(false);
            pBackground.PerformLayout();
            ((ISupportInitialize)ePWrongInput).EndInit();
            ResumeLayout(false);
        }

        #endregion Designer
    }

    public class FormSettingsDirectory : Form
    {
        #region Public methods

        /// <summary>
        /// Returns OK only through bUpdate_Click; folder changes made before closing stay in Config
        /// whatever the result.
        /// </summary>
        public static DialogResult ShowDialog(UpdateConfig Config)
        {
            using (var dlg = new FormSettingsDirectory(Config))
                return dlg.ShowDialog();
        }

        #endregion Public methods

        #region Private fields

        private readonly UpdateConfig Config;
        /// <summary>
        /// Translated in PrepareUI and set as the info icon's tooltip, replacing the one loaded by
        /// the designer.
        /// </summary>
        private readonly string OfflineWarning = "Bitte nur bei Verwendung eines Offline-Systems ausführen!";

        #endregion Private fields

        #region Private constructor

        private FormSettingsDirectory(UpdateConfig ClientConfig)
        {
            Config = ClientConfig;

            InitializeComponent();
            CenterToScreen();
            // PrepareUI labels the update buttons through GetRunstate, then ConfigToUi fills the
            // path labels from Config.
            PrepareUI();

            ConfigToUi();
        }

        #endregion Private constructor

        #region Private methods

        /// <summary>
        /// Each column's path label shows Config's folder for that column's runstate. The same text
        /// becomes the tooltip of the label and both buttons in that column, so truncated paths
        /// stay readable. Called again after a folder or runstate change.
        /// </summary>
        private void ConfigToUi()
        {
            lPathProduktiv.Text = Config.GetDirectoryPath(GetRunstate(lPathProduktiv));
            toolTip1.SetToolTip(lPathProduktiv, lPathProduktiv.Text);
            toolTip1.SetToolTip(bUpdateProduktiv, lPathProduktiv.Text);
            toolTip1.SetToolTip(bChooseDirProduktiv, lPathProduktiv.Text);

            lPathTest.Text = Config.GetDirectoryPath(GetRunstate(lPathTest));
            toolTip1.SetToolTip(lPathTest, lPathTest.Text);
            toolTip1.SetToolTip(bUpdateTest, lPathTest.Text);
            toolTip1.SetToolTip(bChooseDirTest, lPathTest.Text);

            lPathProduktivOffline.Text = Config.GetDirectoryPath(GetRunstate(lPathProduktivOffline));
            toolTip1.SetToolTip(lPathProduktivOffline, lPathProduktivOffline.Text);
            toolTip1.SetToolTip(bUpdateProduktivOffline, lPathProduktivOffline.Text);

            toolTip1.SetToolTip(bChooseDirProduktivOffline, lPathProduktivOffline.Text);

            BackColor = Config.AccentColor;
            PBG.BackColor = Color.White;
        }

        private void PrepareUI()
        {
            foreach (var Control in new Control[]
            {
                this,
                lExplanation,
                bChooseDirProduktiv,
                bChooseDirTest,
                bChooseDirProduktivOffline
            })
                Control.Text = Translator.Translate(Control.Text);

            foreach (var Button in new Button[]
            {
                bUpdateProduktiv,
                bUpdateTest,
                bUpdateProduktivOffline
            })
                Button.Text = Translator.TranslateRunstate(GetRunstate(Button), false);

            toolTip1.SetToolTip(pBOfflineProduktiv, Translator.Translate(OfflineWarning));
        }

        #endregion Private methods

        #region EventHandler

        /// <summary>
        /// The runstate comes from which change button was clicked. Cancelling the picker leaves
        /// Config untouched; choosing a folder stores it and refreshes the labels.
        /// </summary>
        private void bChooseDir_Click(object sender, EventArgs e)
        {
            var Runstate = GetRunstate(sender as Button);
            using (var FolderDialog = new CommonOpenFileDialog())
            {
                FolderDialog.IsFolderPicker = true;

                // The picker starts in this folder only when it exists; otherwise the dialog's own
                // default is used.
                if (Directory.Exists(@"C:\selririo\"))
                    FolderDialog.InitialDirectory = @"C:\selririo\";

                if (FolderDialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    Config.SetDirectory(Runstate, FolderDialog.FileName);
                    ConfigToUi();
                }
            }
        }

        /// <summary>
        /// Maps each of the nine column controls to its runstate. Any other control, including null
        /// from a failed cast, throws ArgumentOutOfRangeException.
        /// </summary>
        private EnumRunstate GetRunstate(Control Control)
        {
            if (Control == bChooseDirProduktiv || Control == bUpdateProduktiv || Control == lPathProduktiv)
                return EnumRunstate.Produktiv;
            else if (Control == bChooseDirTest || Control == bUpdateTest || Control == lPathTest)
                return EnumRunstate.Test;
            else if (Control == bChooseDirProduktivOffline || Control == bUpdateProduktivOffline || Control == lPathProduktivOffline)
                return EnumRunstate.OfflineProduktiv;
            throw new ArgumentOutOfRangeException(nameof(Control));
        }

        private void bUpdate_Click(object sender, EventArgs e)
        {
            // The null check lets only the first update click act. The PerformClick below
            // re-enters this handler, finds AcceptButton set and does nothing, while the OK result
            // closes the dialog.
            if (AcceptButton == null)
                if (sender is Button)
                {
                    // The runstate is stored before closing so the caller reads the chosen system
                    // from Config.
                    Config.Runstate = GetRunstate(sender as Button);
                    ConfigToUi();

                    AcceptButton = sender as Button;
                    AcceptButton.DialogResult = DialogResult.OK;
                    AcceptButton.PerformClick();
                }
        }

        #endregion EventHandler

        #region Designer

        private IContainer components;
        private Panel PBG;
        private Button bChooseDirProduktiv;
        private Label lPathTest;
        private Label lPathProduktiv;
        private Label lExplanation;
        private Button bUpdateTest;
        private Button bUpdateProduktiv;
        private Button bChooseDirTest;
        private ToolTip toolTip1;
        private Button bUpdateProduktivOffline;
        private Button bChooseDirProduktivOffline;
        private Label lPathProduktivOffline;
        private PictureBox pBOfflineProduktiv;

        protected override void Dispose(bool disposing)
        {
            // components owns the ToolTip, so disposing it releases the tooltips set in ConfigToUi
            // and PrepareUI.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(FormSettingsDirectory));
            PBG = new Panel();
            pBOfflineProduktiv = new PictureBox();
            bUpdateProduktivOffline = new Button();
            bUpdateTest = new Button();
            bChooseDirProduktivOffline = new Button();
            bUpdateProduktiv = new Button();
            bChooseDirTest = new Button();
            lPathProduktivOffline = new Label();
            bChooseDirProduktiv = new Button();
            lPathTest = new Label();
            lPathProduktiv = new Label();
            lExplanation = new Label();
            toolTip1 = new ToolTip(components);
            PBG.SuspendLayout();
            ((ISupportInitialize)pBOfflineProduktiv).BeginInit();
            SuspendLayout();
            //
            // PBG
            //
            PBG.BackColor = Color.White;
            PBG.Controls.Add(pBOfflineProduktiv);
            PBG.Controls.Add(bUpdateProduktivOffline);
            PBG.Controls.Add(bUpdateTest);
            PBG.Controls.Add(bChooseDirProduktivOffline);
            PBG.Controls.Add(bUpdateProduktiv);
            PBG.Controls.Add(bChooseDirTest);
            PBG.Controls.Add(lPathProduktivOffline);
            PBG.Controls.Add(bChooseDirProduktiv);
            PBG.Controls.Add(lPathTest);
            PBG.Controls.Add(lPathProduktiv);
            PBG.Controls.Add(lExplanation);
            PBG.Location = new Point(7, 7);
            PBG.Name = "PBG";
            PBG.Size = new Size(889, 156);
            PBG.TabIndex = 0;
            //
            // pBOfflineProduktiv
            //
            pBOfflineProduktiv.Image = Properties.Resources.Annotate_info;
            pBOfflineProduktiv.Location = new Point(863, 50);
            pBOfflineProduktiv.Name = "pBOfflineProduktiv";
            pBOfflineProduktiv.Size = new Size(20, 21);
            pBOfflineProduktiv.SizeMode = PictureBoxSizeMode.StretchImage;
            pBOfflineProduktiv.TabIndex = 566;
            pBOfflineProduktiv.TabStop = false;
            toolTip1.SetToolTip(pBOfflineProduktiv, resources.GetString("pBOfflineProduktiv.ToolTip"));
            //
            // bUpdateProduktivOffline
            //
            bUpdateProduktivOffline.BackColor = SystemColors.HotTrack;
            bUpdateProduktivOffline.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bUpdateProduktivOffline.ForeColor = Color.White;
            bUpdateProduktivOffline.Location = new Point(588, 50);
            bUpdateProduktivOffline.Name = "bUpdateProduktivOffline";
            bUpdateProduktivOffline.Size = new Size(270, 60);
            bUpdateProduktivOffline.TabIndex = 2;
            bUpdateProduktivOffline.Text = "Offline";
            bUpdateProduktivOffline.UseVisualStyleBackColor = false;
            bUpdateProduktivOffline.Click += bUpdate_Click;
            //
            // bUpdateTest
            //
            bUpdateTest.BackColor = Color.IndianRed;
            bUpdateTest.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bUpdateTest.ForeColor = Color.White;
            bUpdateTest.Location = new Point(298, 50);
            bUpdateTest.Name = "bUpdateTest";
            bUpdateTest.Size = new Size(270, 60);
            bUpdateTest.TabIndex = 2;
            bUpdateTest.Text = "Test";
            bUpdateTest.UseVisualStyleBackColor = false;
            bUpdateTest.Click += bUpdate_Click;
            //
            // bChooseDirProduktivOffline
            //
            bChooseDirProduktivOffline.Location = new Point(791, 118);
            bChooseDirProduktivOffline.Name = "bChooseDirProduktivOffline";
            bChooseDirProduktivOffline.Size = new Size(67, 22);
            bChooseDirProduktivOffline.TabIndex = 4;
            bChooseDirProduktivOffline.Text = "ändern...";
            bChooseDirProduktivOffline.UseVisualStyleBackColor = true;
            bChooseDirProduktivOffline.Click += bChooseDir_Click;
            //
            // bUpdateProduktiv
            //
            bUpdateProduktiv.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bUpdateProduktiv.Location = new Point(8, 50);
            bUpdateProduktiv.Name = "bUpdateProduktiv";
            bUpdateProduktiv.Size = new Size(270, 60);
            bUpdateProduktiv.TabIndex = 1;
            bUpdateProduktiv.Text = "Produktiv";
            bUpdateProduktiv.UseVisualStyleBackColor = true;
            bUpdateProduktiv.Click += bUpdate_Click;
            //
            // bChooseDirTest
            //
            bChooseDirTest.Location = new Point(501, 118);
            bChooseDirTest.Name = "bChooseDirTest";
            bChooseDirTest.Size = new Size(67, 22);
            bChooseDirTest.TabIndex = 4;
            bChooseDirTest.Text = "ändern...";
            bChooseDirTest.UseVisualStyleBackColor = true;
            bChooseDirTest.Click += bChooseDir_Click;
            //
            // lPathProduktivOffline
            //
            lPathProduktivOffline.AutoSize = true;
            lPathProduktivOffline.Location = new Point(585, 123);
            lPathProduktivOffline.Name = "lPathProduktivOffline";
            lPathProduktivOffline.Size = new Size(153, 13);
            lPathProduktivOffline.TabIndex = 16;
            lPathProduktivOffline.Text = @"C:\selririo\david.net Offline";
            //
            // bChooseDirProduktiv
            //
            bChooseDirProduktiv.Location = new Point(211, 118);
            bChooseDirProduktiv.Name = "bChooseDirProduktiv";
            bChooseDirProduktiv.Size = new Size(67, 22);
            bChooseDirProduktiv.TabIndex = 3;
            bChooseDirProduktiv.Text = "ändern...";
            bChooseDirProduktiv.UseVisualStyleBackColor = true;
            bChooseDirProduktiv.Click += bChooseDir_Click;
            //
            // lPathTest
            //
            lPathTest.AutoSize = true;
            lPathTest.Location = new Point(295, 123);
            lPathTest.Name = "lPathTest";
            lPathTest.Size = new Size(137, 13);
            lPathTest.TabIndex = 16;
            lPathTest.Text = @"C:\selririo\davidtest.net";
            //
            // lPathProduktiv
            //
            lPathProduktiv.AutoSize = true;
            lPathProduktiv.Location = new Point(5, 123);
            lPathProduktiv.Name = "lPathProduktiv";
            lPathProduktiv.Size = new Size(120, 13);
            lPathProduktiv.TabIndex = 15;
            lPathProduktiv.Text = @"C:\selririo\david.net";
            //
            // lExplanation
            //
            lExplanation.AutoSize = true;
            lExplanation.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lExplanation.Location = new Point(8, 14);
            lExplanation.Name = "lExplanation";
            lExplanation.Size = new Size(673, 20);
            lExplanation.TabIndex = 14;
            lExplanation.Text = "Wählen Sie bitte für die Installation des ixmelix.net Clients das jeweilige System aus.";
            //
            // FormSettingsDirectory
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(902, 169);
            Controls.Add(PBG);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximumSize = new Size(918, 208);
            MinimumSize = new Size(918, 208);
            Name = "FormSettingsDirectory";
            Text = "Einstellungen";
            PBG.ResumeLayout(false);
            PBG.PerformLayout();
            ((ISupportInitialize)pBOfflineProduktiv).EndInit();
            ResumeLayout(false);
        }

        #endregion Designer
    }
}
