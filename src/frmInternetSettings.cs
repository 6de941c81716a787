/*
 * Shows the stored proxy and timeout settings, lets the user test them, and saves them only once a
 * test has passed. On load the controls are filled from clsSettings, and CheckGUI enables fields
 * according to the two check boxes. btTest_Click requests the check page, then downloads the test
 * file through the same proxy, and sets boolConnectionTested only when both steps succeed.
 * CheckGUI turns that flag into the enabled state of btOK, and btOK_Click writes the control
 * values back to clsSettings. Editing the address, domain, port, user or password text clears
 * the flag again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
namespace ralriVel
{
    /// <summary>
    /// Dialog zur Konfiguration des Internetzugriffs
    /// </summary>
    public class frmInternetSettings : Form
    {

        /// <summary>
        /// True only after btTest_Click has finished both the page request and the file download
        /// with the current inputs. It starts false, so btOK is disabled when the dialog first
        /// opens.
        /// </summary>
        bool boolConnectionTested = false;
        private Button btCancel;
        private Button btOK;
        private Button btTest;
        private CheckBox chkCredentials;
        private CheckBox chkProxy;
        /// <summary>
        /// The selected index itself is what gets saved as ProxyTimeOut, not a number of
        /// milliseconds.
        /// </summary>
        private ComboBox cmbTimeOut;
        private IContainer components = null;
        private GroupBox groupBox1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private MaskedTextBox mtbPassword;
        private StatusStrip statusStrip1;
        private TextBox tbAddress;
        private TextBox tbDomain;
        private TextBox tbPort;
        /// <summary>
        /// Read-only log of the test steps. Each step appends its URL and then the result, so the
        /// last line shows where a failed test stopped.
        /// </summary>
        private TextBox tbStatus;
        private TextBox tbUser;
        private TextBox textBox1;
        private TextBox textBox2;

        public frmInternetSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Schließt den Dialog ohne zu speichern
        /// </summary>
        private void btCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Übernimmt die Einstellungen, speichert sie und schließt den Dialog
        /// </summary>
        private void btOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Index 0 to 3 from the combo box, restored by frmInternetSettings_Load.
                clsSettings.ProxyTimeOut = cmbTimeOut.SelectedIndex;
                clsSettings.UseProxyServer = chkProxy.Checked;
                clsSettings.UseProxyServerWithCredentials = chkCredentials.Checked;
                clsSettings.ProxyAddress = tbAddress.Text;
                clsSettings.ProxyDomain = tbDomain.Text;
                clsSettings.ProxyUser = tbUser.Text;
                clsSettings.ProxyPassword = mtbPassword.Text;
                try
                {
                    // An empty or non-numeric port throws here. The catch then stores port 0 and
                    // switches both proxy options off, so an unusable proxy is never saved as
                    // active. On the next load, port 0 is shown as an empty box.
                    clsSettings.ProxyPort = int.Parse(tbPort.Text);
                }
                catch
                {
                    clsSettings.ProxyPort = 0;
                    clsSettings.UseProxyServer = false;
                    clsSettings.UseProxyServerWithCredentials = false;
                }
                // If saving or any assignment above throws, the outer catch ends the handler
                // without a message and the dialog stays open.
                clsSettings.SaveSettings();
                Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Testet die Verbindung mit der eingegebenen Konfiguration
        /// </summary>
        private void btTest_Click(object sender, EventArgs e)
        {
            // Reset before anything else, so a test that throws part way leaves btOK disabled when
            // CheckGUI runs at the end.
            boolConnectionTested = false;
            tbStatus.Text = "";
            try
            {
                WebRequest request = WebRequest.Create(clsSettings.SettingsCheckInternetURL);
                tbStatus.Text = tbStatus.Text + "- Aufruf der Seite: " + clsSettings.SettingsCheckInternetURL + " --> ";
                if (chkProxy.Checked)
                {
                    // Uses the current control values, not clsSettings, so what is tested is
                    // exactly what btOK would save. A non-numeric port throws FormatException
                    // here, which the general catch reports as an unknown error.
                    WebProxy proxy = new WebProxy(tbAddress.Text, int.Parse(tbPort.Text));
                    if (chkCredentials.Checked)
                    {
                        proxy.Credentials = new NetworkCredential(tbUser.Text, mtbPassword.Text, tbDomain.Text);
                    }
                    request.Proxy = proxy;
                }
                // Maps the timeout index to milliseconds: 0 gives 1000, 1 gives 3000, 2 gives 5000
                // and 3 gives 7000.
                request.Timeout = 1000 + cmbTimeOut.SelectedIndex * 2000;
                // Error statuses such as 404 make GetResponse throw a WebException with
                // ProtocolError, which ends up in the default case of the switch below.
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                tbStatus.Text = tbStatus.Text + response.StatusCode.ToString() + Environment.NewLine;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // The WebClient gets its own WebProxy built from the same fields, because the
                    // proxy was set only on the earlier request.
                    WebClient client = new WebClient();
                    if (chkProxy.Checked)
                    {
                        WebProxy clientProxy = new WebProxy(tbAddress.Text, int.Parse(tbPort.Text));
                        if (chkCredentials.Checked)
                        {
                            clientProxy.Credentials = new NetworkCredential(tbUser.Text, mtbPassword.Text, tbDomain.Text);
                        }
                        client.Proxy = clientProxy;
                    }
                    tbStatus.Text = tbStatus.Text + "- Aufruf der Testdatei: " + clsSettings.SettingsCheckInternetFile + " --> ";
                    // The File.Exists check after the download is the only success signal for this
                    // step. A file left at this path by an earlier run would therefore count as
                    // success, and this call runs only when such a file is present.
                    if (File.Exists(clsSettings.GetSettingFolderTemp + "proxytest.txt"))
                    {
                        clsExecute.DeleteProxyTestFile();
                    }
                    // Throws WebException on failure, so the FAILED branch below is reached only
                    // if the call returns without the file existing.
                    client.DownloadFile(clsSettings.SettingsCheckInternetFile, clsSettings.GetSettingFolderTemp + "proxytest.txt");
                    client.Dispose();
                    if (File.Exists(clsSettings.GetSettingFolderTemp + "proxytest.txt"))
                    {
                        tbStatus.Text = tbStatus.Text + "OK" + Environment.NewLine;
                        MessageBox.Show("Die Verbindung konnte erfolgreich hergestellt werden. Die Testseite wurde abgerufen.", "Verbindung testen...");
                        boolConnectionTested = true;
                    }
                    else
                    {
                        tbStatus.Text = tbStatus.Text + "FAILED" + Environment.NewLine;
                        MessageBox.Show("Die Verbindung konnte nicht erfolgreich hergestellt werden. ", "Verbindung testen...");
                        boolConnectionTested = false;
                    }
                }
                else
                {
                    MessageBox.Show("Die Verbindung konnte nicht erfolgreich hergestellt werden. ", "Verbindung testen...");
                    boolConnectionTested = false;
                }
                // Runs only when no exception was thrown. On error paths the response is never
                // assigned.
                response.Close();
            }
            catch (WebException ex)
            {
                // Turns the common WebException statuses into specific German messages. Any other
                // status, including HTTP error codes, shows the exception text.
                switch (ex.Status)
                {
                    case WebExceptionStatus.NameResolutionFailure:
                        MessageBox.Show("Die Verbindung kann mit der eingegebenen Konfiguration nicht hergestellt werden. Der Domain-Name konnte nicht aufgelöst werden.", "Verbindung testen...");
                        break;
                    case WebExceptionStatus.SecureChannelFailure:
                        MessageBox.Show("Die Verbindung kann mit der eingegebenen Konfiguration nicht hergestellt werden. Es ist ein Fehler beim Aufbau der SSL-Verbindung aufgetreten!", "Verbindung testen...");
                        break;
                    case WebExceptionStatus.Timeout:
                        MessageBox.Show("Die Verbindung kann mit der eingegebenen Konfiguration nicht hergestellt werden. Es ist eine Zeitüberschreitung aufgetreten.", "Verbindung testen...");
                        break;
                    case WebExceptionStatus.ProxyNameResolutionFailure:
                        MessageBox.Show("Die Verbindung kann mit der eingegebenen Konfiguration nicht hergestellt werden. Der Host-Name konnte nicht aufgelöst werden.", "Verbindung testen...");
                        break;
                    case WebExceptionStatus.RequestProhibitedByProxy:
                        MessageBox.Show("Die Verbindung kann mit der eingegebenen Konfiguration nicht hergestellt werden. Der Proxy-Server hat die aufgerufene Seite abgelehnt.", "Verbindung testen...");
                        break;
                    default:
                        MessageBox.Show("Die Verbindung kann mit der eingegebenen Konfiguration nicht hergestellt werden. Es ist ein unbekannter Fehler aufgetreten." + Environment.NewLine + ex.Message, "Verbindung testen...");
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Die Verbindung kann mit der eingegebenen Konfiguration nicht hergestellt werden. Es ist ein unbekannter Fehler aufgetreten." + Environment.NewLine + ex.Message, "Verbindung testen...");
            }
            // Always runs after either catch, so btOK reflects the outcome of this test.
            CheckGUI();
        }

        /// <summary>
        /// Aktiviert bzw. deaktiviert die Steuerelemente je nach Auswahl
        /// </summary>
        private void CheckGUI()
        {
            // Every field is disabled first and then re-enabled from the check boxes, so the
            // result depends only on their current state. For example, proxy checked and
            // credentials unchecked leaves address, port and domain enabled, and user and password
            // disabled.
            tbDomain.Enabled = false;
            tbAddress.Enabled = false;
            tbPort.Enabled = false;
            tbUser.Enabled = false;
            mtbPassword.Enabled = false;
            cmbTimeOut.Enabled = true;
            if (chkProxy.Checked)
            {
                tbDomain.Enabled = true;
                tbAddress.Enabled = true;
                tbPort.Enabled = true;
                chkCredentials.Enabled = true;
            }
            else
            {
                chkCredentials.Enabled = false;
            }
            // Credentials count only when the proxy is also checked. A checked chkCredentials
            // under an unchecked chkProxy enables nothing, and it is itself disabled by the else
            // branch above.
            if (chkProxy.Checked && chkCredentials.Checked)
            {
                tbDomain.Enabled = true;
                tbAddress.Enabled = true;
                tbPort.Enabled = true;
                tbUser.Enabled = true;
                mtbPassword.Enabled = true;
            }
            // btOK follows the test flag alone: enabled after a passed test, otherwise disabled.
            if (boolConnectionTested)
            {
                btOK.Enabled = true;
                return;
            }
            btOK.Enabled = false;
        }

        /// <summary>
        /// Re-evaluates which fields are enabled. The test flag is not touched here.
        /// </summary>
        private void chkCredentials_CheckedChanged(object sender, EventArgs e)
        {
            CheckGUI();
        }

        private void chkProxy_CheckedChanged(object sender, EventArgs e)
        {
            CheckGUI();
        }

        /// <summary>
        /// Releases the designer container, then the form's own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lädt die gespeicherten Einstellungen in den Dialog
        /// </summary>
        private void frmInternetSettings_Load(object sender, EventArgs e)
        {
            // Cleared first so that loading the form again does not add the four entries twice.
            cmbTimeOut.Items.Clear();
            cmbTimeOut.Items.Add("kurz");
            cmbTimeOut.Items.Add("mittel");
            cmbTimeOut.Items.Add("lang");
            cmbTimeOut.Items.Add("sehr lang");
            // A stored index outside 0 to 3 falls back to the shortest timeout, because assigning
            // an invalid SelectedIndex throws.
            if (clsSettings.ProxyTimeOut >= 0 && clsSettings.ProxyTimeOut < cmbTimeOut.Items.Count)
            {
                cmbTimeOut.SelectedIndex = clsSettings.ProxyTimeOut;
            }
            else
            {
                cmbTimeOut.SelectedIndex = 0;
            }
            // Assigning Checked raises CheckedChanged when the value changes, which runs CheckGUI
            // early. The final CheckGUI call covers the case where nothing changed.
            chkProxy.Checked = clsSettings.UseProxyServer;
            chkCredentials.Checked = clsSettings.UseProxyServerWithCredentials;
            if (clsSettings.ProxyPort == 0)
            {
                tbPort.Text = "";
            }
            else
            {
                tbPort.Text = clsSettings.ProxyPort.ToString();
            }
            // These assignments raise the TextChanged handlers, which clear the test flag and run
            // CheckGUI; the flag is already false at this point.
            tbAddress.Text = clsSettings.ProxyAddress;
            tbDomain.Text = clsSettings.ProxyDomain;
            tbUser.Text = clsSettings.ProxyUser;
            mtbPassword.Text = clsSettings.ProxyPassword;
            CheckGUI();
        }

        /// <summary>
        /// Designer code that creates and places the controls and attaches the event handlers.
        /// Those handlers are what the validation logic depends on: the address, port, user, domain
        /// and password boxes reset the test flag, and all of them call CheckGUI.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmInternetSettings));
            this.chkProxy = new CheckBox();
            this.chkCredentials = new CheckBox();
            this.tbAddress = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.tbPort = new TextBox();
            this.label3 = new Label();
            this.tbUser = new TextBox();
            this.label4 = new Label();
            this.mtbPassword = new MaskedTextBox();
            this.btOK = new Button();
            this.btTest = new Button();
            this.label5 = new Label();
            this.tbDomain = new TextBox();
            this.btCancel = new Button();
            this.cmbTimeOut = new ComboBox();
            this.label6 = new Label();
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.statusStrip1 = new StatusStrip();
            this.groupBox1 = new GroupBox();
            this.tbStatus = new TextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkProxy
            // 
            this.chkProxy.AutoSize = true;
            this.chkProxy.Location = new Point(39, 42);
            this.chkProxy.Name = "chkProxy";
            this.chkProxy.Size = new Size(151, 17);
            this.chkProxy.TabIndex = 0;
            this.chkProxy.Text = "Proxy - Server verwenden:";
            this.chkProxy.UseVisualStyleBackColor = true;
            this.chkProxy.CheckedChanged += new EventHandler(this.chkProxy_CheckedChanged);
            // 
            // chkCredentials
            // 
            this.chkCredentials.AutoSize = true;
            this.chkCredentials.Location = new Point(39, 111);
            this.chkCredentials.Name = "chkCredentials";
            this.chkCredentials.Size = new Size(162, 17);
            this.chkCredentials.TabIndex = 1;
            this.chkCredentials.Text = "Am Proxy - Server anmelden:";
            this.chkCredentials.UseVisualStyleBackColor = true;
            this.chkCredentials.CheckedChanged += new EventHandler(this.chkCredentials_CheckedChanged);
            // 
            // tbAddress
            // 
            this.tbAddress.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbAddress.Location = new Point(164, 63);
            this.tbAddress.Name = "tbAddress";
            this.tbAddress.Size = new Size(268, 20);
            this.tbAddress.TabIndex = 2;
            this.tbAddress.TextChanged += new EventHandler(this.tbAddress_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(59, 66);
            this.label1.Name = "label1";
            this.label1.Size = new Size(73, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Host-Adresse:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(59, 89);
            this.label2.Name = "label2";
            this.label2.Size = new Size(29, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Port:";
            // 
            // tbPort
            // 
            this.tbPort.Location = new Point(164, 86);
            this.tbPort.Name = "tbPort";
            this.tbPort.Size = new Size(63, 20);
            this.tbPort.TabIndex = 4;
            this.tbPort.TextChanged += new EventHandler(this.tbPort_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(59, 134);
            this.label3.Name = "label3";
            this.label3.Size = new Size(78, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Benutzername:";
            // 
            // tbUser
            // 
            this.tbUser.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbUser.Location = new Point(164, 131);
            this.tbUser.Name = "tbUser";
            this.tbUser.Size = new Size(268, 20);
            this.tbUser.TabIndex = 6;
            this.tbUser.TextChanged += new EventHandler(this.tbUser_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(59, 157);
            this.label4.Name = "label4";
            this.label4.Size = new Size(53, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Passwort:";
            // 
            // mtbPassword
            // 
            this.mtbPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.mtbPassword.Location = new Point(164, 154);
            this.mtbPassword.Name = "mtbPassword";
            this.mtbPassword.PasswordChar = '*';
            this.mtbPassword.Size = new Size(268, 20);
            this.mtbPassword.TabIndex = 10;
            this.mtbPassword.MaskInputRejected += new MaskInputRejectedEventHandler(this.mtbPassword_MaskInputRejected);
            this.mtbPassword.TextChanged += new EventHandler(this.mtbPassword_TextChanged);
            // 
            // btOK
            // 
            this.btOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btOK.Location = new Point(346, 314);
            this.btOK.Name = "btOK";
            this.btOK.Size = new Size(89, 30);
            this.btOK.TabIndex = 12;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new EventHandler(this.btOK_Click);
            // 
            // btTest
            // 
            this.btTest.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.btTest.Location = new Point(5, 184);
            this.btTest.Name = "btTest";
            this.btTest.Size = new Size(354, 40);
            this.btTest.TabIndex = 13;
            this.btTest.Text = "Verbindung testen ...";
            this.btTest.UseVisualStyleBackColor = true;
            this.btTest.Click += new EventHandler(this.btTest_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(233, 89);
            this.label5.Name = "label5";
            this.label5.Size = new Size(46, 13);
            this.label5.TabIndex = 15;
            this.label5.Text = "Domain:";
            // 
            // tbDomain
            // 
            this.tbDomain.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbDomain.Location = new Point(285, 86);
            this.tbDomain.Name = "tbDomain";
            this.tbDomain.Size = new Size(147, 20);
            this.tbDomain.TabIndex = 14;
            this.tbDomain.TextChanged += new EventHandler(this.tbDomain_TextChanged);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btCancel.Location = new Point(249, 314);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(89, 30);
            this.btCancel.TabIndex = 16;
            this.btCancel.Text = "Abbrechen";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new EventHandler(this.btCancel_Click);
            // 
            // cmbTimeOut
            // 
            this.cmbTimeOut.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmbTimeOut.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTimeOut.FormattingEnabled = true;
            this.cmbTimeOut.Location = new Point(365, 203);
            this.cmbTimeOut.Name = "cmbTimeOut";
            this.cmbTimeOut.Size = new Size(67, 21);
            this.cmbTimeOut.TabIndex = 17;
            // 
            // label6
            // 
            this.label6.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(362, 184);
            this.label6.Name = "label6";
            this.label6.Size = new Size(48, 13);
            this.label6.TabIndex = 18;
            this.label6.Text = "Timeout:";
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = BorderStyle.None;
            this.textBox1.Location = new Point(5, 8);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(427, 31);
            this.textBox1.TabIndex = 19;
            this.textBox1.Text = "Bitte wählen Sie aus, ob für diesen Computer ein Proxy-Server benötigt wird und testen Sie danach die Verbindung.";
            // 
            // textBox2
            // 
            this.textBox2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.textBox2.BorderStyle = BorderStyle.None;
            this.textBox2.Location = new Point(5, 317);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new Size(235, 30);
            this.textBox2.TabIndex = 20;
            this.textBox2.Text = "Um den Dialog ohne Test zu beenden drücken Sie bitte die Schaltfläche \"Abbrechen\".";
            // 
            // statusStrip1
            // 
            this.statusStrip1.GripStyle = ToolStripGripStyle.Visible;
            this.statusStrip1.Location = new Point(0, 351);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(442, 22);
            this.statusStrip1.TabIndex = 21;
            this.statusStrip1.Text = "ssMain";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.tbStatus);
            this.groupBox1.Location = new Point(5, 227);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(432, 81);
            this.groupBox1.TabIndex = 22;
            this.groupBox1.TabStop = false;
            // 
            // tbStatus
            // 
            this.tbStatus.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbStatus.BorderStyle = BorderStyle.None;
            this.tbStatus.HideSelection = false;
            this.tbStatus.Location = new Point(7, 12);
            this.tbStatus.Multiline = true;
            this.tbStatus.Name = "tbStatus";
            this.tbStatus.ReadOnly = true;
            this.tbStatus.ScrollBars = ScrollBars.Both;
            this.tbStatus.Size = new Size(418, 63);
            this.tbStatus.TabIndex = 8;
            this.tbStatus.WordWrap = false;
            // 
            // frmInternetSettings
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(442, 373);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cmbTimeOut);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.tbDomain);
            this.Controls.Add(this.btTest);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.mtbPassword);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbUser);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbPort);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbAddress);
            this.Controls.Add(this.chkCredentials);
            this.Controls.Add(this.chkProxy);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MinimumSize = new Size(450, 400);
            this.Name = "frmInternetSettings";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Einstellungen zum Internetzugang";
            this.Load += new EventHandler(this.frmInternetSettings_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Ereignisprozedur, wenn eine Eingabe in der Passwortbox abgelehnt wird
        /// </summary>
        private void mtbPassword_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
        {
            // This handler runs when the masked box rejects a keystroke, not on every change to
            // the password.
            boolConnectionTested = false;
        }

        /// <summary>
        /// Ereignisprozedur, wenn sich der Inhalt der Adress-Textbox verändert
        /// </summary>
        private void tbAddress_TextChanged(object sender, EventArgs e)
        {
            // Marks the tested configuration as stale, and CheckGUI disables btOK.
            boolConnectionTested = false;
            CheckGUI();
        }

        /// <summary>
        /// Ereignisprozedur, wenn sich der Inhalt der Domain-Textbox verändert
        /// </summary>
        private void tbDomain_TextChanged(object sender, EventArgs e)
        {
            boolConnectionTested = false;
            CheckGUI();
        }

        /// <summary>
        /// Ereignisprozedur, wenn sich der Inhalt der Portnummer-Textbox verändert
        /// </summary>
        private void tbPort_TextChanged(object sender, EventArgs e)
        {
            // The port is parsed only when testing or saving, so any keystroke here is enough to
            // require a new test.
            boolConnectionTested = false;
            CheckGUI();
        }

        /// <summary>
        /// Ereignisprozedur, wenn sich der Inhalt der Username-Textbox verändert
        /// </summary>
        private void tbUser_TextChanged(object sender, EventArgs e)
        {
            // Clears the flag like the other text boxes, so a changed user name has to be tested
            // again.
            boolConnectionTested = false;
            CheckGUI();
        }

        /// <summary>
        /// Ereignisprozedur, wenn sich der Inhalt der Passwortbox verändert
        /// </summary>
        private void mtbPassword_TextChanged(object sender, EventArgs e)
        {
            boolConnectionTested = false;
            CheckGUI();
        }
    }
}
