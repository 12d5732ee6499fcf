/*
 * Shows a graph overview on a flow canvas next to tree views, and keeps the user's display
 * settings in a registry subkey under the current user. Each setting property reads its text
 * through GetFromRegistry, falls back to a fixed default when the text is missing or empty, and
 * writes back through SetToRegistry as invariant-culture digits or "ja"/"nein". The Load handler
 * copies those settings into the checkboxes, numeric fields and track bars before it attaches
 * their change handlers, then prepares the canvas and builds the first AnzeigeParameter. The
 * place, keyword and category trees share one context menu, and the canvas mouse handlers share
 * the _lastNodeSelected field. The node enumerators tell node kinds apart by their Typ string and
 * walk the canvas again on every access.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;
using Lassalle.Flow;
using Lassalle.Flow.Layout.Hierarchic;
using Lassalle.Flow.Layout.Tree;
using Lassalle.PrnFlow;
using Microsoft.Win32;
using com.mivenia.query.common;
using com.mivenia.framework.common.logging;
using com.mivenia.query.core;
using com.mivenia.query.tools;
using com.mivenia.framework.common;
using com.mivenia.video.tools;

namespace com.mivenia.query.dialogs
{
    public partial class DlgOverview : Form
    {
        #region registry methods

        /// <summary>
        /// Wert aus der Registry lesen
        /// </summary>
        /// <param name="key">Schlüsselname</param>
        /// <returns>Wert unter diesem Schlüsselnamen</returns>
        private string GetFromRegistry(string key)
        {
            // Every failure ends in the empty string: a missing subkey is logged and falls through
            // to the final return. Any exception is logged and swallowed, for example an
            // InvalidCastException when the value is stored as a non-string registry kind. A value
            // that is absent under an existing subkey comes back as null from GetValue. The
            // setting properties treat null and "" alike, as "use the default".
            using(LogManager.GetTracer(Logger))
            {
                try
                {
                    // The subkey is opened writable, the same way SetToRegistry opens it. The
                    // using block closes the handle on every path, including the early return.
                    using (var miveniaRegistryKey = Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true))
                    {
                        if (miveniaRegistryKey != null)
                            return (string) miveniaRegistryKey.GetValue(key);
                        Logger.Error(@"Fehler beim Lesen von Software\VB and VBA Program Settings\PictureDB\picdb aus der Registry");
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("Fehler beim Lesen von " + key + " aus der Registry: " + e.Message);
                }
                return "";
            }
        }

        /// <summary>
        /// Wert in die Registry schreiben
        /// </summary>
        /// <param name="key">Schlüsselname</param>
        /// <param name="content">Wert für diesen Schlüsselnamen</param>
        private void SetToRegistry(string key, string content)
        {
            using(LogManager.GetTracer(Logger))
            {
                try
                {
                    // A missing subkey is only logged, so the setting is not saved and the getters
                    // keep returning their defaults. Exceptions are also logged and swallowed, so
                    // no caller ever learns that a write failed.
                    using (var miveniaRegistryKey = Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true))
                    {
                        if (miveniaRegistryKey != null)
                            miveniaRegistryKey.SetValue(key, content);
                        else
                            Logger.Error("Fehler beim Schreiben von " + key + ": " + content +
                                         " in die Registry");
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("Fehler beim Schreiben von " + key + ": " + content +
                                 " in die Registry: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Anzahl der Bilder für die erste Stufe
        /// </summary>
        private int AnzahlBilderStufe1
        {
            get
            {
                using(LogManager.GetTracer(Logger))
                {
                    string settingsStufe1 = GetFromRegistry(MiveniaSettingsStufe1);
                    // The stored text must parse as an integer under the current culture, and
                    // empty or missing text gives 30. The setter writes invariant-culture digits,
                    // so a saved 45 is stored as "45" and reads back as 45.
                    return string.IsNullOrEmpty(settingsStufe1) ? 30 : int.Parse(settingsStufe1);
                }
            }
            set
            {
                using(LogManager.GetTracer(Logger))
                {
                    SetToRegistry(MiveniaSettingsStufe1, value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Anzahl der Bilder für die Stufen größer 1
        /// </summary>
        private int AnzahlBilderStufeN
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    string settingsStufeN = GetFromRegistry(MiveniaSettingsStufeN);
                    // Missing or empty text gives 1. The Load handler assigns this value to
                    // _trackBarStufeN after setting its Maximum to 10, so a stored value above 10
                    // makes that assignment throw.
                    return string.IsNullOrEmpty(settingsStufeN) ? 1 : int.Parse(settingsStufeN);
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    SetToRegistry(MiveniaSettingsStufeN, value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Maximale Anzahl der Top-Begriffe
        /// </summary>
        private int MaxAnzahlTopBegriffe
        {
            get
            {
                using(LogManager.GetTracer(Logger))
                {
                    string settingsMaxAnzahlTopBegriffe = GetFromRegistry(MiveniaSettingsMaxAnzahlTopBegriffe);
                    // The default of 30 lies inside the 10 to 500 range that the Load handler
                    // gives _txtAnzahlTopBegriffe. A stored value outside that range makes the
                    // Value assignment there throw.
                    return string.IsNullOrEmpty(settingsMaxAnzahlTopBegriffe) ? 30 : int.Parse(settingsMaxAnzahlTopBegriffe);
                }
            }
            set
            {
                using(LogManager.GetTracer(Logger))
                {
                    SetToRegistry(MiveniaSettingsMaxAnzahlTopBegriffe, value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Multiplikator für den Knotenradius 
        /// </summary>
        private int KnotenFaktor
        {
            get
            {
                using(LogManager.GetTracer(Logger))
                {
                    string miveniaKnotenFaktor = GetFromRegistry(MiveniaSettingsKnotenFaktor);
                    // The default is 1. The value is read once in the Load handler into
                    // _nodeFaktor and _trackKnoten, so a changed registry value only takes effect
                    // at the next load.
                    return string.IsNullOrEmpty(miveniaKnotenFaktor) ? 1 : int.Parse(miveniaKnotenFaktor);
                }
            }
            set
            {
                using(LogManager.GetTracer(Logger))
                {
                    SetToRegistry(MiveniaSettingsKnotenFaktor, value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Multiplikator für die Knotenkante 
        /// </summary>
        private int KantenFaktor
        {
            get
            {
                using(LogManager.GetTracer(Logger))
                {
                    string miveniaKantenFaktor = GetFromRegistry(MiveniaSettingsKantenFaktor);
                    // The default is 1. The value is copied into _radialFaktor and _trackKanten on
                    // load, and it has to fit that track bar's range or the assignment throws.
                    return string.IsNullOrEmpty(miveniaKantenFaktor) ? 1 : int.Parse(miveniaKantenFaktor);
                }
            }
            set
            {
                using(LogManager.GetTracer(Logger))
                {
                    SetToRegistry(MiveniaSettingsKantenFaktor, value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Knoten für Orte sollen gezeigt werden
        /// </summary>
        private bool ZeigeOrte
        {
            get
            {
                using(LogManager.GetTracer(Logger))
                {
                    string miveniaZeigeOrte = GetFromRegistry(MiveniaSettingsZeigeOrte);
                    // Missing or empty text means the nodes are shown. Otherwise only "ja", in any
                    // letter case, counts as true: "JA" gives true, while "nein", "1" or "yes"
                    // give false.
                    return !string.IsNullOrEmpty(miveniaZeigeOrte)
                               ? miveniaZeigeOrte.Equals("ja", StringComparison.OrdinalIgnoreCase)
                               : true;
                }
            }
            set
            {
                using(LogManager.GetTracer(Logger))
                {
                    // Writes "ja" or "nein", the two texts the getter tells apart.
                    SetToRegistry(MiveniaSettingsZeigeOrte, value ? "ja" : "nein");
                }
            }
        }

        /// <summary>
        /// Knoten für Worte sollen gezeigt werden
        /// </summary>
        private bool ZeigeWorte
        {
            get
            {
                using(LogManager.GetTracer(Logger))
                {
                    string miveniaZeigeWorte = GetFromRegistry(MiveniaSettingsZeigeWorte);
                    // Same rule as ZeigeOrte: missing or empty text gives true, and otherwise only
                    // "ja", ignoring case, gives true.
                    return !string.IsNullOrEmpty(miveniaZeigeWorte)
                               ? miveniaZeigeWorte.Equals("ja", StringComparison.OrdinalIgnoreCase)
                               : true;
                }
            }
            set
            {
                using(LogManager.GetTracer(Logger))
                {
                    SetToRegistry(MiveniaSettingsZeigeWorte, value ? "ja" : "nein");
                }
            }
        }

        /// <summary>
        /// Knoten für Personen sollen gezeigt werden
        /// </summary>
        private bool ZeigePersonen
        {
            get
            {
                using(LogManager.GetTracer(Logger))
                {
                    string miveniaZeigePersonen = GetFromRegistry(MiveniaSettingsZeigePersonen);
                    // Same rule as ZeigeOrte: missing or empty text defaults to true.
                    return !string.IsNullOrEmpty(miveniaZeigePersonen)
                               ? miveniaZeigePersonen.Equals("ja", StringComparison.OrdinalIgnoreCase)
                               : true;
                }
            }
            set
            {
                using(LogManager.GetTracer(Logger))
                {
                    SetToRegistry(MiveniaSettingsZeigePersonen, value ? "ja" : "nein");
                }
            }
        }

        /// <summary>
        /// Knoten für Kategorien sollen gezeigt werden
        /// </summary>
        private bool ZeigeKategorien
        {
            get
            {
                using(LogManager.GetTracer(Logger))
                {
                    string miveniaZeigeKategorien = GetFromRegistry(MiveniaSettingsZeigeKategorien);
                    // Same rule as ZeigeOrte: missing or empty text defaults to true, and any text
                    // other than "ja" gives false.
                    return !string.IsNullOrEmpty(miveniaZeigeKategorien)
                               ? miveniaZeigeKategorien.Equals("ja", StringComparison.OrdinalIgnoreCase)
                               : true;
                }
            }
            set
            {
                using(LogManager.GetTracer(Logger))
                {
                    SetToRegistry(MiveniaSettingsZeigeKategorien, value ? "ja" : "nein");
                }
            }
        }

        #endregion

        /// <summary>
        /// Raises OnlineStateChangedEvent, which the Load handler uses to switch
        /// recherchierenToolStripMenuItem on and off.
        /// </summary>
        private readonly NetworkConnectionAvailability _networkConnectionAvailability =
            new NetworkConnectionAvailability();

        /// <summary>
        /// Zeige den Tooltip-Text bei der ersten Stufe-1-Anzeige
        /// </summary>
        private bool _showReorgWarning = true;

        /// <summary>
        /// Page size that PrnFlow reports for the canvas, computed once in the constructor.
        /// </summary>
        private SizeF _pagesize = SizeF.Empty;

        /// <summary>
        /// Readonly, so this dictionary instance stays the same for the form's lifetime; the same
        /// holds for the three dictionaries below, one per node kind.
        /// </summary>
        private readonly Dictionary<string, Node> _mapSchlagworte = new Dictionary<string, Node>();

        private readonly Dictionary<string, Node> _mapOrte = new Dictionary<string, Node>();
        private readonly Dictionary<string, Node> _mapPersonen = new Dictionary<string, Node>();
        private readonly Dictionary<string, Node> _mapKategorien = new Dictionary<string, Node>();

        private readonly Dictionary<string, int> _mapBegriffAnzahl = new Dictionary<string, int>();

        /// <summary>
        /// Only stores the parent query dialog and builds the controls. Everything that reads
        /// registry settings or attaches handlers waits for DlgOverviewLoad, which runs before the
        /// form is first shown.
        /// </summary>
        public DlgOverview(DlgQuery dlg)
        {
            using (LogManager.GetTracer(Logger))
            {
                _dlgParent = dlg;
                InitializeComponent();

                // Lets the form receive key events before the focused control does.
                KeyPreview = true;

                Load += DlgOverviewLoad;

                // Flow Initialisieren
                _prnflow = new PrnFlow();
                // The page size is fetched once here and not refreshed later in this code.
                _pagesize = _prnflow.GetPageSize(_canvas);
            }
        }

        /// <summary>
        /// initializes and loads the three trees if not already done
        /// – is needed when the overview is not modal to the picturebrowser and therefore initialized before it (or it's picdb connection)
        /// </summary>
        public void InitTrees()
        {
            // _treesLoaded is set only after all four fills finish, so an exception from any fill
            // leaves it false and the next call fills all four trees again. The sand-timer
            // suspender is disposed when the block ends, also on an exception.
            if (!_treesLoaded)
            {
                using (Suspender.ShowSandTimerAndSuspend(this))
                {
                    Mivenia32.FillTree(ref _tvWorte, Mivenia32.DbFunktion.Schlagworte);
                    Mivenia32.FillTree(ref _tvOrte, Mivenia32.DbFunktion.Orte);
                    Mivenia32.FillPersonTree(ref _tvPersonen);
                    Mivenia32.FillTree(ref _tvKategorien, Mivenia32.DbFunktion.Kategorien);
                    _treesLoaded = true;
                }
            }
        }

        /// <summary>
        /// DlgOverview-Dialog laden
        /// </summary>
        private void DlgOverviewLoad(object sender, EventArgs e)
        {
            using(LogManager.GetTracer(Logger))
            {
                ApplyToolTips();
                toolStrip1.Visible = true;
                toolStrip2.Visible = true;
                toolStrip3.Visible = true;
                toolStrip4.Visible = true;
                toolStrip5.Visible = true;

                toolStrip1.Location = new Point(0, 0);
                toolStrip2.Location = new Point(0, 0);
                toolStrip4.Location = new Point(0, 0);
                toolStrip5.Location = new Point(0, 0);
                toolStrip3.Location = new Point(0, 0);

                // EventHandler für die NodeMouseClick-Ereignisse in den Bäumen anmelden
                _tvWorte.NodeMouseClick += TvWorteNodeMouseClick;
                _tvOrte.NodeMouseClick += TvOrteNodeMouseClick;
                _tvKategorien.NodeMouseClick += TvKategorienNodeMouseClick;

                // Each checkbox gets its stored value, mirrored into the matching _show field,
                // before its CheckedChanged handler is attached, so loading the setting does not
                // run that handler.
                _chkPersonen.Checked = _showPersonen = ZeigePersonen;
                _chkPersonen.CheckedChanged += ChkPersonenCheckedChanged;

                _chkOrte.Checked = _showOrte = ZeigeOrte;
                _chkOrte.CheckedChanged += ChkOrteCheckedChanged;

                _chkKategorien.Checked = _showKategorien = ZeigeKategorien;
                _chkKategorien.CheckedChanged += ChkKategorienCheckedChanged;

                _chkSchlagworte.Checked = _showSchlagworte = ZeigeWorte;
                _chkSchlagworte.CheckedChanged += ChkSchlagworteCheckedChanged;

                // default values for coordinates
                MiveniaNode.StdWidthNode = 15;
                MiveniaNode.StdHeightNode = 15;

                _networkConnectionAvailability.OnlineStateChangedEvent += _networkConnectionAvailability_OnlineStateChangedEvent;

                _radialFaktor = KantenFaktor;
                _nodeFaktor = KnotenFaktor;

                // A stored factor outside a track bar's Minimum to Maximum range makes these Value
                // assignments throw ArgumentOutOfRangeException.
                _trackKnoten.Value = _nodeFaktor;
                _trackKanten.Value = _radialFaktor;

                // Both ends of the date range start at the current year as text, so the first
                // display covers that single year.
                _datumVon = DateTime.Now.Year.ToString(CultureInfo.InvariantCulture);
                _datumBis = _datumVon;

                // Minimum and Maximum must be set before Value, because NumericUpDown rejects a
                // Value outside its range with an exception.
                _txtDatumJahr.Minimum = 1000;
                _txtDatumJahr.Maximum = DateTime.Now.Year;
                _txtDatumJahr.Value = DateTime.Now.Year;

                // The range 10 to 500 is set before the stored value is applied, and the registry
                // default of 30 falls inside it.
                _txtAnzahlTopBegriffe.Minimum = 10;
                _txtAnzahlTopBegriffe.Maximum = 500;

                _txtAnzahlTopBegriffe.Value = MaxAnzahlTopBegriffe;

                _mindestAnzahl.Minimum = 1;
                _mindestAnzahl.Maximum = 5000;

                // The stored first-level count feeds _mindestAnzahl, _trackStufe1 and _lblStufe1.
                // Its default of 30 fits the 1 to 5000 range set just above, while _trackStufe1
                // keeps its own range.
                _mindestAnzahlBilder = AnzahlBilderStufe1;

                // Registry-Eintrag holen
                _mindestAnzahl.Value = _mindestAnzahlBilder;

                _trackStufe1.Value = _mindestAnzahlBilder;
                _lblStufe1.Text = _mindestAnzahlBilder.ToString(CultureInfo.InvariantCulture);
                _trackStufe1.Scroll += TrackStufe1Scroll;

                // Maximum is set to 10 before Value, so a stored value up to 10 is accepted.
                _trackBarStufeN.Maximum = 10;

                _trackBarStufeN.Value = AnzahlBilderStufeN;
                _lblStufeN.Text = _trackBarStufeN.Value.ToString(CultureInfo.InvariantCulture);
                _trackBarStufeN.Scroll += TrackBarStufeNScroll;

                _drawingStyle = DrawingStyle.Round;

                toolStripComboBoxFavoriten.SelectedIndexChanged += ToolStripComboBoxFavoritenSelectedIndexChanged;
                _trackStufe1.MouseLeave += TrackStufe1MouseLeave;

                _tvOrte.MouseUp += TvOrteMouseUp;
                _tvWorte.MouseUp += TvWorteMouseUp;
                _tvKategorien.MouseUp += TvKategorienMouseUp;

                Resize += DlgOverviewResize;

                InitLassalleCanvas();
                EnableToolbarButtons();

                // Built last so that it captures the final _mindestAnzahlBilder, the four _show
                // flags and the current-year date range; the second argument starts empty.
                _anzeigeParameter = new AnzeigeParameter(_begriffsTyp, "", _datumVon, _datumBis, _mindestAnzahlBilder,
                                                         _showPersonen, _showSchlagworte, _showOrte, _showKategorien);
            }
        }

        // if one node from a tree is selected the full path will be written to a string which will be shown in a label next to the treeview: 
        private void TvOrteNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            using(LogManager.GetTracer(Logger))
            {
                _lblPathOrte.Text = GetNodePath(e.Node);
            }
        }

        private void TvWorteNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            using(LogManager.GetTracer(Logger))
            {
                _lblPathWorte.Text = GetNodePath(e.Node);
            }
        }

        private void TvKategorienNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _lblPathKategorien.Text = GetNodePath(e.Node);
            }
        }


        private void _networkConnectionAvailability_OnlineStateChangedEvent(bool bIsOnline)
        {
            using(LogManager.GetTracer(Logger))
            {
                // The menu item is enabled only while _networkConnectionAvailability reports
                // online.
                recherchierenToolStripMenuItem.Enabled = bIsOnline;
            }
        }

        /// <summary>
        /// Ereignis wen eine Maustaste gedrückt und losgelassen wird
        /// </summary>
        private void TvOrteMouseUp(object sender, MouseEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The permission check runs on every button release, even though TvMouseUp opens
                // the menu only for the right button. The four edit items are set from the
                // permission first, and TvMouseUp can then only narrow eineEbeneHöher further.
                bool currUserAllowed = Mivenia32.CurrentUserMayChangeOrtbaum;

                if (!currUserAllowed)
                {
                    Logger.Warn("Der aktuelle Benutzer verfügt nicht über das Recht, den Ortbaum zu verändern.");
                }
                löschenToolStripMenuItem.Enabled = currUserAllowed;
                umbenennenToolStripMenuItem.Enabled = currUserAllowed;
                eineEbeneHöherToolStripMenuItem.Enabled = currUserAllowed;
                anAndereStelleToolStripMenuItem.Enabled = currUserAllowed;

                // Offered only while the canvas has no nodes: with 0 nodes the item is enabled,
                // and with any node it is disabled.
                inDerGrafikZeigenToolStripMenuItem.Enabled = (_canvas.Nodes.Count == 0);

                TvMouseUp(e, _tvOrte);
            }
        }        

        /// <summary>
        /// Shared by the place, keyword and category handlers, which all open contextMenuStripTree.
        /// _currentTreeViewInContext records which tree opened the menu.
        /// </summary>
        private void TvMouseUp(MouseEventArgs e, TreeView tv)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (e.Button != MouseButtons.Right)  // Contextmenü nur im Falle, dass die Rechte Maustaste gedrückt wurde
                    return;

                Point clientPoint = new Point(e.X, e.Y);
                // GetNodeAt returns null over empty space, so no menu opens there.
                TreeNode tn = tv.GetNodeAt(clientPoint);
                if (tn == null)
                    return;

                // A right click alone does not select a TreeView node, so the node under the
                // cursor is selected here before the menu shows.
                tv.SelectedNode = tn;
                _currentTreeViewInContext = tv;

                // "One level up" needs a grandparent: a node directly under a root has no higher
                // place to move to. This is combined with the permission-based value set by the caller.
                // For example, a node at depth 2 (root, child, node) can move up, but a node at
                // depth 1 cannot.
                bool hatGrosselternknoten = (tn.Parent != null) && (tn.Parent.Parent != null);
                eineEbeneHöherToolStripMenuItem.Enabled = eineEbeneHöherToolStripMenuItem.Enabled && hatGrosselternknoten;

                contextMenuStripTree.Show(tv, clientPoint);
            }
        }

        /// <summary>
        /// Ereignis wenn eine Maustaste gedrückt und losgelassen wird
        /// </summary>
        private void TvWorteMouseUp(object sender, MouseEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Same sequence as TvOrteMouseUp, checked against the keyword-tree permission.
                bool currUserAllowed = Mivenia32.CurrentUserMayChangeSchlagwortbaum;

                if (!currUserAllowed)
                {
                    Logger.Warn("Der aktuelle Benutzer verfügt nicht über das Recht, den Schlagwortbaum zu verändern.");
                }
                löschenToolStripMenuItem.Enabled = currUserAllowed;
                umbenennenToolStripMenuItem.Enabled = currUserAllowed;
                eineEbeneHöherToolStripMenuItem.Enabled = currUserAllowed;
                anAndereStelleToolStripMenuItem.Enabled = currUserAllowed;

                inDerGrafikZeigenToolStripMenuItem.Enabled = (_canvas.Nodes.Count == 0);

                TvMouseUp(e, _tvWorte);
            }
        }

        /// <summary>
        /// Ereignis wenn eine Maustaste gedrückt und losgelassen wird
        /// </summary>
        private void TvKategorienMouseUp(object sender, MouseEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Same sequence as TvOrteMouseUp, checked against the category-tree permission.
                bool currUserAllowed = Mivenia32.CurrentUserMayChangeKategoriebaum;

                if (!currUserAllowed)
                {
                    Logger.Warn("Der aktuelle Benutzer verfügt nicht über das Recht, den Kategoriebaum zu verändern.");
                }
                löschenToolStripMenuItem.Enabled = currUserAllowed;
                umbenennenToolStripMenuItem.Enabled = currUserAllowed;
                eineEbeneHöherToolStripMenuItem.Enabled = currUserAllowed;
                anAndereStelleToolStripMenuItem.Enabled = currUserAllowed;

                inDerGrafikZeigenToolStripMenuItem.Enabled = (_canvas.Nodes.Count == 0);

                TvMouseUp(e, _tvKategorien);
            }
        }

        private void CanvasMouseHover(object sender, EventArgs e)
        {
            // Windows Forms delivers MouseWheel to the focused control, so focusing on hover lets
            // the wheel zoom without a click first.
            _canvas.Focus();
        }

        /// <summary>
        /// Ereignis wenn das Mausrad gedreht wird
        /// </summary>
        private void CanvasMouseWheel(object sender, MouseEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Only the sign of Delta counts, and each event zooms one step. A delta of 120 or
                // of 240 calls ZoomIn once, while 0 or -120 calls ZoomOut once.
                if (e.Delta > 0)
                    ZoomIn();
                else
                    ZoomOut();
            }
        }

        /// <summary>
        /// _lastNodeSelected comes from the preceding mouse-down, so a double click on empty space
        /// or on a link does nothing.
        /// </summary>
        private void CanvasDoubleClick(object sender, EventArgs e)
        {
            using(LogManager.GetTracer(Logger))
            {
                // betroffene Bilder aus der DB holen und in Browser markieren
                if (_lastNodeSelected != null)
                    MarkiereBilderZuSelektiertemKonoten();
            }
        }

        /// <summary>
        /// Ende Interaktion mit der Maus
        /// </summary>
        private void CanvasMouseUp(object sender, MouseEventArgs e)
        {
            // _lastNodeSelected is passed on unchanged, so ShowContextMenuOnItem receives null
            // when the press was not on a MiveniaNode.
            using(LogManager.GetTracer(Logger))
            {
                // Wenn der Cursor den Pan-Modus anzeigt, wird das Dragging per Maus beendet
                if (_canvas.MouseAction != MouseAction.Pan)
                    _canvas.MouseAction = (_canvas.CanDrawNode) ? MouseAction.DrawNode : MouseAction.Drag;

                ShowContextMenuOnItem(e, _lastNodeSelected);
            }
        }

        /// <summary>
        /// Beginn Interaktion mit der Maus
        /// </summary>
        private void CanvasMouseDown(object sender, MouseEventArgs e)
        {
            using(LogManager.GetTracer(Logger))
            {
                // Wenn der Cursor den Pan-Modus anzeigt, wird das Dragging per Maus beendet
                if (_canvas.MouseAction != MouseAction.Pan)
                    _canvas.MouseAction = (_canvas.CanDrawNode) ? MouseAction.DrawNode : MouseAction.Drag;

                // Anything other than a MiveniaNode, such as a link or empty space, clears the
                // selection.
                _lastNodeSelected = _canvas.PointedItem as MiveniaNode;
            }
        }

        private void DlgOverviewResize(object sender, EventArgs e)
        {
            using(LogManager.GetTracer(Logger))
            {
                // wenn die "Alles" Zoomfunktion beim Resize Event des Formulars
                if (_isZoomAll)  
                    ZoomAll();              // nachziehen
            }
        }

        // Property, die alle Knoten zurückgibt
        
        private IEnumerable<Node> Nodes
        {
            // A lazy iterator: each enumeration walks _canvas.Nodes afresh, so the filtered
            // properties and counts below reflect the canvas at the moment they are read.
            get
            {
                foreach (Node node in _canvas.Nodes)
                {
                    yield return node;
                }
            }
        }

        /// <summary>
        /// Liste akuteller Ort-Knoten dieser Darstellung.
        /// Enthält auch die MiveniaNodes der Standard-Darstellung (wo ein Ort-Knoten ist, ist auch ein Sto-Knoten).
        /// </summary>

        private IEnumerable<MiveniaNode> MiveniaNodes
        {
            // Skips plain Nodes and returns every MiveniaNode whatever its Typ, unlike the
            // Typ-filtered properties below.
            get
            {
                foreach (var node in Nodes)
                {
                    var pnode = node as MiveniaNode;
                    if (pnode != null)
                    {
                        yield return pnode;
                    }
                }
            }
        }

        /// <summary>
        /// Liste akuteller Schlagwort-Knoten.
        /// </summary>

        private IEnumerable<Node> NodesSchlagwort
        {
            get
            {
                foreach (var node in Nodes)
                {
                    var pnode = node as MiveniaNode;
                    // Node kinds are told apart by the Typ string. "MiveniaStoNode" marks keyword
                    // nodes.
                    if ((pnode != null) && (pnode.Typ == "MiveniaStoNode"))
                    {
                        yield return pnode;
                    }
                }
            }
        }

        /// <summary>
        /// Liste akuteller Ort-Knoten.
        /// </summary>

        private IEnumerable<Node> NodesOrt
        {
            // The Typ comparison is ordinal and case-sensitive, so only the exact text
            // "MiveniaOrtNode" matches. Results are typed as Node even though each one is a
            // MiveniaNode.
            get
            {
                foreach (var node in Nodes)
                {
                    var pnode = node as MiveniaNode;
                    if ((pnode != null) && (pnode.Typ == "MiveniaOrtNode"))
                    {
                        yield return pnode;
                    }
                }
            }
        }

        /// <summary>
        /// Liste akuteller Kategorie-Knoten.
        /// </summary>

        private IEnumerable<Node> NodesKategorie
        {
            get
            {
                foreach (var node in Nodes)
                {
                    var pnode = node as MiveniaNode;
                    // Matches the exact Typ text "MiveniaKatNode".
                    if ((pnode != null) && (pnode.Typ == "MiveniaKatNode"))
                    {
                        yield return pnode;
                    }
                }
            }
        }

        /// <summary>
        /// Liste akuteller Personennamen-Knoten.
        /// </summary>

        private IEnumerable<Node> NodesPerson
        {
            get
            {
                foreach (var node in Nodes)
                {
                    var pnode = node as MiveniaNode;
                    // Matches the exact Typ text "MiveniaPerNode".
                    if ((pnode != null) && (pnode.Typ == "MiveniaPerNode"))
                    {
                        yield return pnode;
                    }
                }
            }
        }

        /// <summary>
        /// Liste aller selektierten Knoten.
        /// </summary>

        private IEnumerable<Node> SelectedNodes
        {
            get
            {
                foreach (var node in _canvas.SelectedItems)
                {
                    // Selected items that are not MiveniaNodes are yielded as null, so callers
                    // must allow for null entries. CountSelectedNodes counts them too.
                    yield return node as MiveniaNode;
                }
            }
        }

        // Methode, die die Anzahl der Knoten eines Enumerable zurückgibt

        private static int CountEnumerable<T>(IEnumerable<T> enumerable)
        {
            // Walks the whole sequence once, so each Count property costs a full pass over the
            // canvas on every read; an empty sequence gives 0. Null entries, which SelectedNodes
            // can yield, are counted like any other entry.
            int nCount = 0;
            foreach (var value in enumerable)
            {
                nCount = nCount + 1;
            }
            return nCount;
        }

        /// <summary>
        /// Anzahl der akutell verwendeten Knoten.
        /// </summary>
        private int CountNodes
        {
            get
            {
                return CountEnumerable(Nodes);
            }
        }

        /// <summary>
        /// Anzahl der akutell selektierten Knoten.
        /// </summary>
        private int CountSelectedNodes
        {
            get
            {
                return CountEnumerable(SelectedNodes);
            }
        }

        /// <summary>
        /// Anzahl der akutell verwendeten Schlagwort-Knoten.
        /// </summary>
        private int CountNodesSchlagworte
        {
            get
            {
                return CountEnumerable(NodesSchlagwort);
            }
        }

        /// <summary>
        /// Anzahl der akutell verwendeten Ort-Knoten.
        /// </summary>
        private int CountNodesOrte
        {
            get
            {
                return CountEnumerable(NodesOrt);
            }
        }

        /// <summary>
        /// Anzahl der akutell verwendeten Kategorie-Knoten.
        /// </summary>
        private int CountNodesKategorie
        {
            get
            {
                return CountEnumerable(NodesKategorie);
            }
        }

        /// <summary>
        /// Anzahl der akutell verwendeten Personennamen-Knoten.
        /// </summary>
        private int CountNodesPerson
        {
            get
            {
                return CountEnumerable(NodesPerson);
            }
        }

        private int MaximaleAnzahlTopBegriffe
        {
            get
            {
                // Reads the live control, not the registry, and the cast drops any fractional part
                // of the decimal Value. After load the result lies between 10 and 500;
                // MaxAnzahlTopBegriffe is the stored counterpart.
                return (int) _txtAnzahlTopBegriffe.Value;
            }
        }

        /// <summary>
        /// Aktuelle Zeichnungsorientierung.
        /// </summary>
        private Orientierung MapOrientierung
        {
            get
            {
                return _orientation;
            }
            set
            {
                using(LogManager.GetTracer(Logger))
                {
                    // _orientation is assigned before the switch. An undefined enum value is
                    // therefore stored and the setter then throws, leaving the two layout fields
                    // at their earlier values.
                    _orientation = value;

                    switch (value)
                    {
                        // Each compass value pairs a tree-layout side with a horizontal-layout
                        // constant. For example, Nord gives tree orientation Top with
                        // HORIZONTALLY_LEFT_TO_RIGHT, and Sued gives Bottom with
                        // HORIZONTALLY_RIGHT_TO_LEFT.
                        case Orientierung.Nord:
                            _lastTreeOrientation = Lassalle.Flow.Layout.Tree.Orientation.Top;
                            _lastHorizontalOrientation = HORIZONTALLY_LEFT_TO_RIGHT;
                            break;
                        case Orientierung.Ost:
                            _lastTreeOrientation = Lassalle.Flow.Layout.Tree.Orientation.Left;
                            _lastHorizontalOrientation = HORIZONTALLY_TOP_DOWN;
                            break;
                        case Orientierung.Sued:
                            _lastTreeOrientation = Lassalle.Flow.Layout.Tree.Orientation.Bottom;
                            _lastHorizontalOrientation = HORIZONTALLY_RIGHT_TO_LEFT;
                            break;
                        case Orientierung.West:
                            _lastTreeOrientation = Lassalle.Flow.Layout.Tree.Orientation.Right;
                            _lastHorizontalOrientation = HORIZONTALLY_DOWN_TOP;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("value");
                    }
                }
            }
        }

        /// <summary>
        /// Sortiert ein TreeNode alphanumerisch. Die Ordnung der ersten Ebene wird nicht verändert (das sind ja hoffentlich Ober-Oberbegriffe,
        /// die in vorher festgelegter Reihenfolge kommen müssen).
        /// </summary>
        /// <param name="targetNode">zu sortierender Knoten</param>
        private static void SortTreeElement(TreeNode targetNode)
        {
            // Only the direct children of targetNode are reordered, not deeper levels. A null
            // node, or one with 0 or 1 children, is left unchanged.
            if ((targetNode != null) && (targetNode.Nodes.Count > 1))   // lohnt nur, wenn mehr als ein Element in der Liste ist
            {
                // sort  
                ArrayList treeNodeSorter = new ArrayList(targetNode.Nodes.Count);

                foreach (TreeNode tn in targetNode.Nodes)
                {
                    treeNodeSorter.Add(tn);
                }

                treeNodeSorter.Sort(new NodeSorter());

                // and back
                targetNode.Nodes.Clear();
                // The same TreeNode objects are re-added after Clear, so each keeps its own
                // children.
                foreach (TreeNode tn in treeNodeSorter)
                {
                    targetNode.Nodes.Add(tn);
                }                
            }
        }
    }
}
