using System;
using System.Drawing;
using System.Windows.Forms;
using Lassalle.Flow;
using Lassalle.Flow.Layout;
using Lassalle.Flow.Layout.Tree;
using Lassalle.PrnFlow;
using com.mivenia.query.core;

namespace com.mivenia.query.dialogs
{
    public partial class DlgOverview
    {
        // Einstellungen der Grafik: neben mivenias eigenen Einstellungen des Benutzers
        private const string MiveniaRegistryKey = @"Software\VB and VBA Program Settings\PictureDB\picdb";
        private const string MiveniaSettingsStufe1 = "UebersichtStufe1";
        private const string MiveniaSettingsStufeN = "UebersichtStufeN";
        private const string MiveniaSettingsMaxAnzahlTopBegriffe = "UebersichtMaxAnzahlTopBegriffe";
        private const string MiveniaSettingsKnotenFaktor = "UebersichtKnotenFaktor";
        private const string MiveniaSettingsKantenFaktor = "UebersichtKantenFaktor";
        private const string MiveniaSettingsZeigeOrte = "UebersichtZeigeOrte";
        private const string MiveniaSettingsZeigeWorte = "UebersichtZeigeWorte";
        private const string MiveniaSettingsZeigePersonen = "UebersichtZeigePersonen";
        private const string MiveniaSettingsZeigeKategorien = "UebersichtZeigeKategorien";

        // Anordnung der Ebenen im hierarchischen Layout je Himmelsrichtung
        private const LayerOrientation HORIZONTALLY_LEFT_TO_RIGHT = LayerOrientation.LeftToRight;
        private const LayerOrientation HORIZONTALLY_TOP_DOWN = LayerOrientation.TopDown;
        private const LayerOrientation HORIZONTALLY_RIGHT_TO_LEFT = LayerOrientation.RightToLeft;
        private const LayerOrientation HORIZONTALLY_DOWN_TOP = LayerOrientation.DownTop;

        private readonly DlgQuery _dlgParent;
        private readonly PrnFlow _prnflow;
        private bool _treesLoaded;
        private bool _showPersonen, _showSchlagworte, _showOrte, _showKategorien, _showGrid, _isZoomAll;
        private string _datumVon, _datumBis;
        private int _mindestAnzahlBilder, _nodeFaktor, _radialFaktor;
        private DrawingStyle _drawingStyle;
        private Orientierung _orientation;
        private Lassalle.Flow.Layout.Tree.Orientation _lastTreeOrientation;
        private LayerOrientation _lastHorizontalOrientation;
        private BegriffsTyp _begriffsTyp;
        // bis zur ersten Auswahl gibt es keinen Begriff, der gezeigt werden könnte
        private AnzeigeParameter _anzeigeParameter = new AnzeigeParameter(BegriffsTyp.Schlagwort, "", "", "", 0, true, true, true, true);
        private MiveniaNode _lastNodeSelected;
        private TreeView _currentTreeViewInContext;

        private AddFlow _canvas;
        private TabControl tabControl1;
        private SplitContainer splitContainer9;
        private ToolStrip toolStrip1, toolStrip2, toolStrip3, toolStrip4, toolStrip5;
        private ToolStripDropDownButton toolStripDropDownButtonBegriffe;
        private ToolStripComboBox toolStripComboBoxFavoriten;
        private ToolStripButton toolStripButtonAddSchlagwort, toolStripButtonAddOrt, toolStripButtonAddKategorie, toolStripButtonAddPerson,
                                toolStripButtonClear, toolStripButtonRefresh, toolStripButtonTreeNorth, toolStripButtonTreeSouth,
                                toolStripButtonTreeEast, toolStripButtonTreeWest, toolStripButtonTreeRadial, toolStripButtonZoomIn,
                                toolStripButtonZoomOut, toolStripButtonZoomAll, toolStripButtonZoomOrig, toolStripButtonShowGrid,
                                toolStripButtonPrint, toolStripButtonPrintPreview, toolStripButtonPageSetup, toolStripButtonExportImage,
                                toolStripButtonExportVektor, toolStripButtonEinstellungen;
        private Label _lblMessageNoItems, _lblCountSchlagworte, _lblCountOrte, _lblCountKategorien, _lblCountPersonen, _lblStufe1,
                      _lblStufeN, _lblPathWorte, _lblPathOrte, _lblPathKategorien;
        private TrackBar _trackKnoten, _trackKanten, _trackStufe1, _trackBarStufeN;
        private NumericUpDown _mindestAnzahl, _txtAnzahlTopBegriffe, _txtDatumJahr;
        private RadioButton _radioDatumJahr, _radioDatumOhneBegrenzung;
        private CheckBox _chkSchlagworte, _chkOrte, _chkKategorien, _chkPersonen;
        private TextBox _txtBegriffSucheInBaumen, txtFindWort, txtFindOrt, txtFindKategorie;
        private TreeView _tvWorte, _tvOrte, _tvKategorien, _tvPersonen;
        private ContextMenuStrip contextMenuCanvas, contextMenuNode, contextMenuStripTree;
        private ToolStripMenuItem schlagworteToolStripMenuItemSchlagworte, orteToolStripMenuItemOrte, kategorienToolStripMenuItemKategorien,
                                  personenToolStripMenuItemPersonen, personEingebenToolStripMenuItem, ortEingebenToolStripMenuItem,
                                  schlagwortEingebenToolStripMenuItem, kategorieEingebenToolStripMenuItem, grafikLöschenToolStripMenuItem,
                                  erweiternToolStripMenuItem, suchenToolStripMenuItem, imBaumAnzeigenToolStripMenuItem,
                                  verschiebenToolStripMenuItem1, recherchierenToolStripMenuItem, löschenToolStripMenuItem,
                                  umbenennenToolStripMenuItem, eineEbeneHöherToolStripMenuItem, anAndereStelleToolStripMenuItem,
                                  inDerGrafikZeigenToolStripMenuItem, recherchierenToolStripMenuItem1;

        private void InitializeComponent()
        {
            ToolStripButton B(string text, EventHandler click) => new ToolStripButton(text, null, click) { DisplayStyle = ToolStripItemDisplayStyle.Text };
            ToolStripMenuItem M(string text, EventHandler click) => new ToolStripMenuItem(text, null, click);
            ToolStrip S(params ToolStripItem[] items)
            {
                var strip = new ToolStrip { Dock = DockStyle.None, GripStyle = ToolStripGripStyle.Hidden };
                strip.Items.AddRange(items);
                return strip;
            }
            Label L(string text) => new Label { Text = text, AutoSize = true };
            SuspendLayout();

            // Grafik: Werkzeugleisten über der Zeichenfläche, rechts die Einstellungen
            toolStripDropDownButtonBegriffe = new ToolStripDropDownButton("Top-Begriffe");
            toolStripDropDownButtonBegriffe.DropDownItems.AddRange(new ToolStripItem[] {
                schlagworteToolStripMenuItemSchlagworte = M("Schlagworte", SchlagworteToolStripMenuItemSchlagworteClick1),
                orteToolStripMenuItemOrte = M("Orte", OrteToolStripMenuItemOrteClick1),
                kategorienToolStripMenuItemKategorien = M("Kategorien", KategorienToolStripMenuItemKategorienClick1),
                personenToolStripMenuItemPersonen = M("Personen", PersonenToolStripMenuItemPersonenClick1) });
            toolStripComboBoxFavoriten = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 250 };
            toolStrip1 = S(toolStripDropDownButtonBegriffe, toolStripComboBoxFavoriten);
            toolStrip2 = S(toolStripButtonAddSchlagwort = B("Schlagwort", ToolStripButtonAddSchlagwortClick),
                           toolStripButtonAddOrt = B("Ort", ToolStripButtonAddOrtClick),
                           toolStripButtonAddKategorie = B("Kategorie", ToolStripButtonAddKategorieClick),
                           toolStripButtonAddPerson = B("Person", ToolStripButtonAddPersonClick),
                           toolStripButtonRefresh = B("Neu anzeigen", ToolStripButtonRefreshClick),
                           toolStripButtonClear = B("Löschen", ToolStripButtonClearClick));
            toolStrip3 = S(toolStripButtonTreeNorth = B("Nord", ToolStripButtonTreeNorthClick1),
                           toolStripButtonTreeSouth = B("Süd", ToolStripButtonTreeSouthClick1),
                           toolStripButtonTreeEast = B("Ost", ToolStripButtonTreeEastClick1),
                           toolStripButtonTreeWest = B("West", ToolStripButtonTreeWestClick1),
                           toolStripButtonTreeRadial = B("Stern", ToolStripButtonTreeRadialClick1));
            toolStrip4 = S(toolStripButtonZoomIn = B("+", ToolStripButtonZoomInClick),
                           toolStripButtonZoomOut = B("-", ToolStripButtonZoomOutClick),
                           toolStripButtonZoomAll = B("Alles", ToolStripButtonZoomAllClick),
                           toolStripButtonZoomOrig = B("1:1", ToolStripButtonZoomOrigClick),
                           toolStripButtonShowGrid = B("Raster", ToolStripButtonShowGridClick));
            toolStrip5 = S(toolStripButtonPrint = B("Drucken", ToolStripButtonPrintClick),
                           toolStripButtonPrintPreview = B("Vorschau", ToolStripButtonPrintPreviewClick),
                           toolStripButtonPageSetup = B("Seite", ToolStripButtonPageSetupClick),
                           toolStripButtonExportImage = B("Bild", ToolStripButtonExportImageClick),
                           toolStripButtonExportVektor = B("SVG", ToolStripButtonExportVektorClick),
                           toolStripButtonEinstellungen = B("Einstellungen", ToolStripButtonEinstellungenClick));
            var toolbars = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            toolbars.Controls.AddRange(new Control[] { toolStrip1, toolStrip2, toolStrip3, toolStrip4, toolStrip5 });
            _canvas = new AddFlow { Dock = DockStyle.Fill, Name = "_canvas" };
            _lblMessageNoItems = new Label { Dock = DockStyle.Top, AutoSize = true, ForeColor = Color.DarkRed, Visible = false };

            var settings = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            void Row(string caption, params Control[] controls)
            {
                settings.Controls.Add(L(caption));
                settings.Controls.AddRange(controls);
            }
            Row("Knotengröße", _trackKnoten = new TrackBar { Minimum = 1, Maximum = 10, Value = 1 });
            Row("Kantenlänge (Stern)", _trackKanten = new TrackBar { Minimum = 1, Maximum = 10, Value = 1 });
            Row("Mindestanzahl Bilder 1. Stufe", _trackStufe1 = new TrackBar { Minimum = 1, Maximum = 100, Value = 30, TickFrequency = 10 }, _lblStufe1 = L(""));
            Row("Mindestanzahl Bilder weitere Stufen", _trackBarStufeN = new TrackBar { Minimum = 1, Value = 1 }, _lblStufeN = L(""));
            Row("Mindestanzahl Bilder", _mindestAnzahl = new NumericUpDown { Minimum = 1, Maximum = 5000, Value = 30 });
            Row("Top-Begriffe", _txtAnzahlTopBegriffe = new NumericUpDown { Minimum = 10, Maximum = 500, Value = 30 });
            Row("Zeitraum", _radioDatumJahr = new RadioButton { Text = "Jahr", AutoSize = true, Checked = true },
                _txtDatumJahr = new NumericUpDown { Minimum = 1000, Maximum = 3000, Value = 1000 },
                _radioDatumOhneBegrenzung = new RadioButton { Text = "ohne Begrenzung", AutoSize = true });
            Row("Anzeigen", _chkSchlagworte = new CheckBox { Text = "Schlagworte", AutoSize = true },
                _chkOrte = new CheckBox { Text = "Orte", AutoSize = true },
                _chkKategorien = new CheckBox { Text = "Kategorien", AutoSize = true },
                _chkPersonen = new CheckBox { Text = "Personen", AutoSize = true });
            Row("Knoten in der Grafik (Schlagworte, Orte, Kategorien, Personen)", _lblCountSchlagworte = L("0"), _lblCountOrte = L("0"),
                _lblCountKategorien = L("0"), _lblCountPersonen = L("0"));
            _trackKnoten.Scroll += TrackKnotenScroll;
            _trackKanten.Scroll += TrackKantenScroll;
            _txtAnzahlTopBegriffe.ValueChanged += TxtAnzahlTopBegriffeValueChanged;
            _txtDatumJahr.ValueChanged += TxtDatumJahrValueChanged;
            _radioDatumJahr.CheckedChanged += RadioDatumJahrCheckedChanged;
            _radioDatumOhneBegrenzung.CheckedChanged += RadioDatumOhneBegrenzungCheckedChanged;

            splitContainer9 = new SplitContainer { Size = new Size(980, 400), FixedPanel = FixedPanel.Panel2 };
            splitContainer9.SplitterDistance = 720;
            splitContainer9.Dock = DockStyle.Fill;
            splitContainer9.Panel1.Controls.AddRange(new Control[] { _canvas, _lblMessageNoItems, toolbars });
            splitContainer9.Panel2.Controls.Add(settings);

            // Begriffsbäume: ein Suchfeld für alle, je Baum ein eigenes Suchfeld und der Pfad des gewählten Begriffs
            _txtBegriffSucheInBaumen = new TextBox { Dock = DockStyle.Top };
            _txtBegriffSucheInBaumen.TextChanged += TxtBegriffSucheInBaumenTextChanged;
            var trees = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 4, RowCount = 4 };
            void Column(int column, string caption, TextBox find, EventHandler findChanged, out TreeView tree, Label path)
            {
                trees.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25));
                trees.Controls.Add(L(caption), column, 0);
                if (find != null)
                {
                    find.Dock = DockStyle.Fill;
                    find.TextChanged += findChanged;
                    trees.Controls.Add(find, column, 1);
                }
                trees.Controls.Add(tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false }, column, 2);
                if (path != null) trees.Controls.Add(path, column, 3);
            }
            Column(0, "Schlagworte", txtFindWort = new TextBox(), TxtFindWortTextChanged, out _tvWorte, _lblPathWorte = L(""));
            Column(1, "Orte", txtFindOrt = new TextBox(), TxtFindOrtTextChanged, out _tvOrte, _lblPathOrte = L(""));
            Column(2, "Kategorien", txtFindKategorie = new TextBox(), TxtFindKategorieTextChanged, out _tvKategorien, _lblPathKategorien = L(""));
            Column(3, "Personen", null, null, out _tvPersonen, null);
            trees.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            trees.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            trees.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            trees.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            tabControl1 = new TabControl { Dock = DockStyle.Fill };
            tabControl1.TabPages.Add(new TabPage("Grafik"));
            tabControl1.TabPages.Add(new TabPage("Begriffsbäume"));
            tabControl1.TabPages[0].Controls.Add(splitContainer9);
            tabControl1.TabPages[1].Controls.AddRange(new Control[] { trees, _txtBegriffSucheInBaumen });

            // Kontextmenüs: Grafikhintergrund, Grafikknoten, Baumknoten
            contextMenuCanvas = new ContextMenuStrip();
            contextMenuCanvas.Items.AddRange(new ToolStripItem[]
            {
                personEingebenToolStripMenuItem = M("Person eingeben...", PersonEingebenToolStripMenuItemClick),
                ortEingebenToolStripMenuItem = M("Ort eingeben...", OrtEingebenToolStripMenuItemClick),
                schlagwortEingebenToolStripMenuItem = M("Schlagwort eingeben...", SchlagwortEingebenToolStripMenuItemClick),
                kategorieEingebenToolStripMenuItem = M("Kategorie eingeben...", KategorieEingebenToolStripMenuItemClick),
                grafikLöschenToolStripMenuItem = M("Grafik löschen", GrafikLöschenToolStripMenuItemClick)
            });
            contextMenuNode = new ContextMenuStrip();
            contextMenuNode.Items.AddRange(new ToolStripItem[]
            {
                erweiternToolStripMenuItem = M("Erweitern", ErweiternToolStripMenuItemClick),
                suchenToolStripMenuItem = M("Bilder suchen", SuchenToolStripMenuItemClick),
                imBaumAnzeigenToolStripMenuItem = M("Im Baum anzeigen", ImBaumAnzeigenToolStripMenuItemClick),
                verschiebenToolStripMenuItem1 = M("Verschieben...", VerschiebenToolStripMenuItem1Click),
                recherchierenToolStripMenuItem = M("Im Internet recherchieren", RecherchierenToolStripMenuItemClick)
            });
            contextMenuStripTree = new ContextMenuStrip();
            contextMenuStripTree.Items.AddRange(new ToolStripItem[]
            {
                löschenToolStripMenuItem = M("Löschen", LöschenToolStripMenuItemClick),
                umbenennenToolStripMenuItem = M("Umbenennen...", UmbenennenToolStripMenuItemClick),
                eineEbeneHöherToolStripMenuItem = M("Eine Ebene höher", EineEbeneHöherToolStripMenuItemClick),
                anAndereStelleToolStripMenuItem = M("An andere Stelle...", AnAndereStelleToolStripMenuItemClick),
                inDerGrafikZeigenToolStripMenuItem = M("In der Grafik zeigen", InDerGrafikZeigenToolStripMenuItemClick),
                recherchierenToolStripMenuItem1 = M("Im Internet recherchieren", RecherchierenToolStripMenuItem1Click)
            });

            ClientSize = new Size(980, 440);
            Controls.Add(tabControl1);
            Name = "DlgOverview";
            Text = "Grafische Auswertung";
            ResumeLayout(false);
        }
    }
}
