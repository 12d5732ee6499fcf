/*
 * Main query window. The constructor shows a splash screen, builds the controls, sets the web
 * service proxy, tracks which of the nine parameter boxes last had focus, and sets up the download
 * and unzip background workers. Load attaches the remaining handlers and reopens the
 * authentication dialog until login succeeds; cancelling it exits the application. It then sets
 * the status strip indicators, hides the parameter and result tabs, embeds the overview form,
 * fills the four term trees and closes the splash. Double-clicking a tree node appends its text to
 * the last focused parameter box. Ctrl+Enter generates and runs the query, and closing asks for
 * confirmation when there are unsaved changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;
using com.mivenia.query.common;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.query.core;
using com.mivenia.query.dialogs;
using com.mivenia.query.lorneRaService;
using com.mivenia.query.tools;

namespace com.mivenia.query.dialogs
{
	public partial class DlgQuery : Form
	{
		private const string RemoteDownloadPath = "http://www.mivenia.example/downloads/Query/";
		private const string LocalDownloadedFile = "lorneRaSD.zip";

		/// <summary>
		/// Shown by the constructor before the controls are built, then closed and set to null at
		/// the end of Load.
		/// </summary>
		private DlgSplash _splashDialog;
		/// <summary>
		/// Created in Load and embedded in panelDialog. Its trees are initialised once after the
		/// term trees are filled, and again each time tabOverview switches to index 1.
		/// </summary>
		private DlgOverview _overView;
		private StructureQueryFileInfo _sfi;
		private bool _saveNewFile;
		private bool _isDirty;
		private string _currentQueryName;
		private string _readFilePath;
		private bool _downloadCanceled;
		private bool _unzipCanceled;
		private string _filenameToDownload;
		private string _filterAutor;
		private string _filterAttribut;
		private string _filterBeschreibung;
		private bool _txtResultsBusy;
		/// <summary>
		/// Load keeps reopening the authentication dialog, which is given this form, until this
		/// flag is true.
		/// </summary>
		private bool _bAuthenticated;
		private bool _bMarkierungenBeibehalten;
		/// <summary>
		/// Set only when authentication is cancelled, just before Application.Exit. The Closing
		/// handler then returns early so the exit is not blocked by a question.
		/// </summary>
		private bool _appIsShutDown;

		private IContainer components;
		private TextBox _txtUserInput;
		private TextBox txtAnfrage;
		private CheckBox _chkKeepMarks;
		private TabControl tabQuery;
		private TabPage tabAnfrage;
		private TabPage tabParameter;
		private TabPage tabGenerat;
		private TextBox txtParam1;
		private Label lblParam1;
		private Label lblParam2;
		private TextBox txtParam2;
		private Label lblParam3;
		private TextBox txtParam3;
		private Label lblParam4;
		private TextBox txtParam4;
		private Label lblParam9;
		private TextBox txtParam9;
		private Label lblParam8;
		private TextBox txtParam8;
		private Label lblParam7;
		private TextBox txtParam7;
		private Label lblParam6;
		private TextBox txtParam6;
		private Label lblParam5;
		private TextBox txtParam5;
		private ComboBoxCommitable _cbStatements;
		private Label label1;
		private Label label3;
		private TextBox _txtBeschreibung;
		private Label label2;
		private SaveFileDialog saveFileDialog1;
		private Button _btnGenerate;
		private Button _btnSaveQuery;
		private Button _btnClearSQL;
		private Button _btnExecute;
		private CheckBox _chkBoxNewFile;
		private TableLayoutPanel tableLayoutPanel1;
		private StatusStrip statusStrip1;
		private ToolStripStatusLabel _statusLabel;
		private ToolStripStatusLabel _tsSpacer;
		private ToolStripStatusLabel _tsFile;
		private ToolStripStatusLabel toolStripStatusLabel1;
		private ToolStripStatusLabel _tsMarkiert;
		private Label _lblQueryBeschreibung;
		private Button _btnCopy;
		private Button _btnRefreshMarked;
		private Label label5;
		private Button _btnAbout;
		private CheckBox _chkAbfrage;
		private TabPage tabErgebnis;
		private TextBox _txtResult;
		private Label label6;
		private Button _btnParameterEinsetzen;
		private Button _btnClearResults;
		private Button _btnClearMarks;
		private TabPage tabEinlesen;
		private GroupBox groupBox2;
		private RadioButton radioButtonUseRemoteFile;
		private RadioButton radioButtonUseLocalFile;
		private GroupBox groupRemoteFileAccessParameters;
		private Label lblCountCurrentView;
		private Label lblCountSDs;
		private PictureBox _btnRefreshClient;
		private DataGridView dataGridView1;
		private PictureBox _btnFilter;
		private Panel _panelFilterWarning;
		private Panel panel2;
		private Label label12;
		private Label label10;
		private LinkLabel _linkPixaWebseiteQuery;
		private LinkLabel _linkPixaForumQuery;
		private LinkLabel linkLabelQuery;
		private Label label11;
		private Label label13;
		private Button _btnAbfrageEinlesen;
		private Button _btnClose;
		private BindingSource structureQueryFileInfoBindingSource;
		private Button _btnAddQuery;
		private Button _btnNeueParameterEingeben;
		private PictureBox _btnSucheBegriff;
		private Panel _panelSuchBegriffWarning;
		private ToolStripStatusLabel tsNetworkConnected;
		private ToolStripStatusLabel tsNetworkDisconnected;
		private ToolStripStatusLabel tsDiagnoseError;
		private ToolStripStatusLabel tsDiagnoseWarning;
		private ToolStripStatusLabel tsDiagnose;
		private ToolStripStatusLabel tsSpacer2;
		private Button _btnNewQuery;
		private ToolStripStatusLabel tsStateOK;
		private ToolStripStatusLabel tsStateWarning;
		private ToolStripStatusLabel tsStateError;
		private DataGridViewTextBoxColumn descriptionDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn Column2;
		private DataGridViewTextBoxColumn authorDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn Column1;
		private DataGridViewTextBoxColumn datePublishedDataGridViewTextBoxColumn;
		private Button _btnExportResult;
		private FolderBrowserDialog folderBrowserDialog;
		private TabControl tabOverview;
		private TabPage tabPageQuery;
		private TabPage tabPageGrafical;
		private Panel panelDialog;
		private TabControl tabBegriffe;
		private TabPage tabSchlagworte;
		private TabPage tabKategorien;
		private TabPage tabOrte;
		private TabPage tabPersonen;
		private TreeView _tvOrte;
		private TreeView _tvWorte;
		private TreeView _tvKategorien;
		private TreeView _tvPersonen;
		private TextBox txtFindOrt;
		private TextBox txtFindWort;
		private TextBox txtFindKategorie;
		private TextBox txtFindPerson;
		private ImageList imageList1;
		private Button btnClearParams;
		private Label _lbPath;

		/// <summary>
		/// Number 1 to 9 of the parameter box that last received focus, set by the
		/// TxtParamNGotFocus handlers. It starts at 1, so a tree double-click before any box had
		/// focus goes to the first box. Values outside 1 to 9 are logged as errors in
		/// AddSelectedElementToParam.
		/// </summary>
		private int _lastactiveParam = 1;
		private readonly ToolTip _toolTip1 = new ToolTip();
		private readonly LorneRa _webservice = new LorneRa();
		private readonly List<StructureQueryFileInfo> _lstFiles = new List<StructureQueryFileInfo>();
		/// <summary>
		/// Its entry count is returned by AnzahlAbfragen.
		/// </summary>
		private readonly Dictionary<string, string> _mapSqlStatements = new Dictionary<string, string>();
		private readonly Dictionary<string, string> _mapDescriptions = new Dictionary<string, string>();
		private readonly Dictionary<string, bool> _mapFlagBildsuche = new Dictionary<string, bool>();
		/// <summary>
		/// Only the keys are read here; the Attribute property joins them.
		/// </summary>
		private readonly Dictionary<string, bool> _mapAttributes = new Dictionary<string, bool>();
		/// <summary>
		/// DoWork and RunWorkerCompleted are attached in the constructor, and cancellation is
		/// enabled there.
		/// </summary>
		private readonly BackgroundWorker _downloadService = new BackgroundWorker();
		private readonly BackgroundWorker _unzipService = new BackgroundWorker();
		/// <summary>
		/// Starts true on purpose. The setter only acts when the value changes, so setting it to
		/// false in Load actually removes the tab. If it started false, that call would do nothing
		/// and the tab would stay.
		/// </summary>
		private bool _parameterEingabe = true;
		/// <summary>
		/// Starts true for the same reason as _parameterEingabe: setting it to false in Load must
		/// remove the result tab.
		/// </summary>
		private bool _ergebnisseSichtbar = true;
		private string _fileName = "";
		private string _localDownloadedFile = "";
		private string _localDownloadPath = "";
		private readonly NetworkConnectionAvailability _networkConnectionAvailability = new NetworkConnectionAvailability();
		private string _user = "";
		private string _pass = "";
		private string _miveniaAnfrage = "";

		#region public properties
		/// <summary>
		/// Acts only when the value changes. Turning it off hides the parameters and removes the
		/// parameter tab. Turning it on reinserts the tab at index 2, so the tabs in front of it
		/// must still be present. The "new parameters" button follows the value.
		/// </summary>
		public bool ParameterEingabe {
			set {
				using (LogManager.GetTracer(Logger)) {
					if (_parameterEingabe != value) {
						_parameterEingabe = value;
						_btnNeueParameterEingeben.Visible = value;
						if (!_parameterEingabe) {
							HideParams();
							tabQuery.TabPages.Remove( tabParameter );
						}
						else {
							tabQuery.TabPages.Insert(2, tabParameter);
						}
					}
				}
			}
			get {
				using (LogManager.GetTracer(Logger)) {
					return _parameterEingabe;
				}
			}
		}

		public bool ErgebnisseSichtbar {
			set {
				using (LogManager.GetTracer(Logger)) {
					if (_ergebnisseSichtbar != value) {
						_ergebnisseSichtbar = value;
						if (!_ergebnisseSichtbar) {
							tabQuery.TabPages.Remove( tabErgebnis );
						}
						else {
							// The result tab belongs after the parameter tab. With the parameter
							// tab present one more tab precedes it, so the insert index moves from
							// 3 to 4.
							tabQuery.TabPages.Insert(_parameterEingabe ? 4 : 3, tabErgebnis);
						}
					}
				}
			}
			get {
				using (LogManager.GetTracer(Logger)) {
					return _ergebnisseSichtbar;
				}
			}
		}
		
		/// <summary>
		/// Each assignment is logged and refreshes the window caption through SetCaption.
		/// </summary>
		public string CurrentFileName { 
			set { 
				using (LogManager.GetTracer(Logger)) {
					Logger.Info("Current Filename: " + value);
					_fileName = value; 
					SetCaption();
				}
			} 
			get { 
				using (LogManager.GetTracer(Logger)) {
					return _fileName; 
				}
			} 
		}

		public string Beschreibung {
			get { return _txtBeschreibung.Text; }
		}

		/// <summary>
		/// Joins the attribute keys with single spaces, in dictionary enumeration order. For
		/// example, keys "A" and "B" give "A B". With no keys the result is an empty string.
		/// </summary>
		public string Attribute {
			get {
				string sAttrib = "";
				foreach( string s in _mapAttributes.Keys ) {
					if( string.IsNullOrEmpty(sAttrib) ) {
						sAttrib = s;
					}
					else {
						sAttrib = sAttrib + " " + s;
					}
				}
				return sAttrib;
			}
		}

		public int AnzahlAbfragen {
			get {
				return _mapSqlStatements.Count;
			}
		}

		public bool IsDirty {
			get {
				return _isDirty;
			}
			// Every assignment refreshes the caption, even if the value did not change.
			set {
				_isDirty = value;
				SetCaption( );
			}
		}

		#endregion

		private bool IsOnline {
			get {
				return _networkConnectionAvailability.IsOnline;
			}
		}

		/// <summary>
		/// The splash is shown and refreshed before InitializeComponent, so it is drawn while the
		/// controls are being created.
		/// </summary>
		public DlgQuery() {
			using (LogManager.GetTracer(Logger)) {
				_splashDialog = new DlgSplash();
				_splashDialog.Show();
				_splashDialog.Refresh();

				InitializeComponent();

				_chkAbfrage.Checked = false;
				_toolTip1.ShowAlways = true;

				string proxy = Mivenia32.GetMiveniaServiceProxy();
				// The proxy is only replaced when a non-empty address is configured; otherwise the
				// web service keeps its default proxy.
				if (!string.IsNullOrEmpty(proxy)) {
					_webservice.Proxy = new WebProxy(proxy);
				}

				txtParam1.GotFocus += TxtParam1GotFocus;
				txtParam2.GotFocus += TxtParam2GotFocus;
				txtParam3.GotFocus += TxtParam3GotFocus;
				txtParam4.GotFocus += TxtParam4GotFocus;
				txtParam5.GotFocus += TxtParam5GotFocus;
				txtParam6.GotFocus += TxtParam6GotFocus;
				txtParam7.GotFocus += TxtParam7GotFocus;
				txtParam8.GotFocus += TxtParam8GotFocus;
				txtParam9.GotFocus += TxtParam9GotFocus;

				Load += DlgQueryLoad;
				Closing += DlgQueryClosing;

				// SortEvent is reached through the type, so this handler applies to every
				// SortableBindingList of StructureQueryFileInfo, not just this form's list. Each
				// constructed DlgQuery adds another subscription.
				SortableBindingList<StructureQueryFileInfo>.SortEvent += DlgQuerySortEvent;

				_downloadService.DoWork += DownloadFileThread;
				_downloadService.RunWorkerCompleted += DownloadFileThreadCompleted;
				_downloadService.WorkerSupportsCancellation = true;

				_unzipService.RunWorkerCompleted += UnzipDownloadedFileCompleted;
				_unzipService.DoWork += UnzipDownloadedFile;
				_unzipService.WorkerSupportsCancellation = true;
				// The unzip worker supports cancellation but reports no progress.
				_unzipService.WorkerReportsProgress = false;
			}
		}

		private void TxtParam1GotFocus(object sender, EventArgs e) {
			_lastactiveParam = 1;
		}

		private void TxtParam2GotFocus(object sender, EventArgs e) {
			_lastactiveParam = 2;
		}

		private void TxtParam3GotFocus(object sender, EventArgs e) {
			_lastactiveParam = 3;
		}

		private void TxtParam4GotFocus(object sender, EventArgs e) {
			_lastactiveParam = 4;
		}

		private void TxtParam5GotFocus(object sender, EventArgs e) {
			_lastactiveParam = 5;
		}

		private void TxtParam6GotFocus(object sender, EventArgs e) {
			_lastactiveParam = 6;
		}

		private void TxtParam7GotFocus(object sender, EventArgs e) {
			_lastactiveParam = 7;
		}

		private void TxtParam8GotFocus(object sender, EventArgs e) {
			_lastactiveParam = 8;
		}

		private void TxtParam9GotFocus(object sender, EventArgs e) {
			_lastactiveParam = 9;
		}

		/// <summary>
		/// Cancelling e keeps the window open. When there are unsaved changes, answering Yes closes
		/// at once. Otherwise ExitApplicationWithQuestion decides.
		/// </summary>
		private void DlgQueryClosing(object sender, CancelEventArgs e) {
			using (LogManager.GetTracer(Logger)) {
				// Mono raises Closing on Application.Exit as well (Windows does not): the exit asked for already passes.
				if (_appIsShutDown) return;
				if (IsDirty) {
					Logger.Info("Ask to close application with changes...");
					if (MessageBox.Show(this, "Es gibt noch ungespeicherte Daten. Möchten Sie mivenia Query dennoch beenden?", "mivenia Query beenden?", MessageBoxButtons.YesNo) == DialogResult.No) {
						Logger.Info("User selects not to close.");
						e.Cancel = true;
					}
					else {
						Logger.Info("User selects to close.");
					}
				}
				else if (!ExitApplicationWithQuestion()) {
					e.Cancel = true;
				}
			}
		}

		private void DlgQueryLoad(object sender, EventArgs e) {
			using (LogManager.GetTracer(Logger)) {
				ApplyToolTipps();

				// With KeyPreview set, the form's KeyDown handlers see keys pressed in child
				// controls before those controls do.
				KeyPreview = true;
				KeyDown += DlgQueryKeyDown;
				DragDrop += DlgQueryDragDrop;
				DragEnter += DlgQueryDragEnter;

				tabOverview.SelectedIndexChanged += TabOverviewSelectedIndexChanged;

				// These are set before the CheckedChanged handlers are attached below, so the
				// initial choice of the local file raises none of them.
				radioButtonUseLocalFile.Checked = true;
				radioButtonUseRemoteFile.Checked = false;

				_tvWorte.NodeMouseClick += TvNodeMouseClick;
				_tvOrte.NodeMouseClick += TvNodeMouseClick;
				_tvKategorien.NodeMouseClick += TvNodeMouseClick;
				_tvPersonen.NodeMouseClick += TvNodeMouseClick;

				_tvWorte.NodeMouseDoubleClick += TvWorteNodeMouseDoubleClick;
				_tvOrte.NodeMouseDoubleClick += TvOrteNodeMouseDoubleClick;
				_tvKategorien.NodeMouseDoubleClick += TvKategorienNodeMouseDoubleClick;
				_tvPersonen.NodeMouseDoubleClick += TvPersonenNodeMouseDoubleClick;

				radioButtonUseRemoteFile.CheckedChanged += RadioButtonUseRemoteFileCheckedChanged;
				radioButtonUseLocalFile.CheckedChanged += RadioButtonUseLocalFileCheckedChanged;
				dataGridView1.DoubleClick += DataGridView1DoubleClick;

				_txtUserInput.TextChanged += TxtUserInputTextChanged;
				_txtBeschreibung.TextChanged += TxtBeschreibungTextChanged;
				_txtResult.TextChanged += TxtResultTextChanged;

				_networkConnectionAvailability.OnlineStateChangedEvent += _networkConnectionAvailability_OnlineStateChangedEvent;
				LogManager.TraceEnabledChanged += LogManagerTraceEnabledChanged;
				LogManager.HealthChanged += LogManagerOnHealthChanged;

				// Attached to the form rather than to txtAnfrage, so with KeyPreview Ctrl+Enter
				// works from any control.
				KeyDown += TxtAnfrageKeyDown;

				bool cancelled = false;
				// The loop ends when _bAuthenticated becomes true, or when the dialog returns
				// Cancel while still not authenticated. Any other result without authentication
				// reopens the dialog.
				while (!_bAuthenticated) {
					DlgAuthentication dlgAuthentication = new DlgAuthentication(this);
					DialogResult result = dlgAuthentication.ShowDialog();
					if (!_bAuthenticated && result == DialogResult.Cancel) {
						cancelled = true;
						break;
					}
				}
				if (cancelled) {
					_appIsShutDown = true;
					Application.Exit();
					// Returning here skips the rest of Load; the splash screen is left as it is.
					return;
				}

				LogManager.CheckLogfiles();

				statusStrip1.ShowItemToolTips = true;
				// Sets the initial network indicator; later changes arrive through
				// OnlineStateChangedEvent.
				tsNetworkConnected.Visible = IsOnline;
				tsNetworkDisconnected.Visible = !IsOnline;
				tsStateOK.Visible = true;
				tsStateError.Visible = false;
				tsStateWarning.Visible = false;

				ShowMarked();
				// Both setters see a change from the initial true, so the parameter and result
				// tabs are removed here.
				ParameterEingabe = false;
				ErgebnisseSichtbar = false;
				txtAnfrage.Text = "Anfrage muss noch generiert werden";
				// The remote access parameters start disabled to match the local-file radio button
				// selected above.
				Globals.EnableControltree(groupRemoteFileAccessParameters, false);
				tabQuery.SelectedTab = tabEinlesen;

				_overView = new DlgOverview(this);
				// A Form must not be top-level to be added to another control's Controls
				// collection; WinForms throws otherwise.
				_overView.TopLevel = false;
				_overView.FormBorderStyle = FormBorderStyle.None;
				_overView.Dock = DockStyle.Fill;
				_overView.Visible = true;
				panelDialog.Controls.Add(_overView);

				// The trees are passed by ref and filled from the database categories named by the
				// DbFunktion values.
				Mivenia32.FillTree(ref _tvWorte, Mivenia32.DbFunktion.Schlagworte);
				Mivenia32.FillTree(ref _tvOrte, Mivenia32.DbFunktion.Orte);
				Mivenia32.FillTree(ref _tvKategorien, Mivenia32.DbFunktion.Kategorien);
				Mivenia32.FillPersonTree(ref _tvPersonen);

				_tvWorte.ExpandAll();
				_tvOrte.ExpandAll();
				_tvKategorien.ExpandAll();
				_tvPersonen.ExpandAll();

				// Called after the four trees are filled and expanded.
				_overView.InitTrees();

				_splashDialog.BringToFront();
				_splashDialog.Focus();
				_splashDialog.Close();
				_splashDialog = null;
			}
		}

		private void TabOverviewSelectedIndexChanged(object sender, EventArgs e) {
			if (tabOverview.SelectedIndex == 1) {
				_overView.InitTrees();
			}
		}

		private void TvWorteNodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
			using (LogManager.GetTracer(Logger)) {
				AddSelectedElementToParam(e.Node.Text);
			}
		}

		/// <summary>
		/// Any single click in the four trees shows the clicked node's path in _lbPath.
		/// </summary>
		private void TvNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e) {
			using (LogManager.GetTracer(Logger)) {
				_lbPath.Text = GetNodePath(e.Node);
			}
		}

		private void TvOrteNodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
			using (LogManager.GetTracer(Logger)) {
				AddSelectedElementToParam(e.Node.Text);
			}
		}

		private void TvKategorienNodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
			using (LogManager.GetTracer(Logger)) {
				AddSelectedElementToParam(e.Node.Text);
			}
		}

		private void TvPersonenNodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
			using (LogManager.GetTracer(Logger)) {
				AddSelectedElementToParam(e.Node.Text);
			}
		}

		/// <summary>
		/// Appends the text to the box chosen by _lastactiveParam without a separator.
		/// Double-clicking "A" and then "B" while box 3 is active leaves "AB" appended to
		/// txtParam3.
		/// </summary>
		private void AddSelectedElementToParam(string selectedText) {
			using (LogManager.GetTracer(Logger)) {
				switch (_lastactiveParam) {
					case 1:
						txtParam1.Text += selectedText;
						break;
					case 2:
						txtParam2.Text += selectedText;
						break;
					case 3:
						txtParam3.Text += selectedText;
						break;
					case 4:
						txtParam4.Text += selectedText;
						break;
					case 5:
						txtParam5.Text += selectedText;
						break;
					case 6:
						txtParam6.Text += selectedText;
						break;
					case 7:
						txtParam7.Text += selectedText;
						break;
					case 8:
						txtParam8.Text += selectedText;
						break;
					case 9:
						txtParam9.Text += selectedText;
						break;
					default:
						Logger.Error("unerwarteter Wert in _lastactiveParam: " + _lastactiveParam);
						break;
				}
			}
		}

		private void DataGridView1DoubleClick(object sender, EventArgs e) {
			using (LogManager.GetTracer(Logger)) {
				OpenSelectedRemoteFile();
			}
		}

		/// <summary>
		/// At most one indicator stays visible. OK shows when there are no warnings and no errors,
		/// Warning when there are warnings but no errors, and Error when there is any error. For
		/// example, 5 infos, 2 warnings and 0 errors shows Warning with the tooltip "5 Infos, 2
		/// Warnungen, keine Fehler".
		/// </summary>
		private void LogManagerOnHealthChanged(int countInformations, int countWarnings, int countErrors) {
			tsStateOK.Visible = countWarnings == 0 && countErrors == 0;
			tsStateOK.ToolTipText = countInformations + " Infos, keine Warnungen, keine Fehler";

			tsStateWarning.Visible = countErrors == 0 && countWarnings > 0;
			tsStateWarning.ToolTipText = countInformations + " Infos, " + countWarnings + " Warnungen, keine Fehler";

			tsStateError.Visible = countErrors > 0;
			tsStateError.ToolTipText = countErrors + " Fehler";
			tsStateError.ToolTipText = countInformations + " Infos, " + countWarnings + " Warnungen, " + countErrors + " Fehler";
		}

		/// <summary>
		/// All three indicators are hidden first, then at most one is shown. Error takes precedence
		/// over warning, and the plain indicator shows only when tracing is on without either flag.
		/// </summary>
		private void LogManagerTraceEnabledChanged(bool isTraceEnabled, bool isTraceWarning, bool isTraceError) {
			using (LogManager.GetTracer(Logger)) {
				tsDiagnoseError.Visible = false;
				tsDiagnoseWarning.Visible = false;
				tsDiagnose.Visible = false;
				if (isTraceEnabled) {
					if (isTraceError) {
						tsDiagnoseError.Visible = true;
					}
					else if (isTraceWarning) {
						tsDiagnoseWarning.Visible = true;
					}
					else {
						tsDiagnose.Visible = true;
					}
				}
			}
		}

		private void _networkConnectionAvailability_OnlineStateChangedEvent(bool bIsOnline) {
			using (LogManager.GetTracer(Logger)) {
				tsNetworkConnected.Visible = bIsOnline;
				tsNetworkDisconnected.Visible = !bIsOnline;
			}
		}

		/// <summary>
		/// For the "Datum" column the rows are compared by DatePublished, earlier first; descending
		/// order negates the result. Handled is set for that column only; the list compares the
		/// other columns itself.
		/// </summary>
		private static void DlgQuerySortEvent(SortableBindingListSortCompareEventArgs args) {
			if (args.ColumnName == "Datum") {
				StructureQueryFileInfo info1 = (StructureQueryFileInfo)args.Value1;
				StructureQueryFileInfo info2 = (StructureQueryFileInfo)args.Value2;
				DateTime date1 = info1.DatePublished;
				DateTime date2 = info2.DatePublished;
				// The three comparisons exclude each other, so exactly one of them sets
				// SortResult. For example, an earlier first date gives -1, which becomes 1 when
				// descending.
				if (date1 == date2) {
					args.SortResult = 0;
				}
				if (date1 < date2) {
					args.SortResult = -1;
				}
				if (date1 > date2) {
					args.SortResult = 1;
				}
			}
			if (args.Direction == ListSortDirection.Descending) {
				args.SortResult *= -1;
			}
			args.Handled = args.ColumnName == "Datum";
		}

		/// <summary>
		/// The drop is offered as a copy if any dropped path ends in ".pql". Otherwise the effect
		/// is left unchanged and no copy is offered. The extension check is case-sensitive, so
		/// ".PQL" is not accepted.
		/// </summary>
		private static void DlgQueryDragEnter(object sender, DragEventArgs e) {
			using (LogManager.GetTracer(Logger)) {
				if (e.Data.GetDataPresent("FileName")) {
					string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
					foreach (string file in files) {
						if (Path.GetExtension(file) == ".pql") {
							e.Effect = DragDropEffects.Copy;
							return;
						}
					}
				}
			}
		}

		private void DlgQueryDragDrop(object sender, DragEventArgs e) {
			using (LogManager.GetTracer(Logger)) {
				string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
				// Only the first existing .pql file is opened; the other dropped files are
				// ignored.
				foreach (string file in files) {
					if (Path.GetExtension(file) == ".pql" && File.Exists(file)) {
						ReadFile(file);
						return;
					}
				}
			}
		}

		private void TxtAnfrageKeyDown(object sender, KeyEventArgs e) {
			using (LogManager.GetTracer(Logger)) {
				// Ctrl+Enter runs the query in both branches. When GenerateSql returns false, the
				// parameters are inserted first, but only while parameter entry is on.
				if (e.KeyCode == Keys.Return && e.Control) {
					if (GenerateSql()) {
						ExecuteQuery();
					}
					else {
						if (ParameterEingabe) {
							ParmeterEinsetzen();
						}
						ExecuteQuery();
					}
				}
			}
		}

		/// <summary>
		/// Asks the same question as the Closing handler but returns the decision instead of
		/// cancelling an event. Unlike Closing, answering Yes with unsaved changes still goes on to
		/// ExitApplicationWithQuestion.
		/// </summary>
		private bool CloseApplication() {
			using (LogManager.GetTracer(Logger)) {
				if (IsDirty) {
					Logger.Info("Ask to close application with changes...");
					if (MessageBox.Show(this, "Es gibt noch ungespeicherte Daten. Möchten Sie mivenia Query dennoch beenden?", "mivenia Query beenden", MessageBoxButtons.YesNo) == DialogResult.No) {
						Logger.Info("User selects not to close.");
						return false;
					}
				}
				return ExitApplicationWithQuestion();
			}
		}
	}
}
