/*
 * Shows the error, warning, info and debug log files in searchable text tabs, lets the user set
 * log levels per namespace in a tree, and builds a support report that is uploaded or saved as a
 * zip. On load the dialog reads the files from the log folder under the startup path, collects
 * public classes from the executing assembly and its references into a namespace tree, and gives
 * each node the icon for the level LogManager reports for its dotted path. Choosing a level writes
 * it through LogManager.ConfigureLogger and redraws the tree, and closing the dialog stores those
 * settings. Opening the third support sub-tab rebuilds the report from the current logs and form
 * fields. Sending either uploads that report, zipped with the trace file, to the debug web
 * service, or, when offline or after a failed upload, moves the zip into a folder the user picks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using com.mivenia.query.common;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.query.core;
using com.mivenia.video.debugservice;
using com.mivenia.query.tools;
using com.mivenia.video.tools;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;

namespace com.mivenia.query.dialogs
{
    ///<summary>
    /// This dialog shows diagnose data in various tabs.
    /// Error/Warnings/Info/Tracing
    /// plus it shows all namespaces/classes in a tree view (for changing loglevels) 
    /// Tracing:            complete program traces -> very useful
    /// Warnings/Infos/Error: granular if debug or tracing not enabled
    /// SpecialChars => #NL# (Repl: #NL#) == new line because CRLF is not a valid URL character
    ///</summary>
    ///
    public class DlgDiagnose : Form
    {
        /// <summary>
        /// Registry path under HKEY_CURRENT_USER. The settings dump in the report lists every value
        /// under it, and the stored user name and email address are read from it and written back
        /// to it.
        /// </summary>
        private const string MiveniaRegistryKey = @"Software\VB and VBA Program Settings\PictureDB\picdb";
        /// <summary>
        /// Value name inside the registry key that holds the email address last used for a support
        /// upload.
        /// </summary>
        private const string MiveniaEmailAddressUser = "EmailAddress";
        /// <summary>
        /// Value name inside the registry key that holds the user name last used for a support
        /// upload.
        /// </summary>
        private const string MiveniaUserName = "BenutzerName";
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DlgDiagnose));

        /// <summary>
        /// A single folder dialog is shared by the four save buttons and both SaveData overloads.
        /// The overloads set its Description, so that text stays in place for any later use of the
        /// dialog.
        /// </summary>
        private readonly FolderBrowserDialog _folderBrowserDialog = new FolderBrowserDialog();
        /// <summary>
        /// Web service client that receives the zipped report. The constructor gives it a proxy
        /// when one is configured.
        /// </summary>
        private readonly MiveniaDebugService _webService = new MiveniaDebugService();
        private readonly ToolTip _formToolTip = new ToolTip();
        /// <summary>
        /// The four tab text boxes are filled from these fixed paths under the startup folder,
        /// while clearing and saving go through LogManager. Both must point at the same files for a
        /// reload after a clear to show the cleared content.
        /// </summary>
        private readonly string _pathError = Application.StartupPath + "\\log\\error.log";
        private readonly string _pathInfo = Application.StartupPath + "\\log\\info.log";
        private readonly string _pathWarning = Application.StartupPath + "\\log\\warn.log";
        private readonly string _pathDebug = Application.StartupPath + "\\log\\debug.log";
        /// <summary>
        /// Explanatory text placed after the current tracing state in the tracing info label. The
        /// Load handler and ChkTracingCheckedChanged build that label the same way.
        /// </summary>
        private readonly string _infoOnTracing = "Sofern eingeschaltet werden alle Programmschritte in Logdateien aufgezeichnet " +
                                                "und können zur Fehleranalyse bei unerwartetem Programmverhalten sehr einfach an den mivenia Produktsupport geschickt werden." + 
                                                Environment.NewLine +
                                                Environment.NewLine +
                                                "Hinweise zur Voreinstellung von Tracing finden Sie in der Onlinehilfe.";

        /// <summary>
        /// Source of the online flag read by IsOnline. Its change event is subscribed in the Load
        /// handler and swaps the send button's text and tooltip between uploading and saving as a
        /// zip.
        /// </summary>
        private readonly NetworkConnectionAvailability _networkConnectionAvailability = new NetworkConnectionAvailability();

        private IContainer components;
        private TabControl _tabControlDiagnose;
        private TabPage tabFehler;
        private TextBox txtFehler;
        private TabPage tabWarnings;
        private TextBox txtWarnungen;
        private TabPage tabInfos;
        private TextBox txtInfos;
        private TabPage tabDebug;
        private TextBox txtDebug;
        private Button _btnFindInError;
        private TextBox _txtFindInError;
        private Button _btnSaveAsErrorLogfile;
        private Button _btnClearError;
        private Button _btnFindInWarning;
        private TextBox _txtFindInWarning;
        private Button _btnSaveAsWarningLogfile;
        private Button _btnClearWarning;
        private Button _btnFindInInfo;
        private TextBox _txtFindInInfo;
        private Button _btnSaveAsInfoLogfile;
        private Button _btnClearInfo;
        private Button _btnFindInDebug;
        private TextBox _txtFindInDebug;
        private Button _btnSaveAsDebugLogfile;
        private Button _btnClearDebug;
        private TabPage iconWarningTracingSize;
        private GroupBox _frameDiagnoseEinstellungen;
        private GroupBox _frameInfoDiagnoseLevel;
        private CheckBox _chkTracing;
        private GroupBox _frameKlassenstruktur;
        private GroupBox _frameDiagnoseLevel;
        private ComboBox _cbLevels;
        private Label _txtSelectedClass;
        private TreeView treeView1;
        private ImageList _lstImagesTree;
        private Button btnClose;
        private GroupBox groupBox1;
        private TabPage tabPageSupport;
        private TabControl tabControlDiagnoseDatenSenden;
        private TabPage tabPageKontakt;
        private GroupBox groupBox2;
        private CheckBox chkContactAllowed;
        private TextBox txtEmail;
        private TextBox txtName;
        private Label label2;
        private Label label1;
        private TabPage tabPageErrorDescription;
        private TableLayoutPanel tableLayoutPanel2;
        private CheckBox chkReproducable;
        private Label label4;
        private TextBox txtErwarteterAblauf;
        private TextBox txtHinweiseZumFehler;
        private Label label3;
        private TabPage tabPageDiagnoseData;
        private Label label5;
        private TextBox txtDiagnosedaten;
        private Label _lblInfoText;
        private Label _lblInfoDiagnose;
        private Button btnClearAll;
        private Button btnSendToSupport;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel4;
        private TableLayoutPanel tableLayoutPanel5;
        private Button btnSendData;
        private TableLayoutPanel tableLayoutPanel6;
        private TableLayoutPanel tableLayoutPanel7;
        private Label lblInfoOnTracingSizes;
        private PictureBox IconWarningOnSize;
        private PictureBox IconErrorOnSize;
        private PictureBox IconOKOnSize;
        private TableLayoutPanel tableLayoutPanel3;

        ///<summary>
        /// constructor
        ///</summary>
        ///
        public DlgDiagnose()
        {
            // The tracer is disposed at the end of the block; the same using-pattern wraps almost
            // every method here so that entry and exit can be traced.
            using (LogManager.GetTracer(Logger))
            {
                InitializeComponent();

                KeyDown += DlgDiagnoseKeyDown;
                Closing += DlgDiagnoseClosing;

                // An empty or null proxy address leaves the web service on its default connection
                // settings.
                string proxyAddress = Mivenia32.GetMiveniaServiceProxy();

                if (!string.IsNullOrEmpty(proxyAddress))
                    _webService.Proxy = new System.Net.WebProxy(proxyAddress);
                // Hooked here rather than in InitializeComponent; only a switch to the third
                // sub-tab (index 2) rebuilds the report text.
                tabControlDiagnoseDatenSenden.SelectedIndexChanged += TabControlDiagnoseDatenSendenSelectedIndexChanged;
            }
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the tree's image list, then lets
        /// the base form dispose its controls.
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
        /// Builds the control hierarchy and wires most event handlers; KeyPreview is set here so
        /// the Escape handler sees keys from every child control. The level combo box items are an
        /// empty entry followed by INFO, WARN, ERROR and DEBUG, and the image list keys run folder,
        /// document, error, warn, info, debug at indices 0 to 5. Tabs are added settings first and
        /// support last, which BtnSendToSupportClick relies on when it selects the last tab.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgDiagnose));
            this._tabControlDiagnose = new TabControl();
            this.iconWarningTracingSize = new TabPage();
            this._frameDiagnoseEinstellungen = new GroupBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this._frameInfoDiagnoseLevel = new GroupBox();
            this._lblInfoText = new Label();
            this.tableLayoutPanel4 = new TableLayoutPanel();
            this.btnSendToSupport = new Button();
            this._chkTracing = new CheckBox();
            this.groupBox1 = new GroupBox();
            this.tableLayoutPanel6 = new TableLayoutPanel();
            this._lblInfoDiagnose = new Label();
            this.tableLayoutPanel7 = new TableLayoutPanel();
            this.IconWarningOnSize = new PictureBox();
            this.IconErrorOnSize = new PictureBox();
            this.btnClearAll = new Button();
            this.lblInfoOnTracingSizes = new Label();
            this.IconOKOnSize = new PictureBox();
            this._frameKlassenstruktur = new GroupBox();
            this._frameDiagnoseLevel = new GroupBox();
            this._cbLevels = new ComboBox();
            this._txtSelectedClass = new Label();
            this.treeView1 = new TreeView();
            this._lstImagesTree = new ImageList(this.components);
            this.tabInfos = new TabPage();
            this._btnFindInInfo = new Button();
            this._txtFindInInfo = new TextBox();
            this.txtInfos = new TextBox();
            this._btnSaveAsInfoLogfile = new Button();
            this._btnClearInfo = new Button();
            this.tabFehler = new TabPage();
            this._btnFindInError = new Button();
            this._txtFindInError = new TextBox();
            this.txtFehler = new TextBox();
            this._btnSaveAsErrorLogfile = new Button();
            this._btnClearError = new Button();
            this.tabWarnings = new TabPage();
            this._btnFindInWarning = new Button();
            this._txtFindInWarning = new TextBox();
            this.txtWarnungen = new TextBox();
            this._btnSaveAsWarningLogfile = new Button();
            this._btnClearWarning = new Button();
            this.tabDebug = new TabPage();
            this._btnFindInDebug = new Button();
            this._txtFindInDebug = new TextBox();
            this.txtDebug = new TextBox();
            this._btnSaveAsDebugLogfile = new Button();
            this._btnClearDebug = new Button();
            this.tabPageSupport = new TabPage();
            this.tabControlDiagnoseDatenSenden = new TabControl();
            this.tabPageKontakt = new TabPage();
            this.groupBox2 = new GroupBox();
            this.chkContactAllowed = new CheckBox();
            this.txtEmail = new TextBox();
            this.txtName = new TextBox();
            this.label2 = new Label();
            this.label1 = new Label();
            this.tabPageErrorDescription = new TabPage();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.chkReproducable = new CheckBox();
            this.label4 = new Label();
            this.txtErwarteterAblauf = new TextBox();
            this.txtHinweiseZumFehler = new TextBox();
            this.label3 = new Label();
            this.tabPageDiagnoseData = new TabPage();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.tableLayoutPanel5 = new TableLayoutPanel();
            this.label5 = new Label();
            this.btnSendData = new Button();
            this.txtDiagnosedaten = new TextBox();
            this.btnClose = new Button();
            this._tabControlDiagnose.SuspendLayout();
            this.iconWarningTracingSize.SuspendLayout();
            this._frameDiagnoseEinstellungen.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this._frameInfoDiagnoseLevel.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            ((ISupportInitialize)(this.IconWarningOnSize)).BeginInit();
            ((ISupportInitialize)(this.IconErrorOnSize)).BeginInit();
            ((ISupportInitialize)(this.IconOKOnSize)).BeginInit();
            this._frameKlassenstruktur.SuspendLayout();
            this._frameDiagnoseLevel.SuspendLayout();
            this.tabInfos.SuspendLayout();
            this.tabFehler.SuspendLayout();
            this.tabWarnings.SuspendLayout();
            this.tabDebug.SuspendLayout();
            this.tabPageSupport.SuspendLayout();
            this.tabControlDiagnoseDatenSenden.SuspendLayout();
            this.tabPageKontakt.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPageErrorDescription.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tabPageDiagnoseData.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tabControlDiagnose
            // 
            this._tabControlDiagnose.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._tabControlDiagnose.Controls.Add(this.iconWarningTracingSize);
            this._tabControlDiagnose.Controls.Add(this.tabInfos);
            this._tabControlDiagnose.Controls.Add(this.tabFehler);
            this._tabControlDiagnose.Controls.Add(this.tabWarnings);
            this._tabControlDiagnose.Controls.Add(this.tabDebug);
            this._tabControlDiagnose.Controls.Add(this.tabPageSupport);
            this._tabControlDiagnose.Location = new Point(12, 12);
            this._tabControlDiagnose.Name = "_tabControlDiagnose";
            this._tabControlDiagnose.SelectedIndex = 0;
            this._tabControlDiagnose.Size = new Size(846, 407);
            this._tabControlDiagnose.TabIndex = 2;
            // 
            // iconWarningTracingSize
            // 
            this.iconWarningTracingSize.BackColor = Color.Transparent;
            this.iconWarningTracingSize.Controls.Add(this._frameDiagnoseEinstellungen);
            this.iconWarningTracingSize.Controls.Add(this._frameKlassenstruktur);
            this.iconWarningTracingSize.Location = new Point(4, 22);
            this.iconWarningTracingSize.Name = "iconWarningTracingSize";
            this.iconWarningTracingSize.Size = new Size(838, 381);
            this.iconWarningTracingSize.TabIndex = 5;
            this.iconWarningTracingSize.Text = "Einstellungen";
            this.iconWarningTracingSize.UseVisualStyleBackColor = true;
            // 
            // _frameDiagnoseEinstellungen
            // 
            this._frameDiagnoseEinstellungen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this._frameDiagnoseEinstellungen.Controls.Add(this.tableLayoutPanel1);
            this._frameDiagnoseEinstellungen.Location = new Point(491, 3);
            this._frameDiagnoseEinstellungen.Name = "_frameDiagnoseEinstellungen";
            this._frameDiagnoseEinstellungen.Size = new Size(329, 366);
            this._frameDiagnoseEinstellungen.TabIndex = 4;
            this._frameDiagnoseEinstellungen.TabStop = false;
            this._frameDiagnoseEinstellungen.Text = "Diagnose Einstellungen";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._frameInfoDiagnoseLevel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel4, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 66.54135F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.45864F));
            this.tableLayoutPanel1.Size = new Size(323, 347);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _frameInfoDiagnoseLevel
            // 
            this._frameInfoDiagnoseLevel.Controls.Add(this._lblInfoText);
            this._frameInfoDiagnoseLevel.Dock = DockStyle.Fill;
            this._frameInfoDiagnoseLevel.Location = new Point(6, 250);
            this._frameInfoDiagnoseLevel.Margin = new Padding(6);
            this._frameInfoDiagnoseLevel.Name = "_frameInfoDiagnoseLevel";
            this._frameInfoDiagnoseLevel.Padding = new Padding(6);
            this._frameInfoDiagnoseLevel.Size = new Size(311, 91);
            this._frameInfoDiagnoseLevel.TabIndex = 11;
            this._frameInfoDiagnoseLevel.TabStop = false;
            this._frameInfoDiagnoseLevel.Text = "Info zum Diagnoselevel";
            // 
            // _lblInfoText
            // 
            this._lblInfoText.Dock = DockStyle.Fill;
            this._lblInfoText.Location = new Point(6, 19);
            this._lblInfoText.Name = "_lblInfoText";
            this._lblInfoText.Size = new Size(299, 66);
            this._lblInfoText.TabIndex = 0;
            this._lblInfoText.Text = "Wählen Sie einen Codezweig, um dessen Diagnoselevel anzuzeigen oder zu ändern.";
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel4.Controls.Add(this.btnSendToSupport, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this._chkTracing, 0, 0);
            this.tableLayoutPanel4.Dock = DockStyle.Fill;
            this.tableLayoutPanel4.Location = new Point(3, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.Padding = new Padding(5);
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel4.Size = new Size(317, 34);
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // btnSendToSupport
            // 
            this.btnSendToSupport.AutoSize = true;
            this.btnSendToSupport.Dock = DockStyle.Fill;
            this.btnSendToSupport.FlatAppearance.BorderColor = SystemColors.Control;
            this.btnSendToSupport.FlatAppearance.BorderSize = 0;
            this.btnSendToSupport.FlatStyle = FlatStyle.Flat;
            this.btnSendToSupport.Image = Properties.Resources.Mail;
            this.btnSendToSupport.Location = new Point(285, 8);
            this.btnSendToSupport.Name = "btnSendToSupport";
            this.btnSendToSupport.Size = new Size(24, 22);
            this.btnSendToSupport.TabIndex = 15;
            this.btnSendToSupport.UseVisualStyleBackColor = true;
            this.btnSendToSupport.Click += new EventHandler(this.BtnSendToSupportClick);
            // 
            // _chkTracing
            // 
            this._chkTracing.AutoSize = true;
            this._chkTracing.Location = new Point(8, 8);
            this._chkTracing.Name = "_chkTracing";
            this._chkTracing.Size = new Size(111, 17);
            this._chkTracing.TabIndex = 1;
            this._chkTracing.Text = "Tracing aktivieren";
            this._chkTracing.UseVisualStyleBackColor = true;
            this._chkTracing.CheckedChanged += new EventHandler(this.ChkTracingCheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel6);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new Point(6, 46);
            this.groupBox1.Margin = new Padding(6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new Padding(6);
            this.groupBox1.Size = new Size(311, 192);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Info zu Tracing";
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 1;
            this.tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel6.Controls.Add(this._lblInfoDiagnose, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.tableLayoutPanel7, 0, 1);
            this.tableLayoutPanel6.Dock = DockStyle.Fill;
            this.tableLayoutPanel6.Location = new Point(6, 19);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 2;
            this.tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            this.tableLayoutPanel6.Size = new Size(299, 167);
            this.tableLayoutPanel6.TabIndex = 0;
            // 
            // _lblInfoDiagnose
            // 
            this._lblInfoDiagnose.Dock = DockStyle.Fill;
            this._lblInfoDiagnose.Location = new Point(3, 0);
            this._lblInfoDiagnose.Name = "_lblInfoDiagnose";
            this._lblInfoDiagnose.Size = new Size(293, 117);
            this._lblInfoDiagnose.TabIndex = 0;
            this._lblInfoDiagnose.Text = "...";
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 5;
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel7.Controls.Add(this.IconWarningOnSize, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.IconErrorOnSize, 1, 0);
            this.tableLayoutPanel7.Controls.Add(this.btnClearAll, 4, 0);
            this.tableLayoutPanel7.Controls.Add(this.lblInfoOnTracingSizes, 3, 0);
            this.tableLayoutPanel7.Controls.Add(this.IconOKOnSize, 2, 0);
            this.tableLayoutPanel7.Dock = DockStyle.Fill;
            this.tableLayoutPanel7.Location = new Point(3, 120);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 1;
            this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel7.Size = new Size(293, 44);
            this.tableLayoutPanel7.TabIndex = 1;
            // 
            // IconWarningOnSize
            // 
            this.IconWarningOnSize.BackgroundImageLayout = ImageLayout.None;
            this.IconWarningOnSize.Dock = DockStyle.Fill;
            this.IconWarningOnSize.Image = Properties.Resources.Warning_16;
            this.IconWarningOnSize.Location = new Point(3, 3);
            this.IconWarningOnSize.Name = "IconWarningOnSize";
            this.IconWarningOnSize.Size = new Size(18, 38);
            this.IconWarningOnSize.TabIndex = 1;
            this.IconWarningOnSize.TabStop = false;
            this.IconWarningOnSize.Visible = false;
            // 
            // IconErrorOnSize
            // 
            this.IconErrorOnSize.BackgroundImageLayout = ImageLayout.None;
            this.IconErrorOnSize.Dock = DockStyle.Fill;
            this.IconErrorOnSize.Image = Properties.Resources.error;
            this.IconErrorOnSize.Location = new Point(27, 3);
            this.IconErrorOnSize.Name = "IconErrorOnSize";
            this.IconErrorOnSize.Size = new Size(18, 38);
            this.IconErrorOnSize.TabIndex = 15;
            this.IconErrorOnSize.TabStop = false;
            this.IconErrorOnSize.Visible = false;
            // 
            // btnClearAll
            // 
            this.btnClearAll.AutoSize = true;
            this.btnClearAll.Dock = DockStyle.Fill;
            this.btnClearAll.FlatAppearance.BorderColor = SystemColors.Control;
            this.btnClearAll.FlatAppearance.BorderSize = 0;
            this.btnClearAll.FlatStyle = FlatStyle.Flat;
            this.btnClearAll.Image = Properties.Resources.Delete;
            this.btnClearAll.Location = new Point(266, 3);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new Size(24, 38);
            this.btnClearAll.TabIndex = 14;
            this.btnClearAll.UseVisualStyleBackColor = true;
            this.btnClearAll.Click += new EventHandler(this.BtnClearAllClick);
            // 
            // lblInfoOnTracingSizes
            // 
            this.lblInfoOnTracingSizes.AutoSize = true;
            this.lblInfoOnTracingSizes.Dock = DockStyle.Fill;
            this.lblInfoOnTracingSizes.Location = new Point(75, 0);
            this.lblInfoOnTracingSizes.Name = "lblInfoOnTracingSizes";
            this.lblInfoOnTracingSizes.Size = new Size(185, 44);
            this.lblInfoOnTracingSizes.TabIndex = 0;
            this.lblInfoOnTracingSizes.Text = "...";
            // 
            // IconOKOnSize
            // 
            this.IconOKOnSize.Dock = DockStyle.Fill;
            this.IconOKOnSize.Image = Properties.Resources.info;
            this.IconOKOnSize.Location = new Point(51, 3);
            this.IconOKOnSize.Name = "IconOKOnSize";
            this.IconOKOnSize.Size = new Size(18, 38);
            this.IconOKOnSize.TabIndex = 16;
            this.IconOKOnSize.TabStop = false;
            // 
            // _frameKlassenstruktur
            // 
            this._frameKlassenstruktur.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._frameKlassenstruktur.Controls.Add(this._frameDiagnoseLevel);
            this._frameKlassenstruktur.Controls.Add(this.treeView1);
            this._frameKlassenstruktur.Location = new Point(3, 3);
            this._frameKlassenstruktur.Name = "_frameKlassenstruktur";
            this._frameKlassenstruktur.Size = new Size(482, 366);
            this._frameKlassenstruktur.TabIndex = 3;
            this._frameKlassenstruktur.TabStop = false;
            this._frameKlassenstruktur.Text = "Codestruktur";
            // 
            // _frameDiagnoseLevel
            // 
            this._frameDiagnoseLevel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._frameDiagnoseLevel.Controls.Add(this._cbLevels);
            this._frameDiagnoseLevel.Controls.Add(this._txtSelectedClass);
            this._frameDiagnoseLevel.Location = new Point(6, 300);
            this._frameDiagnoseLevel.Name = "_frameDiagnoseLevel";
            this._frameDiagnoseLevel.Size = new Size(470, 57);
            this._frameDiagnoseLevel.TabIndex = 2;
            this._frameDiagnoseLevel.TabStop = false;
            this._frameDiagnoseLevel.Text = "Diagnoselevel ändern";
            // 
            // _cbLevels
            // 
            this._cbLevels.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this._cbLevels.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cbLevels.FormattingEnabled = true;
            this._cbLevels.Items.AddRange(new object[] {
            "",
            "INFO",
            "WARN",
            "ERROR",
            "DEBUG"});
            this._cbLevels.Location = new Point(11, 25);
            this._cbLevels.Name = "_cbLevels";
            this._cbLevels.Size = new Size(118, 21);
            this._cbLevels.TabIndex = 1;
            this._cbLevels.SelectedIndexChanged += new EventHandler(this.CbLevelsSelectedIndexChanged);
            // 
            // _txtSelectedClass
            // 
            this._txtSelectedClass.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this._txtSelectedClass.AutoSize = true;
            this._txtSelectedClass.Location = new Point(135, 29);
            this._txtSelectedClass.Name = "_txtSelectedClass";
            this._txtSelectedClass.Size = new Size(16, 13);
            this._txtSelectedClass.TabIndex = 12;
            this._txtSelectedClass.Text = "...";
            // 
            // treeView1
            // 
            this.treeView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.treeView1.BorderStyle = BorderStyle.None;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this._lstImagesTree;
            this.treeView1.Location = new Point(6, 19);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.ShowNodeToolTips = true;
            this.treeView1.Size = new Size(470, 275);
            this.treeView1.TabIndex = 1;
            this.treeView1.AfterSelect += new TreeViewEventHandler(this.TreeView1AfterSelect);
            // 
            // _lstImagesTree
            // 
            this._lstImagesTree.ImageStream = ((ImageListStreamer)(resources.GetObject("_lstImagesTree.ImageStream")));
            this._lstImagesTree.TransparentColor = Color.Transparent;
            this._lstImagesTree.Images.SetKeyName(0, "openfolder.png");
            this._lstImagesTree.Images.SetKeyName(1, "Document.png");
            this._lstImagesTree.Images.SetKeyName(2, "Flag_Error.png");
            this._lstImagesTree.Images.SetKeyName(3, "Flag_Warn.png");
            this._lstImagesTree.Images.SetKeyName(4, "Flag_Info.png");
            this._lstImagesTree.Images.SetKeyName(5, "Flag_Debug.png");
            // 
            // tabInfos
            // 
            this.tabInfos.BackColor = Color.Transparent;
            this.tabInfos.Controls.Add(this._btnFindInInfo);
            this.tabInfos.Controls.Add(this._txtFindInInfo);
            this.tabInfos.Controls.Add(this.txtInfos);
            this.tabInfos.Controls.Add(this._btnSaveAsInfoLogfile);
            this.tabInfos.Controls.Add(this._btnClearInfo);
            this.tabInfos.Location = new Point(4, 22);
            this.tabInfos.Name = "tabInfos";
            this.tabInfos.Size = new Size(838, 381);
            this.tabInfos.TabIndex = 2;
            this.tabInfos.Text = "Informationen";
            this.tabInfos.UseVisualStyleBackColor = true;
            // 
            // _btnFindInInfo
            // 
            this._btnFindInInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnFindInInfo.AutoSize = true;
            this._btnFindInInfo.Enabled = false;
            this._btnFindInInfo.FlatAppearance.BorderColor = SystemColors.Control;
            this._btnFindInInfo.FlatAppearance.BorderSize = 0;
            this._btnFindInInfo.FlatStyle = FlatStyle.Flat;
            this._btnFindInInfo.Image = Properties.Resources.Find;
            this._btnFindInInfo.Location = new Point(727, 352);
            this._btnFindInInfo.Name = "_btnFindInInfo";
            this._btnFindInInfo.Size = new Size(31, 24);
            this._btnFindInInfo.TabIndex = 16;
            this._btnFindInInfo.UseVisualStyleBackColor = true;
            this._btnFindInInfo.Click += new EventHandler(this.BtnFindInInfoClick);
            // 
            // _txtFindInInfo
            // 
            this._txtFindInInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._txtFindInInfo.Location = new Point(6, 355);
            this._txtFindInInfo.Name = "_txtFindInInfo";
            this._txtFindInInfo.Size = new Size(715, 20);
            this._txtFindInInfo.TabIndex = 15;
            this._txtFindInInfo.TextChanged += new EventHandler(this.TxtFindInInfoTextChanged);
            // 
            // txtInfos
            // 
            this.txtInfos.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtInfos.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtInfos.Location = new Point(6, 6);
            this.txtInfos.Multiline = true;
            this.txtInfos.Name = "txtInfos";
            this.txtInfos.ScrollBars = ScrollBars.Both;
            this.txtInfos.Size = new Size(826, 341);
            this.txtInfos.TabIndex = 2;
            this.txtInfos.WordWrap = false;
            // 
            // _btnSaveAsInfoLogfile
            // 
            this._btnSaveAsInfoLogfile.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnSaveAsInfoLogfile.AutoSize = true;
            this._btnSaveAsInfoLogfile.FlatAppearance.BorderColor = SystemColors.Control;
            this._btnSaveAsInfoLogfile.FlatAppearance.BorderSize = 0;
            this._btnSaveAsInfoLogfile.FlatStyle = FlatStyle.Flat;
            this._btnSaveAsInfoLogfile.Image = Properties.Resources.save;
            this._btnSaveAsInfoLogfile.Location = new Point(764, 352);
            this._btnSaveAsInfoLogfile.Name = "_btnSaveAsInfoLogfile";
            this._btnSaveAsInfoLogfile.Size = new Size(31, 24);
            this._btnSaveAsInfoLogfile.TabIndex = 14;
            this._btnSaveAsInfoLogfile.UseVisualStyleBackColor = true;
            this._btnSaveAsInfoLogfile.Click += new EventHandler(this.BtnSaveAsInfoLogfileClick);
            // 
            // _btnClearInfo
            // 
            this._btnClearInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnClearInfo.AutoSize = true;
            this._btnClearInfo.FlatAppearance.BorderColor = SystemColors.Control;
            this._btnClearInfo.FlatAppearance.BorderSize = 0;
            this._btnClearInfo.FlatStyle = FlatStyle.Flat;
            this._btnClearInfo.Image = Properties.Resources.Delete;
            this._btnClearInfo.Location = new Point(801, 352);
            this._btnClearInfo.Name = "_btnClearInfo";
            this._btnClearInfo.Size = new Size(31, 24);
            this._btnClearInfo.TabIndex = 13;
            this._btnClearInfo.UseVisualStyleBackColor = true;
            this._btnClearInfo.Click += new EventHandler(this.BtnClearInfoClick);
            // 
            // tabFehler
            // 
            this.tabFehler.BackColor = Color.Transparent;
            this.tabFehler.Controls.Add(this._btnFindInError);
            this.tabFehler.Controls.Add(this._txtFindInError);
            this.tabFehler.Controls.Add(this.txtFehler);
            this.tabFehler.Controls.Add(this._btnSaveAsErrorLogfile);
            this.tabFehler.Controls.Add(this._btnClearError);
            this.tabFehler.Location = new Point(4, 22);
            this.tabFehler.Name = "tabFehler";
            this.tabFehler.Padding = new Padding(3);
            this.tabFehler.Size = new Size(838, 381);
            this.tabFehler.TabIndex = 0;
            this.tabFehler.Text = "Fehler";
            this.tabFehler.UseVisualStyleBackColor = true;
            // 
            // _btnFindInError
            // 
            this._btnFindInError.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnFindInError.AutoSize = true;
            this._btnFindInError.Enabled = false;
            this._btnFindInError.FlatAppearance.BorderColor = SystemColors.Control;
            this._btnFindInError.FlatAppearance.BorderSize = 0;
            this._btnFindInError.FlatStyle = FlatStyle.Flat;
            this._btnFindInError.Image = Properties.Resources.Find;
            this._btnFindInError.Location = new Point(727, 352);
            this._btnFindInError.Name = "_btnFindInError";
            this._btnFindInError.Size = new Size(31, 24);
            this._btnFindInError.TabIndex = 12;
            this._btnFindInError.UseVisualStyleBackColor = true;
            this._btnFindInError.Click += new EventHandler(this.BtnFindInErrorClick);
            // 
            // _txtFindInError
            // 
            this._txtFindInError.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._txtFindInError.Location = new Point(6, 355);
            this._txtFindInError.Name = "_txtFindInError";
            this._txtFindInError.Size = new Size(715, 20);
            this._txtFindInError.TabIndex = 11;
            this._txtFindInError.TextChanged += new EventHandler(this.TxtFindInErrorTextChanged);
            // 
            // txtFehler
            // 
            this.txtFehler.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFehler.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtFehler.Location = new Point(6, 6);
            this.txtFehler.Multiline = true;
            this.txtFehler.Name = "txtFehler";
            this.txtFehler.ScrollBars = ScrollBars.Both;
            this.txtFehler.Size = new Size(826, 341);
            this.txtFehler.TabIndex = 2;
            this.txtFehler.WordWrap = false;
            // 
            // _btnSaveAsErrorLogfile
            // 
            this._btnSaveAsErrorLogfile.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnSaveAsErrorLogfile.AutoSize = true;
            this._btnSaveAsErrorLogfile.FlatAppearance.BorderColor = SystemColors.Control;
            this._btnSaveAsErrorLogfile.FlatAppearance.BorderSize = 0;
            this._btnSaveAsErrorLogfile.FlatStyle = FlatStyle.Flat;
            this._btnSaveAsErrorLogfile.Image = Properties.Resources.save;
            this._btnSaveAsErrorLogfile.Location = new Point(764, 352);
            this._btnSaveAsErrorLogfile.Name = "_btnSaveAsErrorLogfile";
            this._btnSaveAsErrorLogfile.Size = new Size(31, 24);
            this._btnSaveAsErrorLogfile.TabIndex = 10;
            this._btnSaveAsErrorLogfile.UseVisualStyleBackColor = true;
            this._btnSaveAsErrorLogfile.Click += new EventHandler(this.BtnSaveAsErrorLogfileClick);
            // 
            // _btnClearError
            // 
            this._btnClearError.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnClearError.AutoSize = true;
            this._btnClearError.FlatAppearance.BorderColor = SystemColors.Control;
            this._btnClearError.FlatAppearance.BorderSize = 0;
            this._btnClearError.FlatStyle = FlatStyle.Flat;
            this._btnClearError.Image = Properties.Resources.Delete;
            this._btnClearError.Location = new Point(801, 352);
            this._btnClearError.Name = "_btnClearError";
            this._btnClearError.Size = new Size(31, 24);
            this._btnClearError.TabIndex = 9;
            this._btnClearError.UseVisualStyleBackColor = true;
            this._btnClearError.Click += new EventHandler(this.BtnClearErrorClick);
            // 
            // tabWarnings
            // 
            this.tabWarnings.BackColor = Color.Transparent;
            this.tabWarnings.Controls.Add(this._btnFindInWarning);
            this.tabWarnings.Controls.Add(this._txtFindInWarning);
            this.tabWarnings.Controls.Add(this.txtWarnungen);
            this.tabWarnings.Controls.Add(this._btnSaveAsWarningLogfile);
            this.tabWarnings.Controls.Add(this._btnClearWarning);
            this.tabWarnings.Location = new Point(4, 22);
            this.tabWarnings.Name = "tabWarnings";
            this.tabWarnings.Padding = new Padding(3);
            this.tabWarnings.Size = new Size(838, 381);
            this.tabWarnings.TabIndex = 1;
            this.tabWarnings.Text = "Warnungen";
            this.tabWarnings.UseVisualStyleBackColor = true;
            // 
            // _btnFindInWarning
            // 
            this._btnFindInWarning.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnFindInWarning.AutoSize = true;
            this._btnFindInWarning.Enabled = false;
            this._btnFindInWarning.FlatAppearance.BorderColor = SystemColors.Control;
            this._btnFindInWarning.FlatAppearance.BorderSize = 0;
            this._btnFindInWarning.FlatStyle = FlatStyle.Flat;
            this._btnFindInWarning.Image = Properties.Resources.Find;
            this._btnFindInWarning.Location = new Point(727, 352);
            this._btnFindInWarning.Name = "_btnFindInWarning";
            this._btnFindInWarning.Size = new Size(31, 24);
            this._btnFindInWarning.TabIndex = 16;
            this._btnFindInWarning.UseVisualStyleBackColor = true;
            this._btnFindInWarning.Click += new EventHandler(this.BtnFindInWarningClick);
            // 
            // _txtFindInWarning
            // 
            this._txtFindInWarning.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._txtFindInWarning.Location = new Point(6, 355);
            this._txtFindInWarning.Name = "_txtFindInWarning";
            this._txtFindInWarning.Size = new Size(715, 20);
            this._txtFindInWarning.TabIndex = 15;
            this._txtFindInWarning.TextChanged += new EventHandler(this.TxtFindInWarningTextChanged);
            // 
            // txtWarnungen
            // 
            this.txtWarnungen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtWarnungen.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtWarnungen.Location = new Point(6, 6);
            this.txtWarnungen.Multiline = true;
            this.txtWarnungen.Name = "txtWarnungen";
            this.txtWarnungen.ScrollBars = ScrollBars.Both;
            this.txtWarnungen.Size = new Size(826, 341);
            this.txtWarnungen.TabIndex = 2;
            this.txtWarnungen.WordWrap = false;
            // 
            // _btnSaveAsWarningLogfile
            // 
            this._btnSaveAsWarningLogfile.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnSaveAsWarningLogfile.AutoSize = true;
            this._btnSaveAsWarningLogfile.FlatAppearance.BorderColor = SystemColors.Control;
            this._btnSaveAsWarningLogfile.FlatAppearance.BorderSize = 0;
            this._btnSaveAsWarningLogfile.FlatStyle = FlatStyle.Flat;
            this._btnSaveAsWarningLogfile.Image = Properties.Resources.save;
            this._btnSaveAsWarningLogfile.Location = new Point(764, 352);
            this._btnSaveAsWarningLogfile.Name = "_btnSaveAsWarningLogfile";
            this._btnSaveAsWarningLogfile.Size = new Size(31, 24);
            this._btnSaveAsWarningLogfile.TabIndex = 14;
            this._btnSaveAsWarningLogfile.UseVisualStyleBackColor = true;
            this._btnSaveAsWarningLogfile.Click += new EventHandler(this.BtnSaveAsWarningLogfileClick);
            // 
            // _btnClearWarning
            // 
            this._btnClearWarning.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnClearWarning.AutoSize = true;
            this._btnClearWarning.FlatAppearance.BorderColor = SystemColors.Control;
            this._btnClearWarning.FlatAppearance.BorderSize = 0;
            this._btnClearWarning.FlatStyle = FlatStyle.Flat;
            this._btnClearWarning.Image = Properties.Resources.Delete;
            this._btnClearWarning.Location = new Point(801, 352);
            this._btnClearWarning.Name = "_btnClearWarning";
            this._btnClearWarning.Size = new Size(31, 24);
            this._btnClearWarning.TabIndex = 13;
            this._btnClearWarning.UseVisualStyleBackColor = true;
            this._btnClearWarning.Click += new EventHandler(this.BtnClearWarningClick);
            // 
            // tabDebug
            // 
            this.tabDebug.BackColor = Color.Transparent;
            this.tabDebug.Controls.Add(this._btnFindInDebug);
            this.tabDebug.Controls.Add(this._txtFindInDebug);
            this.tabDebug.Controls.Add(this.txtDebug);
            this.tabDebug.Controls.Add(this._btnSaveAsDebugLogfile);
            this.tabDebug.Controls.Add(this._btnClearDebug);
            this.tabDebug.Location = new Point(4, 22);
            this.tabDebug.Name = "tabDebug";
            this.tabDebug.Size = new Size(838, 381);
            this.tabDebug.TabIndex = 3;
            this.tabDebug.Text = "Technisches Protokoll";
            this.tabDebug.UseVisualStyleBackColor = true;
            // 
            // _btnFindInDebug
            // 
            this._btnFindInDebug.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnFindInDebug.AutoSize = true;
            this._btnFindInDebug.Enabled = false;
            this._btnFindInDebug.FlatAppearance.BorderColor = SystemColors.Control;
            this._btnFindInDebug.FlatAppearance.BorderSize = 0;
            this._btnFindInDebug.FlatStyle = FlatStyle.Flat;
            this._btnFindInDebug.Image = Properties.Resources.Find;
            this._btnFindInDebug.Location = new Point(727, 352);
            this._btnFindInDebug.Name = "_btnFindInDebug";
            this._btnFindInDebug.Size = new Size(31, 24);
            this._btnFindInDebug.TabIndex = 20;
            this._btnFindInDebug.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._btnFindInDebug.UseVisualStyleBackColor = true;
            this._btnFindInDebug.Click += new EventHandler(this.BtnFindInDebugClick);
            // 
            // _txtFindInDebug
            // 
            this._txtFindInDebug.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._txtFindInDebug.Location = new Point(6, 355);
            this._txtFindInDebug.Name = "_txtFindInDebug";
            this._txtFindInDebug.Size = new Size(715, 20);
            this._txtFindInDebug.TabIndex = 19;
            this._txtFindInDebug.TextChanged += new EventHandler(this.TxtFindInDebugTextChanged);
            // 
            // txtDebug
            // 
            this.txtDebug.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDebug.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtDebug.Location = new Point(6, 6);
            this.txtDebug.Multiline = true;
            this.txtDebug.Name = "txtDebug";
            this.txtDebug.ScrollBars = ScrollBars.Both;
            this.txtDebug.Size = new Size(826, 341);
            this.txtDebug.TabIndex = 2;
            this.txtDebug.WordWrap = false;
            // 
            // _btnSaveAsDebugLogfile
            // 
            this._btnSaveAsDebugLogfile.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnSaveAsDebugLogfile.AutoSize = true;
            this._btnSaveAsDebugLogfile.FlatAppearance.BorderColor = SystemColors.Control;
            this._btnSaveAsDebugLogfile.FlatAppearance.BorderSize = 0;
            this._btnSaveAsDebugLogfile.FlatStyle = FlatStyle.Flat;
            this._btnSaveAsDebugLogfile.Image = Properties.Resources.save;
            this._btnSaveAsDebugLogfile.Location = new Point(764, 352);
            this._btnSaveAsDebugLogfile.Name = "_btnSaveAsDebugLogfile";
            this._btnSaveAsDebugLogfile.Size = new Size(31, 24);
            this._btnSaveAsDebugLogfile.TabIndex = 18;
            this._btnSaveAsDebugLogfile.UseVisualStyleBackColor = true;
            this._btnSaveAsDebugLogfile.Click += new EventHandler(this.BtnSaveAsDebugLogfileClick);
            // 
            // _btnClearDebug
            // 
            this._btnClearDebug.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnClearDebug.AutoSize = true;
            this._btnClearDebug.FlatAppearance.BorderColor = SystemColors.Control;
            this._btnClearDebug.FlatAppearance.BorderSize = 0;
            this._btnClearDebug.FlatStyle = FlatStyle.Flat;
            this._btnClearDebug.Image = Properties.Resources.Delete;
            this._btnClearDebug.Location = new Point(801, 352);
            this._btnClearDebug.Name = "_btnClearDebug";
            this._btnClearDebug.Size = new Size(31, 24);
            this._btnClearDebug.TabIndex = 17;
            this._btnClearDebug.UseVisualStyleBackColor = true;
            this._btnClearDebug.Click += new EventHandler(this.BtnClearDebugClick);
            // 
            // tabPageSupport
            // 
            this.tabPageSupport.BackColor = Color.Transparent;
            this.tabPageSupport.Controls.Add(this.tabControlDiagnoseDatenSenden);
            this.tabPageSupport.Location = new Point(4, 22);
            this.tabPageSupport.Name = "tabPageSupport";
            this.tabPageSupport.Padding = new Padding(10);
            this.tabPageSupport.Size = new Size(838, 381);
            this.tabPageSupport.TabIndex = 6;
            this.tabPageSupport.Text = "mivenia Support";
            this.tabPageSupport.UseVisualStyleBackColor = true;
            // 
            // tabControlDiagnoseDatenSenden
            // 
            this.tabControlDiagnoseDatenSenden.Controls.Add(this.tabPageKontakt);
            this.tabControlDiagnoseDatenSenden.Controls.Add(this.tabPageErrorDescription);
            this.tabControlDiagnoseDatenSenden.Controls.Add(this.tabPageDiagnoseData);
            this.tabControlDiagnoseDatenSenden.Dock = DockStyle.Fill;
            this.tabControlDiagnoseDatenSenden.Location = new Point(10, 10);
            this.tabControlDiagnoseDatenSenden.Name = "tabControlDiagnoseDatenSenden";
            this.tabControlDiagnoseDatenSenden.SelectedIndex = 0;
            this.tabControlDiagnoseDatenSenden.Size = new Size(818, 361);
            this.tabControlDiagnoseDatenSenden.TabIndex = 15;
            // 
            // tabPageKontakt
            // 
            this.tabPageKontakt.BackColor = Color.Transparent;
            this.tabPageKontakt.Controls.Add(this.groupBox2);
            this.tabPageKontakt.Location = new Point(4, 22);
            this.tabPageKontakt.Name = "tabPageKontakt";
            this.tabPageKontakt.Padding = new Padding(10);
            this.tabPageKontakt.Size = new Size(810, 335);
            this.tabPageKontakt.TabIndex = 2;
            this.tabPageKontakt.Text = "Kontaktdaten";
            this.tabPageKontakt.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkContactAllowed);
            this.groupBox2.Controls.Add(this.txtEmail);
            this.groupBox2.Controls.Add(this.txtName);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Dock = DockStyle.Fill;
            this.groupBox2.Location = new Point(10, 10);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(790, 315);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Ihre Kontaktdaten ";
            // 
            // chkContactAllowed
            // 
            this.chkContactAllowed.AutoSize = true;
            this.chkContactAllowed.Checked = true;
            this.chkContactAllowed.CheckState = CheckState.Checked;
            this.chkContactAllowed.Location = new Point(114, 71);
            this.chkContactAllowed.Name = "chkContactAllowed";
            this.chkContactAllowed.Size = new Size(233, 17);
            this.chkContactAllowed.TabIndex = 11;
            this.chkContactAllowed.Text = "Bei Rückfragen und Korrekturen informieren";
            this.chkContactAllowed.UseVisualStyleBackColor = true;
            // 
            // txtEmail
            // 
            this.txtEmail.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtEmail.Location = new Point(114, 45);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new Size(662, 20);
            this.txtEmail.TabIndex = 10;
            // 
            // txtName
            // 
            this.txtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtName.Location = new Point(114, 19);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(662, 20);
            this.txtName.TabIndex = 9;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(6, 48);
            this.label2.Name = "label2";
            this.label2.Size = new Size(90, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Ihre Emailadresse";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(7, 22);
            this.label1.Name = "label1";
            this.label1.Size = new Size(50, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Ihr Name";
            // 
            // tabPageErrorDescription
            // 
            this.tabPageErrorDescription.BackColor = Color.Transparent;
            this.tabPageErrorDescription.Controls.Add(this.tableLayoutPanel2);
            this.tabPageErrorDescription.Location = new Point(4, 22);
            this.tabPageErrorDescription.Name = "tabPageErrorDescription";
            this.tabPageErrorDescription.Padding = new Padding(3);
            this.tabPageErrorDescription.Size = new Size(810, 335);
            this.tabPageErrorDescription.TabIndex = 1;
            this.tabPageErrorDescription.Text = "Fehlerbeschreibung";
            this.tabPageErrorDescription.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = Color.Transparent;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.chkReproducable, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.label4, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.txtErwarteterAblauf, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.txtHinweiseZumFehler, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Padding = new Padding(10);
            this.tableLayoutPanel2.RowCount = 5;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50.19659F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 49.80341F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new Size(804, 329);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // chkReproducable
            // 
            this.chkReproducable.AutoSize = true;
            this.chkReproducable.Location = new Point(13, 301);
            this.chkReproducable.Name = "chkReproducable";
            this.chkReproducable.Size = new Size(138, 15);
            this.chkReproducable.TabIndex = 15;
            this.chkReproducable.Text = "Fehler ist reproduzierbar";
            this.chkReproducable.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label4.Location = new Point(13, 10);
            this.label4.Name = "label4";
            this.label4.Size = new Size(778, 15);
            this.label4.TabIndex = 10;
            this.label4.Text = "Beobachtetes, fehlerhaftes Programmverhalten: Bitte  beschreiben Sie, was falsch verlief";
            this.label4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtErwarteterAblauf
            // 
            this.txtErwarteterAblauf.Dock = DockStyle.Fill;
            this.txtErwarteterAblauf.Location = new Point(13, 177);
            this.txtErwarteterAblauf.Multiline = true;
            this.txtErwarteterAblauf.Name = "txtErwarteterAblauf";
            this.txtErwarteterAblauf.Size = new Size(778, 118);
            this.txtErwarteterAblauf.TabIndex = 11;
            // 
            // txtHinweiseZumFehler
            // 
            this.txtHinweiseZumFehler.Dock = DockStyle.Fill;
            this.txtHinweiseZumFehler.Location = new Point(13, 33);
            this.txtHinweiseZumFehler.Multiline = true;
            this.txtHinweiseZumFehler.Name = "txtHinweiseZumFehler";
            this.txtHinweiseZumFehler.Size = new Size(778, 118);
            this.txtHinweiseZumFehler.TabIndex = 9;
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label3.Location = new Point(13, 154);
            this.label3.Name = "label3";
            this.label3.Size = new Size(778, 15);
            this.label3.TabIndex = 10;
            this.label3.Text = "Erwartetes Programmverhalten";
            this.label3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tabPageDiagnoseData
            // 
            this.tabPageDiagnoseData.BackColor = Color.Transparent;
            this.tabPageDiagnoseData.Controls.Add(this.tableLayoutPanel3);
            this.tabPageDiagnoseData.Location = new Point(4, 22);
            this.tabPageDiagnoseData.Name = "tabPageDiagnoseData";
            this.tabPageDiagnoseData.Padding = new Padding(3);
            this.tabPageDiagnoseData.Size = new Size(810, 335);
            this.tabPageDiagnoseData.TabIndex = 0;
            this.tabPageDiagnoseData.Text = "Diagnosedaten";
            this.tabPageDiagnoseData.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel5, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.txtDiagnosedaten, 0, 0);
            this.tableLayoutPanel3.Dock = DockStyle.Fill;
            this.tableLayoutPanel3.Location = new Point(3, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanel3.Size = new Size(804, 329);
            this.tableLayoutPanel3.TabIndex = 11;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 64.26735F));
            this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35.73265F));
            this.tableLayoutPanel5.Controls.Add(this.label5, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.btnSendData, 1, 0);
            this.tableLayoutPanel5.Dock = DockStyle.Fill;
            this.tableLayoutPanel5.Location = new Point(3, 292);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 1;
            this.tableLayoutPanel5.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel5.Size = new Size(798, 34);
            this.tableLayoutPanel5.TabIndex = 10;
            // 
            // label5
            // 
            this.label5.Dock = DockStyle.Fill;
            this.label5.Location = new Point(3, 0);
            this.label5.Name = "label5";
            this.label5.Size = new Size(506, 34);
            this.label5.TabIndex = 9;
            this.label5.Text = "Die Diagnosedaten wurden im Progrmmlauf ermittelt. Diese werden zusammen mit Ihren Angaben an mivenia gesendet.";
            // 
            // btnSendData
            // 
            this.btnSendData.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSendData.Location = new Point(537, 8);
            this.btnSendData.Name = "btnSendData";
            this.btnSendData.Size = new Size(258, 23);
            this.btnSendData.TabIndex = 10;
            this.btnSendData.Text = "Diagnosedaten an mivenia senden";
            this.btnSendData.UseVisualStyleBackColor = true;
            this.btnSendData.Click += new EventHandler(this.BtnSendDataClick);
            // 
            // txtDiagnosedaten
            // 
            this.txtDiagnosedaten.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDiagnosedaten.BackColor = SystemColors.Control;
            this.txtDiagnosedaten.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtDiagnosedaten.Location = new Point(3, 3);
            this.txtDiagnosedaten.Multiline = true;
            this.txtDiagnosedaten.Name = "txtDiagnosedaten";
            this.txtDiagnosedaten.ReadOnly = true;
            this.txtDiagnosedaten.ScrollBars = ScrollBars.Both;
            this.txtDiagnosedaten.Size = new Size(798, 283);
            this.txtDiagnosedaten.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(777, 425);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(81, 23);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "Schließen";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // DlgDiagnose
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(870, 460);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this._tabControlDiagnose);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgDiagnose";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "mivenia Query - Diagnose";
            this.Load += new EventHandler(this.DlgDiagnoseLoad);
            this._tabControlDiagnose.ResumeLayout(false);
            this.iconWarningTracingSize.ResumeLayout(false);
            this._frameDiagnoseEinstellungen.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this._frameInfoDiagnoseLevel.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            ((ISupportInitialize)(this.IconWarningOnSize)).EndInit();
            ((ISupportInitialize)(this.IconErrorOnSize)).EndInit();
            ((ISupportInitialize)(this.IconOKOnSize)).EndInit();
            this._frameKlassenstruktur.ResumeLayout(false);
            this._frameDiagnoseLevel.ResumeLayout(false);
            this._frameDiagnoseLevel.PerformLayout();
            this.tabInfos.ResumeLayout(false);
            this.tabInfos.PerformLayout();
            this.tabFehler.ResumeLayout(false);
            this.tabFehler.PerformLayout();
            this.tabWarnings.ResumeLayout(false);
            this.tabWarnings.PerformLayout();
            this.tabDebug.ResumeLayout(false);
            this.tabDebug.PerformLayout();
            this.tabPageSupport.ResumeLayout(false);
            this.tabControlDiagnoseDatenSenden.ResumeLayout(false);
            this.tabPageKontakt.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabPageErrorDescription.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tabPageDiagnoseData.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Runs on every close, whether by the close button or by Escape, so level changes made in
        /// the tree are saved to LogManager's storage before the form goes away.
        /// </summary>
        private static void DlgDiagnoseClosing(object sender, CancelEventArgs e)
        {
            LogManager.StoreLogSettings();
        }

        private void DlgDiagnoseKeyDown(object sender, KeyEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Only Escape is handled; every other key passes through to the focused control
                // unchanged.
                if (e.KeyCode == Keys.Escape)
                {
                    Close();
                }
            }
        }

        ///<summary>
        /// callback when form is loaded, shows logifles and initializes the treeview of namespace/classes
        ///</summary>
        ///
        private void DlgDiagnoseLoad(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Tooltips are applied before any data is loaded, because the online-state handler
                // later overwrites the send button's tooltip.
                ApplyToolTips();
                // The stored email and name prefill the contact tab. A missing registry value
                // yields null, which the text box shows as empty.
                txtEmail.Text = EmailAddressUser;
                txtName.Text = UserName;

                // Each tab shows a snapshot of its file taken now; later log writes only appear
                // after a clear, or after the report is rebuilt on the diagnose sub-tab.
                ShowDebugFile(_pathDebug, txtDebug);
                ShowDebugFile(_pathError, txtFehler);
                ShowDebugFile(_pathWarning, txtWarnungen);
                ShowDebugFile(_pathInfo, txtInfos);

                // Only classes whose namespace starts with this prefix are placed in the tree, so
                // every tree path begins with the prefix's own segments.
                IEnumerable<string> allClasses = GetAllClasses("com.mivenia");

                foreach (string cls in allClasses)
                    AddToNamespaceTree(cls, treeView1.Nodes);

                // The button text set in the designer is the online wording; it only changes when
                // this event reports a new state.
                _networkConnectionAvailability.OnlineStateChangedEvent += _networkConnectionAvailability_OnlineStateChangedEvent;

                // Icons must be assigned after the whole tree is built, since
                // DecorateNamespaceTree walks the existing nodes and assigns nothing to nodes
                // added later.
                DecorateNamespaceTree(treeView1.Nodes);

                // Setting Checked can raise ChkTracingCheckedChanged, which writes the same value
                // back to LogManager and fills the label; the next two lines fill it again so the
                // label is correct even when no event fires.
                _chkTracing.Checked = LogManager.IsTraceEnabled;
                string trace = _chkTracing.Checked ? "eingeschaltet." : "ausgeschaltet.";
                _lblInfoDiagnose.Text = "Tracing ist aktuell " + trace + Environment.NewLine + Environment.NewLine + _infoOnTracing;

                // Fills the size label and picks one of the three size icons.
                ShowLogfileSizes();
            }
        }

        /// <summary>
        /// Only updates the send button's wording and tooltip. BtnSendDataClick reads IsOnline
        /// again at click time to decide between uploading and saving.
        /// </summary>
        private void _networkConnectionAvailability_OnlineStateChangedEvent(bool bIsOnline)
        {
            using (LogManager.GetTracer(Logger))
            {
                Logger.Info("Network connection state switched to isonline = " + bIsOnline);

                if (bIsOnline)
                {
                    _formToolTip.SetToolTip(btnSendData, "Die eingegebenen und ermittelten Diagnosedaten an den mivenia Support senden.");
                    btnSendData.Text = "Diagnosedaten an mivenia senden";
                }
                else
                {
                    _formToolTip.SetToolTip(btnSendData, "Es besteht keine Internetverbindung." + Environment.NewLine + "Die eingegebenen und ermittelten Diagnosedaten " +
                                                                         "in einer Zip-Datei speichern, um sie später zu versenden.");
                    btnSendData.Text = "Diagnosedaten in ZIP Datei speichern";
                }
            }
        }

        /// <summary>
        /// The two flags are passed by reference through all five calls, so after the last call
        /// they hold whatever GetFileSize has set across every file. The icon choice below shows
        /// exactly one icon: error when huge is set, warning when only size is set, and info when
        /// neither is set.
        /// </summary>
        private void ShowLogfileSizes()
        {
            using (LogManager.GetTracer(Logger))
            {
                var size = false;
                var huge = false;

                // The five sizes are only used for the label text, where each is printed followed
                // by MB.
                LogManager.GetFileSize(LogManager.Logfiles.Information, out long infoFileSize, ref size, ref huge);
                LogManager.GetFileSize(LogManager.Logfiles.Error, out long errorFileSize, ref size, ref huge);
                LogManager.GetFileSize(LogManager.Logfiles.Warning, out long warnFileSize, ref size, ref huge);
                LogManager.GetFileSize(LogManager.Logfiles.Trace, out long traceFileSize, ref size, ref huge);
                LogManager.GetFileSize(LogManager.Logfiles.MiveniaTrace, out long miveniaTraceFileSize, ref size, ref huge);

                IconWarningOnSize.Visible = size && !huge;
                IconErrorOnSize.Visible = huge;
                IconOKOnSize.Visible = !size && !huge;

                lblInfoOnTracingSizes.Text = "Dateigrößen: " +
                                             "Informationen " + infoFileSize + " MB, " +
                                             "Fehler " + errorFileSize + " MB, " +
                                             "Warnungen " + warnFileSize + " MB, " +
                                             "technisches Protokoll " + traceFileSize + " MB, " +
                                             "mivenia Diagnose " + miveniaTraceFileSize + " MB";
            }
        }

        private void TabControlDiagnoseDatenSendenSelectedIndexChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Index 2 is the diagnose-data sub-tab, the third one added to the sub-tab control
                // after contact and error description.
                if (tabControlDiagnoseDatenSenden.SelectedIndex == 2)
                {
                    // Reading all logs and the registry can take a moment, so the form shows a
                    // wait cursor and is suspended until the text is built.
                    using (Suspender.ShowSandTimerAndSuspend(this))
                    {
                        txtDiagnosedaten.Text = ErmittleDiagnoseDaten();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the plain-text report shown on the diagnose-data sub-tab and later zipped for
        /// sending. It reloads all four log tabs first, so the report holds the current file
        /// contents and not the snapshot taken at load.
        /// </summary>
        private string ErmittleDiagnoseDaten()
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowDebugFile(_pathDebug, txtDebug);
                ShowDebugFile(_pathError, txtFehler);
                ShowDebugFile(_pathWarning, txtWarnungen);
                ShowDebugFile(_pathInfo, txtInfos);

                var sb = new StringBuilder();
                // Header with the current date and time in short local formats, and the executing
                // assembly's full display name.
                sb.Append("mivenia Programm Diagnose" + Environment.NewLine + "------------------------" + Environment.NewLine);
                sb.Append("Datum         : " + DateTime.Now.ToShortDateString() + Environment.NewLine);
                sb.Append("Uhrzeit       : " + DateTime.Now.ToShortTimeString() + Environment.NewLine);
                sb.Append("Programm-Modul: " + Assembly.GetExecutingAssembly().GetName(false) + " 32 Bit" + Environment.NewLine);

                sb.Append("Gesendet von  : ");
                // Empty name and email fields are reported as a fixed placeholder instead of a
                // blank line.
                sb.Append(!string.IsNullOrEmpty(txtName.Text) ? txtName.Text + Environment.NewLine : "keine Angabe" + Environment.NewLine);

                sb.Append("Email         : ");
                sb.Append(!string.IsNullOrEmpty(txtEmail.Text) ? txtEmail.Text + Environment.NewLine : "keine Angabe" + Environment.NewLine);

                sb.Append(chkContactAllowed.Checked ? "Kontakt       : erlaubt" + Environment.NewLine : "Kontakt       : nicht erlaubt" + Environment.NewLine);
                sb.Append(_chkTracing.Checked ? "Tracing       : aktiviert." + Environment.NewLine : "Tracing       : deaktiviert." + Environment.NewLine);
                sb.Append(chkReproducable.Checked ? "Reproduzier   : Ja" + Environment.NewLine + Environment.NewLine : "Reproduzier   : Nein" + Environment.NewLine + Environment.NewLine);

                // Each free-text and log section follows one pattern: a heading, an underline,
                // then either the text or a fixed placeholder when it is empty, and a blank line
                // after it.
                sb.Append(string.IsNullOrEmpty(txtHinweiseZumFehler.Text)
                    ? "Fehlerbeschreibung:" + Environment.NewLine + "-------------------" + Environment.NewLine + "keine Angaben." + Environment.NewLine + Environment.NewLine
                    : ("Fehlerbeschreibung:" + Environment.NewLine + "-------------------" + Environment.NewLine + txtHinweiseZumFehler.Text + Environment.NewLine + Environment.NewLine));

                sb.Append(string.IsNullOrEmpty(txtErwarteterAblauf.Text)
                    ? "Erwarteter Ablauf:" + Environment.NewLine + "------------------" + Environment.NewLine + "keine Angaben." + Environment.NewLine + Environment.NewLine
                    : ("Erwarteter Ablauf:" + Environment.NewLine + "------------------" + Environment.NewLine + txtErwarteterAblauf.Text + Environment.NewLine + Environment.NewLine));

                sb.Append(string.IsNullOrEmpty(txtFehler.Text)
                    ? "Fehlerprotokoll:" + Environment.NewLine + "----------------" + Environment.NewLine + "Keine Fehler." + Environment.NewLine + Environment.NewLine
                    : ("Fehlerprotokoll: " + Environment.NewLine + "----------------" + Environment.NewLine + txtFehler.Text + Environment.NewLine + Environment.NewLine));

                sb.Append(string.IsNullOrEmpty(txtWarnungen.Text)
                    ? "Warnungsprotokoll:" + Environment.NewLine + "------------------" + Environment.NewLine + "Keine Warnungen." + Environment.NewLine + Environment.NewLine
                    : ("Warnungsprotokoll:" + Environment.NewLine + "------------------" + Environment.NewLine + txtWarnungen.Text + Environment.NewLine + Environment.NewLine));

                sb.Append(string.IsNullOrEmpty(txtInfos.Text)
                    ? "Infoprotokoll:" + Environment.NewLine + "--------------" + Environment.NewLine + "Keine Informationen." + Environment.NewLine + Environment.NewLine
                    : ("Infoprotokoll:" + Environment.NewLine + "--------------" + Environment.NewLine + txtInfos.Text + Environment.NewLine + Environment.NewLine));

                sb.Append(string.IsNullOrEmpty(txtDebug.Text)
                    ? "Technisches Protokoll:" + Environment.NewLine + "----------------------" + Environment.NewLine + "Keine Informationen." + Environment.NewLine + Environment.NewLine
                    : ("Technisches Protokoll:" + Environment.NewLine + "----------------------" + Environment.NewLine + txtDebug.Text + Environment.NewLine + Environment.NewLine));

                // The registry settings dump closes the report.
                sb.Append("mivenia Settings:" + Environment.NewLine + "----------------" + Environment.NewLine);
                sb.Append(MiveniaSettings());

                return sb.ToString();
            }
        }
        /// <summary>
        /// Lists every value under the settings registry key as "name: value" lines. A missing key
        /// produces only the trailing blank line.
        /// </summary>
        private static string MiveniaSettings()
        {
            using (LogManager.GetTracer(Logger))
            {
                var sb = new StringBuilder();
                try
                {
                    // The key is opened with write access even though it is only read here.
                    using (RegistryKey masterkey = Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true))
                    {
                        if (masterkey != null)
                        {
                            string[] result = masterkey.GetValueNames();

                            // Each value is cast to string. A value of another registry type, such
                            // as a number, makes the cast throw, and the catch below then records
                            // one problem line and stops listing the remaining values.
                            foreach (string entry in result)
                                sb.AppendLine(entry + ": " + (string)masterkey.GetValue(entry));
                        }
                    }
                }
                catch (Exception ex1)
                {
                    // Any failure is written into the report text instead of being raised, so
                    // building the report still succeeds.
                    sb.AppendLine("Problem beim Ermitteln: " + ex1.Message);
                }

                sb.AppendLine();

                return sb.ToString();
            }
        }

        ///<summary>
        /// initializes the tool tips for all items
        ///</summary>
        ///
        private void ApplyToolTips()
        {
            using (LogManager.GetTracer(Logger))
            {
                // ShowAlways keeps tooltips working even when the dialog is not the active window.
                _formToolTip.ShowAlways = true;

                _formToolTip.SetToolTip(btnSendToSupport, "Diagnosedaten an den mivenia Support senden");

                _formToolTip.SetToolTip(btnClearAll, "Alle Programmprotokolle löschen");
                _formToolTip.SetToolTip(_chkTracing, "Protokollierung für den aktuellen Programmverlauf ändern.");
                _formToolTip.SetToolTip(_cbLevels, "Protokollierung für gewählte Programmteile ändern.");

                _formToolTip.SetToolTip(_btnFindInInfo, "Angegebenen Text im Info-Protokoll finden.");
                _formToolTip.SetToolTip(_btnFindInWarning, "Angegebenen Text im Warnungs-Protokoll finden.");
                _formToolTip.SetToolTip(_btnFindInError, "Angegebenen Text im Fehler-Protokoll finden.");
                _formToolTip.SetToolTip(_btnFindInDebug, "Angegebenen Text im technischen Protokoll finden.");

                _formToolTip.SetToolTip(_btnSaveAsInfoLogfile, "Das Info-Protokoll in einer frei wählbaren Datei speichern.");
                _formToolTip.SetToolTip(_btnSaveAsErrorLogfile, "Das Fehler-Protokoll in einer frei wählbaren Datei speichern.");
                _formToolTip.SetToolTip(_btnSaveAsDebugLogfile, "Das technische Protokoll in einer frei wählbaren Datei speichern.");
                _formToolTip.SetToolTip(_btnSaveAsWarningLogfile, "Das Warnungs-Protokoll in einer frei wählbaren Datei speichern.");

                _formToolTip.SetToolTip(_btnClearDebug, "Das technische Protokoll leeren.");
                _formToolTip.SetToolTip(_btnClearInfo, "Das Info-Protokoll leeren.");
                _formToolTip.SetToolTip(_btnClearWarning, "Das Warnungs-Protokoll leeren.");
                _formToolTip.SetToolTip(_btnClearError, "Das Fehler-Protokoll leeren.");

                _formToolTip.SetToolTip(_txtFindInWarning, "Geben Sie hier einen Text ein, den Sie im Protokoll finden möchten.");
                _formToolTip.SetToolTip(_txtFindInError, "Geben Sie hier einen Text ein, den Sie im Protokoll finden möchten.");
                _formToolTip.SetToolTip(_txtFindInInfo, "Geben Sie hier einen Text ein, den Sie im Protokoll finden möchten.");
                _formToolTip.SetToolTip(_txtFindInDebug, "Geben Sie hier einen Text ein, den Sie im Protokoll finden möchten.");
            }
        }

        ///<summary>
        /// Display the content of a logfile to the given destination textbox
        ///</summary>
        ///
        private static void ShowDebugFile(string pathFile, TextBox destination)
        {
            // Replaces the whole text box content; any caret position or search selection in that
            // box is lost.
            using (LogManager.GetTracer(Logger))
            {
                destination.Text = ReadTextFile(pathFile);
            }
        }

        ///<summary>
        /// read the content of a logifle and return it as string
        ///</summary>
        ///<param name="pathFile">complete path to the logfile (.log file) to read</param>
        ///<return>complete logfile as String</return>
        ///
        private static string ReadTextFile(string pathFile)
        {
            // A missing log file shows as an empty tab, and the report then falls back to its
            // placeholder text for that section.
            if (File.Exists(pathFile))
            {
                // FileShare.ReadWrite lets the file be read while the logger still holds it open
                // for writing. The StreamReader closes this stream when it is disposed.
                var fs = new FileStream(pathFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                // Read with the system default ANSI code page, the same encoding ZipContentToFile
                // uses when writing the report text.
                using (var sr = new StreamReader(fs, Encoding.Default))
                {
                    return sr.ReadToEnd();
                }
            }
            return "";
        }

        ///<summary>
        /// In the given txtbox it searches and hilights a text from its current position
        ///</summary>
        ///<param name="textToFind">Text which should be found</param>
        ///<param name="txtBox">Text box where the search should be done</param>
        ///
        private static void FindTextInTextBox(string textToFind, TextBox txtBox)
        {
            // Searches forward from the end of the current selection and wraps to the start once.
            // For "abcabc" and "abc", the first click selects 0 to 3, the second searches from 3
            // and selects 3 to 6, and the third finds nothing after 6, wraps, and selects 0 to 3
            // again.
            using (LogManager.GetTracer(Logger))
            {
                // Keeps the highlight visible while focus stays on the find button instead of the
                // text box.
                txtBox.HideSelection = false;

                // Ordinal search is case-sensitive, so "error" does not match "Error".
                int index = txtBox.Text.IndexOf(textToFind, txtBox.SelectionStart + txtBox.SelectionLength, StringComparison.Ordinal);

                if (index >= 0)
                {
                    txtBox.SelectionStart = index;
                    txtBox.SelectionLength = textToFind.Length;
                }
                else
                {
                    index = txtBox.Text.IndexOf(textToFind, StringComparison.Ordinal);

                    if (index >= 0)
                    {
                        txtBox.SelectionStart = index;
                        txtBox.SelectionLength = textToFind.Length;
                    }
                    else
                    {
                        // No match anywhere resets the caret to the start before the message box
                        // is shown.
                        txtBox.SelectionStart = txtBox.SelectionLength = 0;
                        Logger.Info("Text nicht gefunden.");
                        MessageBox.Show("Text '" + textToFind + "' nicht gefunden.", "Suche im Text", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                // Scrolls the text box so the new selection, or the start of the text, is in view.
                txtBox.ScrollToCaret();
            }
        }

        /// <summary>
        /// The four delete helpers share one order: LogManager clears the file, an info line is
        /// logged, and the matching tab is reloaded from disk so it shows the result.
        /// </summary>
        private void DeleteErrorLogfile()
        {
            using (LogManager.GetTracer(Logger))
            {
                LogManager.ClearError();
                Logger.Info("Error-Logfile cleared successfully.");
                ShowDebugFile(_pathError, txtFehler);
            }
        }

        private void DeleteWarningLogfile()
        {
            using (LogManager.GetTracer(Logger))
            {
                LogManager.ClearWarning();
                Logger.Info("Warning-Logfile cleared successfully.");
                ShowDebugFile(_pathWarning, txtWarnungen);
            }
        }

        private void DeleteInfoLogfile()
        {
            using (LogManager.GetTracer(Logger))
            {
                LogManager.ClearInfo();
                Logger.Info("Info-Logfile cleared successfully.");
                ShowDebugFile(_pathInfo, txtInfos);
            }
        }

        private void DeleteTracingLogfile()
        {
            using (LogManager.GetTracer(Logger))
            {
                LogManager.ClearDebug();
                Logger.Info("Debug-Logfile (Tracing) cleared successfully.");
                ShowDebugFile(_pathDebug, txtDebug);
            }
        }

        private void TxtFindInErrorTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The find button is only enabled for non-empty text, so FindTextInTextBox never
                // runs with an empty search string. The other three handlers below follow the same
                // rule.
                _btnFindInError.Enabled = _txtFindInError.Text.Length > 0;
            }
        }

        private void TxtFindInWarningTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _btnFindInWarning.Enabled = _txtFindInWarning.Text.Length > 0;
            }
        }

        private void TxtFindInInfoTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _btnFindInInfo.Enabled = _txtFindInInfo.Text.Length > 0;
            }
        }

        private void TxtFindInDebugTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _btnFindInDebug.Enabled = _txtFindInDebug.Text.Length > 0;
            }
        }

        private void BtnFindInErrorClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                FindTextInTextBox(_txtFindInError.Text, txtFehler);
            }
        }

        private void BtnFindInWarningClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                FindTextInTextBox(_txtFindInWarning.Text, txtWarnungen);
            }
        }

        private void BtnFindInInfoClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                FindTextInTextBox(_txtFindInInfo.Text, txtInfos);
            }
        }

        private void BtnFindInDebugClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                FindTextInTextBox(_txtFindInDebug.Text, txtDebug);
            }
        }

        private void BtnSaveAsErrorLogfileClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Cancelling the folder dialog does nothing. Copying into the chosen folder is
                // left to LogManager, and the four save handlers follow this same pattern.
                if (_folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    LogManager.SaveError(_folderBrowserDialog.SelectedPath);
                    Logger.Info("Error-Logfile successfully saved to " + _folderBrowserDialog.SelectedPath);
                }
            }
        }

        private void BtnSaveAsWarningLogfileClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    LogManager.SaveWarning(_folderBrowserDialog.SelectedPath);
                    Logger.Info("Warning-Logfile successfully saved to " + _folderBrowserDialog.SelectedPath);
                }
            }
        }

        private void BtnSaveAsInfoLogfileClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    LogManager.SaveInfo(_folderBrowserDialog.SelectedPath);
                    Logger.Info("Info-Logfile successfully saved to " + _folderBrowserDialog.SelectedPath);
                }
            }
        }

        private void BtnSaveAsDebugLogfileClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    LogManager.SaveDebug(_folderBrowserDialog.SelectedPath);
                    Logger.Info("Debug-Logfile successfully saved to " + _folderBrowserDialog.SelectedPath);
                }
            }
        }

        private void BtnClearErrorClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                DeleteErrorLogfile();
            }
        }

        private void BtnClearWarningClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                DeleteWarningLogfile();
            }
        }

        private void BtnClearDebugClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                DeleteTracingLogfile();
            }
        }

        private void CbLevelsSelectedIndexChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // "..." is the label's placeholder until a tree node is selected; level changes
                // are ignored before that.
                if ((_cbLevels.SelectedItem != null) && _txtSelectedClass.Text != "...")
                {
                    // The selected node's dotted path is used as the logger name, so setting a
                    // level on a namespace node also covers the classes below it unless they have
                    // their own level.
                    LogManager.ConfigureLogger(_txtSelectedClass.Text, _cbLevels.SelectedItem.ToString());
                    // The whole tree is redrawn because the new level can change the icons of
                    // every node below the one that was changed.
                    DecorateNamespaceTree(treeView1.Nodes);
                    // The chosen item is upper-cased before the lookup, so the empty combo entry
                    // falls through to the text for "no explicit level".
                    _lblInfoText.Text = GetInfoString(_cbLevels.SelectedItem.ToString().ToUpper());
                }
            }
        }

        private void TreeView1AfterSelect(object sender, TreeViewEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The label doubles as the logger name used by CbLevelsSelectedIndexChanged, so it
                // holds the full dotted path and not just the node text.
                _txtSelectedClass.Text = TreeNodePath(treeView1.SelectedNode);

                // The node's current icon, not a new LogManager query, decides the level shown;
                // this only matches the real level after DecorateNamespaceTree has run for the
                // node.
                switch (treeView1.SelectedNode.SelectedImageIndex)
                {
                    case (int)DiagnoseIcon.DebugIcon:
                        // Setting the combo box text can raise its SelectedIndexChanged handler,
                        // which then writes this same level back through ConfigureLogger for the
                        // path just selected.
                        _cbLevels.Text = "DEBUG";
                        break;
                    case (int)DiagnoseIcon.InfoIcon:
                        _cbLevels.Text = "INFO";
                        break;
                    case (int)DiagnoseIcon.WarningIcon:
                        _cbLevels.Text = "WARN";
                        break;
                    case (int)DiagnoseIcon.ErrorIcon:
                        _cbLevels.Text = "ERROR";
                        break;

                    default:
                        // The folder and document icons, and any other index, map to the empty
                        // combo entry.
                        _cbLevels.Text = "";
                        break;
                }
            }
        }

        /// <summary>
        /// Walks up to the root and prefixes each parent's text with a dot; a node C under b under
        /// a gives "a.b.C", the same form as the names GetAllClasses produces.
        /// </summary>
        private static string TreeNodePath(TreeNode tn)
        {
            string path = tn.Text;

            while (tn.Parent != null)
            {
                tn = tn.Parent;
                path = tn.Text + "." + path;
            }
            return path;
        }

        /// <summary>
        /// Maps an upper-case level name to the German explanation shown in the info label and node
        /// tooltips. Any other value, including the empty string, gets the text saying the parent
        /// branch's settings apply.
        /// </summary>
        private static string GetInfoString(string level)
        {
            using (LogManager.GetTracer(Logger))
            {
                switch (level)
                {
                    case "DEBUG":
                        return "In diesem Diagnoselevel (DEBUG) werden sehr feingranulare Informationen zum Programmverlauf protokolliert.";
                    case "INFO":
                        return "In diesem Diagnoselevel (INFO) werden allgemeine Informationen zum Programmverlauf protokolliert.";
                    case "WARN":
                        return "In diesem Diagnoselevel (WARN) werden Warnungen ausgegeben, die potentiell Probleme verursachen könnten.";
                    case "ERROR":
                        return "In diesem Diagnoselevel (ERROR) werden nur Programmfehler protokolliert.";
                    default:
                        return "Es wurde kein expliziter Diagnoselevel für den gewählten Codezweig definiert. " +
                               "Darum gelten die Einstellungen der übergeordneten Codezweige.";
                }
            }
        }

        /// <summary>
        /// Sets each node's icon from the level LogManager reports for its dotted path, then
        /// recurses into the children of branch nodes. Leaves and branches differ only in the icon
        /// used when no level is set: document for a leaf, open folder for a branch.
        /// </summary>
        private static void DecorateNamespaceTree(TreeNodeCollection tnc)
        {
            using (LogManager.GetTracer(Logger))
            {
                foreach (TreeNode node in tnc)
                {
                    string namespacePath = TreeNodePath(node);
                    // The returned level is upper-cased before matching, so a lower-case "debug"
                    // from LogManager still gets the debug icon. It must not be null, since
                    // ToUpper is called on it.
                    var sLevel = LogManager.GetLoggerLevel(namespacePath);
                    int nLevel;

                    switch (sLevel.ToUpper())
                    {
                        case "DEBUG":
                            nLevel = (int)DiagnoseIcon.DebugIcon;
                            break;
                        case "INFO":
                            nLevel = (int)DiagnoseIcon.InfoIcon;
                            break;
                        case "WARN":
                            nLevel = (int)DiagnoseIcon.WarningIcon;
                            break;
                        case "ERROR":
                            nLevel = (int)DiagnoseIcon.ErrorIcon;
                            break;
                        default:
                            nLevel = (int)DiagnoseIcon.NofileIcon;
                            break;
                    }

                    // A node with no children is a class; a node with children is a namespace
                    // segment.
                    if (node.Nodes.Count == 0)
                    {
                        if (nLevel == (int)DiagnoseIcon.NofileIcon)
                        {
                            node.ImageIndex = (int)DiagnoseIcon.DocumentIcon;
                            node.SelectedImageIndex = (int)DiagnoseIcon.DocumentIcon;
                        }
                        else
                        {
                            node.ImageIndex = nLevel;
                            node.SelectedImageIndex = nLevel;
                            // Only nodes with an explicit level get a tooltip. A node whose level
                            // is later removed keeps its old tooltip text, because it is not
                            // cleared here.
                            node.ToolTipText = GetInfoString(sLevel.ToUpper());
                        }
                    }
                    else
                    {
                        if (nLevel == (int)DiagnoseIcon.NofileIcon)
                        {
                            node.ImageIndex = (int)DiagnoseIcon.OpenFileIcon;
                            node.SelectedImageIndex = (int)DiagnoseIcon.OpenFileIcon;
                        }
                        else
                        {
                            node.ImageIndex = nLevel;
                            node.SelectedImageIndex = nLevel;
                            node.ToolTipText = GetInfoString(sLevel.ToUpper());
                        }
                        DecorateNamespaceTree(node.Nodes);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one dotted class name to the tree one segment per level, reusing nodes that already
        /// exist, so many classes in one namespace share a single branch. An empty name adds
        /// nothing.
        /// </summary>
        private static void AddToNamespaceTree(string cls, TreeNodeCollection tnc)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (cls.Length == 0)
                    return;

                string partName = cls;
                // Splitting is only used to count segments and take the first one; the remainder
                // is taken with Substring so the rest of the name is passed down unchanged.
                string[] cut = cls.Split('.');

                // The first dotted segment becomes this level's node. The rest is passed down.
                // "com.mivenia.X" adds or reuses com, then mivenia, then X.
                if (cut.Length > 1)
                    partName = cut[0];

                // Lookup is by exact node text among the current level only. A name that is
                // already fully present adds nothing, so duplicate class names collapse into one
                // leaf.
                TreeNode node = FindNode(tnc, partName);

                if (node != null)
                {
                    if (cut.Length > 1)
                        AddToNamespaceTree(cls.Substring(partName.Length + 1), node.Nodes);
                }
                else
                {
                    node = tnc.Add(partName);

                    if (cut.Length > 1)
                        AddToNamespaceTree(cls.Substring(partName.Length + 1), node.Nodes);
                }
            }
        }

        /// <summary>
        /// Collects "Namespace.ClassName" strings for public classes in the executing assembly and
        /// in every assembly it directly references, filtered by namespace prefix. The list is
        /// sorted so the tree is built in alphabetical order.
        /// </summary>
        private static IEnumerable<string> GetAllClasses(string nameSpace)
        {
            using (LogManager.GetTracer(Logger))
            {
                Assembly asm = Assembly.GetExecutingAssembly();

                AssemblyName[] namen = asm.GetReferencedAssemblies();

                var assems = new List<Assembly>();

                foreach (AssemblyName asn in namen)
                {
                    // Every directly referenced assembly is loaded here. A reference that cannot
                    // be loaded throws out of this method, and with it out of the Load handler.
                    assems.Add(Assembly.Load(asn));
                }

                assems.Add(asm);

                var al = new List<string>();

                foreach (Assembly asc in assems)
                {
                    foreach (Type type in asc.GetTypes())
                    {
                        // IsPublic is false for nested types, so nested classes never appear in
                        // the tree; the prefix test is a plain StartsWith, so it also accepts
                        // namespaces that merely begin with the same characters.
                        if (type.Namespace != null && (type.Namespace.StartsWith(nameSpace) && type.IsPublic && type.IsClass))
                            al.Add(type.Namespace + "." + type.Name);
                    }
                }

                // Sort uses the default string comparison for the current culture, which sets the
                // order of sibling nodes.
                al.Sort();

                return al;
            }
        }

        /// <summary>
        /// Returns the first child whose text matches exactly (case-sensitive), or null when none
        /// matches.
        /// </summary>
        private static TreeNode FindNode(TreeNodeCollection tnc, string name)
        {
            using (LogManager.GetTracer(Logger))
            {
                foreach (TreeNode tn in tnc)
                {
                    if (tn.Text == name)
                        return tn;
                }
                return null;
            }
        }

        ///<summary>
        /// Switches tracing on/off
        ///</summary>
        ///
        private void ChkTracingCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Applies immediately to the running program through LogManager, independently of
                // the per-namespace levels in the tree.
                LogManager.IsTraceEnabled = _chkTracing.Checked;
                string trace = _chkTracing.Checked ? "eingeschaltet." : "ausgeschaltet.";
                _lblInfoDiagnose.Text = "Tracing ist aktuell " + trace + Environment.NewLine + Environment.NewLine + _infoOnTracing;
            }
        }

        private void BtnClearInfoClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                DeleteInfoLogfile();
            }
        }

        private void BtnClearAllClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Clears the four tab files one after another, each reloading its own tab.
                DeleteErrorLogfile();
                DeleteInfoLogfile();
                DeleteTracingLogfile();
                DeleteWarningLogfile();
                // The mivenia trace file has no tab of its own, so it is cleared here without a
                // reload.
                LogManager.ClearMiveniaLogfile();
                // The size label and icons are refreshed once, after every file has been cleared.
                ShowLogfileSizes();
            }
        }

        private void BtnSendToSupportClick(object sender, EventArgs e)
        {
            // Relies on the support tab being the last tab added to the main tab control.
            _tabControlDiagnose.SelectedIndex = _tabControlDiagnose.TabCount - 1;
        }

        private void BtnSendDataClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Online sends the report, offline saves it as a zip. IsOnline is read again for
                // the message below, so both reads are expected to agree.
                bool bSuccsessful = (IsOnline ? SendData() : SaveData());

                if (bSuccsessful)
                {
                    if (IsOnline)
                    {
                        // The success message only promises a reply email when the user allowed
                        // contact.
                        if (chkContactAllowed.Checked)
                        {
                            MessageBox.Show("Die Übermittlung Ihrer Diagnosedaten an mivenia wurde erfolgreich abgeschlossen." + Environment.NewLine +
                                            "Sie erhalten eine Email von uns, wenn wir die Analyse / Korrektur abgeschlossen haben.", "Diagnosedaten Senden",
                                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show("Die Übermittlung Ihrer Diagnosedaten an mivenia wurde erfolgreich abgeschlossen.",
                                "Diagnosedaten Senden", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Ihre Diagnosedaten wurden erfolgreich als ZIP-Datei abgespeichert." + Environment.NewLine +
                                        "Sie können diese an mivenia senden, sobald eine Verbindung mit dem Internet aufgebaut wurde.", "Diagnosedaten Speichern",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }
        /// <summary>
        /// Lets a caller pass an error description into the dialog. Setting it also switches to the
        /// support tab and its error-description sub-tab, so the dialog opens where the user can
        /// add to the text.
        /// </summary>
        public string HinweisZumFehler
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return txtHinweiseZumFehler.Text;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    // The incoming description is written to the info log before it is shown.
                    Logger.Info("txtHinweiseZumFehler: " + value);
                    txtHinweiseZumFehler.Text = value;
                    _tabControlDiagnose.SelectedTab = tabPageSupport;
                    tabControlDiagnoseDatenSenden.SelectedTab = tabPageErrorDescription;
                }
            }
        }
        /// <summary>
        /// Takes the current value from the network monitor at each read, not a cached copy.
        /// </summary>
        private bool IsOnline
        {
            get
            {
                return _networkConnectionAvailability.IsOnline;
            }
        }
        /// <summary>
        /// Validates the email, stores name and email in the registry, zips the report with the
        /// trace file into a temporary file and uploads it. Returns true only after a successful
        /// upload. On an upload failure the user is shown a warning and may keep the zip by moving
        /// it into a chosen folder.
        /// </summary>
        private bool SendData()
        {
            using (LogManager.GetTracer(Logger))
            {
                using (Suspender.ShowSandTimerAndSuspend(this))
                {
                    // An email address is required only when the user allowed contact; without it
                    // the method returns before anything is stored or zipped.
                    if (string.IsNullOrEmpty(txtEmail.Text) && chkContactAllowed.Checked)
                    {
                        MessageBox.Show("Bitte geben Sie Ihre Email-Adresse an." + Environment.NewLine + Environment.NewLine +
                                        "Sie erhalten dann eine Vorfallnummer zugeschickt, unter der wir den Fehler bearbeiten." + Environment.NewLine + Environment.NewLine +
                                        "Wir verwenden die angegebene Email-Adresse ausschließlich zur Kommunikation und für Rückfragen zu dem Vorfall.",
                            "Bitte Email Adresse angeben", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                    // A non-empty address must pass IsEmail even when contact is not allowed.
                    if (!string.IsNullOrEmpty(txtEmail.Text) && !IsEmail(txtEmail.Text))
                    {
                        MessageBox.Show("Bitte geben Sie Ihre Email-Adresse an - die eingegebene Adresse ist fehlerhaft." + Environment.NewLine + Environment.NewLine +
                                        "Sie erhalten dann eine Vorfallnummer zugeschickt, unter der wir den Fehler bearbeiten." + Environment.NewLine + Environment.NewLine +
                                        "Wir verwenden die angegebene Email-Adresse ausschließlich zur Kommunikation und für Rückfragen zu dem Vorfall.",
                            "Email Adresse fehlerhaft", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }

                    // Name and email are stored only after both checks pass, so the next dialog
                    // opens prefilled with values that were accepted.
                    EmailAddressUser = txtEmail.Text;
                    UserName = txtName.Text;

                    // The placeholder is written back into the visible text box, so the user sees
                    // it after sending.
                    if (string.IsNullOrEmpty(txtHinweiseZumFehler.Text))
                        txtHinweiseZumFehler.Text = "Keine Angaben.";

                    // Line breaks in the description become "#NL#" before upload, as the class
                    // summary describes; only Environment.NewLine sequences are replaced, so a
                    // lone line-feed passes through unchanged.
                    var di = new DebugInfo
                        {
                            Author = string.IsNullOrEmpty(txtName.Text) ? "unbekannt" : txtName.Text,
                            AuthorMail = string.IsNullOrEmpty(txtEmail.Text) ? "support@helpdesk.example" : txtEmail.Text,
                            Description = txtHinweiseZumFehler.Text.Replace(Environment.NewLine, "#NL#"),
                            ModuleName = Assembly.GetExecutingAssembly().GetName().Name,
                            InformAuthorOnProcessing = chkContactAllowed.Checked,
                            ErrorIsReproducable = chkReproducable.Checked
                        };

                    // GetTempFileName creates an empty file with a unique name, which
                    // ZipContentToFile then overwrites with the archive.
                    string tmp = Path.GetTempFileName();

                    // Zips the text currently in the read-only report box, so the report must
                    // already have been built by opening the diagnose-data sub-tab. It is not
                    // rebuilt here.
                    ZipContentToFile(txtDiagnosedaten.Text, LogManager.MiveniaTraceFile, tmp);

                    try
                    {
                        _webService.Upload(File.ReadAllBytes(tmp), di);
                        // The temporary zip is removed only after a successful upload.
                        File.Delete(tmp);
                    }
                    catch (System.Net.WebException)
                    {
                        MessageBox.Show("Der mivenia Server ist aktuell nicht verfügbar." + Environment.NewLine + "Bitte versuchen Sie es später erneut.",
                                        "mivenia Server", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        if (SaveData(tmp))
                            File.Delete(tmp);
                        return false;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Beim Aufruf des mivenia Servers kam es zu einem Fehler: " + Environment.NewLine + Environment.NewLine +
                                        ex.Message + Environment.NewLine + Environment.NewLine + "Bitte versuchen Sie es später erneut.",
                                        "mivenia Server", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        if (SaveData(tmp))
                            File.Delete(tmp);
                        return false;
                    }

                    // The method returns false when one of the two email checks stops the send
                    // or the upload fails. Upload errors are handled above with their own messages.
                    return true;
                }
            }
        }
        /// <summary>
        /// Moves an existing temporary zip into a user-chosen folder, keeping the temporary file's
        /// own name and replacing a file of that name already there. Returns false when the dialog
        /// is cancelled or the move fails, in which case the file stays at its temporary path.
        /// </summary>
        private bool SaveData(string tmpFile)
        {
            using (LogManager.GetTracer(Logger))
            {
                _folderBrowserDialog.Description = "Zielverzeichnis für Diagnoseinfodatei";

                if (_folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    string filename = Path.GetFileName(tmpFile);

                    try
                    {
                        // ReSharper disable once ConditionIsAlwaysTrueOrFalse
                        if (_folderBrowserDialog != null && filename != null)
                        {
                            // The destination name is the temporary file's name, not the fixed zip
                            // name used by the other overload.
                            string dest = Path.Combine(_folderBrowserDialog.SelectedPath, filename);

                            if (File.Exists(dest))
                                File.Delete(dest);

                            File.Move(tmpFile, dest);
                            return true;
                        }
                        // Sends an unusable path into the same catch, so every failure ends with
                        // the same message box.
                        throw new Exception("Pfad oder Datei ungültig");
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Im angegebnenen Verzeichnis kann die Datei " + filename + " nicht geschrieben werden." + Environment.NewLine + Environment.NewLine +
                                        "Wählen Sie einen anderen Ordner und versuchen es bitte erneut.", "Diagnosedatei speichern", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Offline path: builds the zip only after the user has chosen a folder, then moves it
        /// there under a fixed name. Any earlier file of that name is replaced, and if it cannot be
        /// deleted the save stops with false.
        /// </summary>
        private bool SaveData()
        {
            using (LogManager.GetTracer(Logger))
            {
                _folderBrowserDialog.Description = "Zielverzeichnis für Diagnoseinfodatei";

                if (_folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    string tmp = Path.GetTempFileName();

                    // The zip is created in the temp folder first and moved afterwards, so a
                    // failed move leaves the chosen folder unchanged.
                    ZipContentToFile(txtDiagnosedaten.Text, LogManager.MiveniaTraceFile, tmp);

                    // The folder and file name are joined with a literal backslash. Because the
                    // name is fixed, each save in the same folder replaces the previous one.
                    string filezip = _folderBrowserDialog.SelectedPath + @"\miveniaDiagnose.zip";

                    if (File.Exists(filezip))
                    {
                        try
                        {
                            File.Delete(filezip);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Im angegebnenen Verzeichnis kann die existierende Datei " + filezip + " nicht überschrieben werden." +
                                            Environment.NewLine + Environment.NewLine + "Wählen Sie einen anderen Ordner und versuchen es bitte erneut.",
                                            "Diagnosedatei speichern", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return false;
                        }
                    }

                    try
                    {
                        File.Move(tmp, filezip);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Im angegebnenen Verzeichnis kann die existierende Datei " + filezip + " nicht überschrieben werden." +
                                        Environment.NewLine + Environment.NewLine + "Wählen Sie einen anderen Ordner und versuchen es bitte erneut.",
                                        "Diagnosedatei speichern", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        return false;
                    }
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Reads and writes the stored support email in the registry. The getter returns null when
        /// the value is absent, and an empty string when the key is missing or reading it fails.
        /// The setter never creates the key, so without an existing key nothing is stored and only
        /// an error is logged.
        /// </summary>
        private static string EmailAddressUser
        {
            get
            {
                try
                {
                    using (RegistryKey masterkey = Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true))
                    {
                        // ReSharper disable UseNullPropagation
                        if (masterkey != null)
                        {
                            // The cast throws if the value is stored as a non-string type; the
                            // catch below turns that into an empty result.
                            return (string)masterkey.GetValue(MiveniaEmailAddressUser);
                        }
                        // ReSharper restore UseNullPropagation
                    }
                }
                catch (Exception ex1)
                {
                    Logger.Error("Failed to read registry setting for user email: " + ex1.Message);
                }

                return "";
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    try
                    {
                        using (RegistryKey masterkey = Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true))
                        {
                            if (masterkey != null)
                            {
                                masterkey.SetValue(MiveniaEmailAddressUser, value);
                            }
                            else
                            {
                                Logger.Error("Failed to write registry setting for user email: masterkey = null ");
                            }
                        }
                    }
                    catch (Exception ex1)
                    {
                        Logger.Error("Failed to write registry setting for user email: " + ex1.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Same contract as EmailAddressUser for the stored user name: null for an absent value, an
        /// empty string for a missing key or a read error, and no key created on write.
        /// </summary>
        private static string UserName
        {
            get
            {
                try
                {
                    using (RegistryKey masterkey = Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true))
                    {
                        // ReSharper disable UseNullPropagation
                        if (masterkey != null)
                        {
                            return (string)masterkey.GetValue(MiveniaUserName);
                        }
                        // ReSharper restore UseNullPropagation
                    }
                }
                catch (Exception ex1)
                {
                    Logger.Error("Failed to read registry setting for user name: " + ex1.Message);
                }

                return "";
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    try
                    {
                        using (RegistryKey masterkey = Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true))
                        {
                            if (masterkey != null)
                            {
                                masterkey.SetValue(MiveniaUserName, value);
                            }
                            else
                            {
                                Logger.Error("Failed to write registry setting for user Name: masterkey = null ");
                            }
                        }
                    }
                    catch (Exception ex1)
                    {
                        Logger.Error("Failed to write registry setting for user name: " + ex1.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Accepts a local part made of letters, digits, underscore, hyphen and dot, followed by
        /// either dotted host labels ending in a two-to-four-letter top-level part, or a bracketed
        /// numeric address. A six-letter top-level part is rejected, and null or empty input
        /// returns false.
        /// </summary>
        private static bool IsEmail(string inputEmail)
        {
            if (!string.IsNullOrEmpty(inputEmail))
            {
                var re = new Regex(@"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
                if (re.IsMatch(inputEmail))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Writes a zip with one entry holding the report text, followed by the additional file's
        /// bytes in that same entry, so both end up concatenated in a single file when extracted.
        /// Failures are logged, not raised, and disposing the stream finishes the archive even
        /// after an error.
        /// </summary>
        private static void ZipContentToFile(string content, string additionalFile, string destinationFileName)
        {
            using (ZipOutputStream s = new ZipOutputStream(File.Create(destinationFileName)))
            {
                try
                {
                    var buffer = new byte[4096];
                    s.SetLevel(9);  // 0 - store only to 9 - means best compression

                    var entry = new ZipEntry("diagnose.log") { DateTime = DateTime.Now };

                    s.PutNextEntry(entry);

                    // The report is encoded with the system default code page, the same encoding
                    // ReadTextFile used to read the logs.
                    byte[] data = Encoding.Default.GetBytes(content);
                    s.Write(data, 0, data.Length);

                    if (!string.IsNullOrEmpty(additionalFile))
                    {
                        try
                        {
                            if (File.Exists(additionalFile))
                            {
                                var fi = new FileInfo(additionalFile);
                                // Integer division by one million truncates: 5,999,999 bytes gives
                                // 5 and is copied whole, while 12,500,000 bytes gives 12 and takes
                                // the branch that copies only the tail.
                                long sizeInMegaByte = fi.Length / 1000000;

                                if (sizeInMegaByte <= 5)
                                {
                                    using (FileStream fileStream = File.OpenRead(additionalFile))
                                    {
                                        int sourceBytes;
                                        do
                                        {
                                            sourceBytes = fileStream.Read(buffer, 0, buffer.Length);
                                            // The last loop pass reads 0 bytes and writes nothing,
                                            // which ends the copy.
                                            s.Write(buffer, 0, sourceBytes);
                                        }
                                        while (sourceBytes > 0);
                                    }
                                }
                                else
                                {
                                    using (FileStream fileStream = File.OpenRead(additionalFile))
                                    {
                                        // Large files contribute only their last 3,000,000 bytes,
                                        // the most recent trace output. The size check guarantees
                                        // the file is longer than this, so the seek stays inside
                                        // the file.
                                        fileStream.Seek(-3000000, SeekOrigin.End);
                                        int sourceBytes;
                                        do
                                        {
                                            sourceBytes = fileStream.Read(buffer, 0, buffer.Length);
                                            s.Write(buffer, 0, sourceBytes);
                                        }
                                        while (sourceBytes > 0);
                                    }
                                    // The prompt appears after the tail has been copied, so the
                                    // zip holds those bytes whether or not the user then deletes
                                    // the file.
                                    if (MessageBox.Show("Die mivenia Diagnosedatei ist sehr groß ( " + sizeInMegaByte + " MegaByte )" + Environment.NewLine + "Möchten Sie die Datei löschen?", "Große Diagnosedatei", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                    {
                                        try
                                        {
                                            File.Delete(additionalFile);
                                        }
                                        catch (Exception exDel)
                                        {
                                            Logger.Error("unable to delete diagnose file: " + exDel.Message);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex1)
                        {
                            // A failure with the additional file is logged, and the zip still
                            // holds the report text written before it.
                            Logger.Error("Problem bei der Verarbeitung der Zusatzdatei " + additionalFile + " : " + ex1.Message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Problem beim Einpacken: " + ex.Message);
                }
            }
        }
    }
}
