namespace com.mivenia.query.dialogs
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    #region using

    using Lassalle.Flow;
    using Lassalle.Flow.Layout.Hierarchic;
    using Lassalle.Flow.Layout.Tree;
    using Lassalle.Flow.SVG;

    using com.mivenia.framework.common.logging;
    using com.mivenia.query.core;

    #endregion

    /// <summary>
    /// Dialog zur Anzeige der eigenen Begriff-Datenbasis auf der GUI.
    /// </summary>
    public partial class DlgOverview : Form
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DlgOverview));

        /// <summary>
        /// Exportiert die Ergebnisgrafik als SVG Datei.
        /// </summary>
        private void ToolStripButtonExportVektorClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SaveFileDialog fileDialog = new SaveFileDialog
                {
                    Title = "Als Vektordatei speichern",
                    DefaultExt = ".svg",
                    AddExtension = true,
                    Filter = "SVG file(*.svg)|*.svg"
                };

                if (fileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Exportiert die aktuell sichtbaren Begriffe, also die Grafik.
                System.Xml.XmlDocument serializedFlowChart = SVGFlow.FlowToSVG(_canvas);
                serializedFlowChart.Save(fileDialog.FileName);
                // The saved file is opened with whatever program the shell has for .svg.
                Process.Start(fileDialog.FileName);
            }
        }

        /// <summary>
        /// TrackBar Event, welches die Änderung stattfindet, nachdem man den Regler losgelassen hat. Somit wird immer nur
        /// eine Aktualisierung der Ergebnisgrafik ausgelöst anstatt vieler einzelner.
        /// </summary>
        private void TrackStufe1MouseLeave(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                int value;
                // prüft, ob der Wert im Regler in einem verarbeitbar ist. 
                // das trifft nicht zu, wenn vor der Bestätigung mithilfe der Tastatur noch Buchstaben eingegeben werden, 
                // die nicht zulässig sind.
                if (int.TryParse(_trackStufe1.Value.ToString(CultureInfo.InvariantCulture), out value) && value >= 1)
                {
                    _mindestAnzahlBilder = value;
                    _lblStufe1.Text = value.ToString(CultureInfo.InvariantCulture);
                    AnzahlBilderStufe1 = _mindestAnzahlBilder;
                    // The diagram is rebuilt only here, once the pointer leaves the slider, not on
                    // every Scroll step. This keeps it to one rebuild per adjustment.
                    ShowTopBegriff(false);
                }
                else
                {
                    _trackStufe1.Value = _mindestAnzahlBilder;
                }
            }
        }

        /// <summary>
        /// TrackBar Event, wenn der Regler bewegt wird, anschließenden Preview der Ergebnisgrafik durchzuführen.
        /// </summary>
        private void TrackBarStufeNScroll(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _lblStufeN.Text = _trackBarStufeN.Value.ToString(CultureInfo.InvariantCulture);
                // Unlike level 1, level N takes the slider value on every Scroll step.
                AnzahlBilderStufeN = _trackBarStufeN.Value;
            }
        }

        /// <summary>
        /// TrackBar Event, wenn der Regler bewegt wird, anschließenden Preview der Ergebnisgrafik durchzuführen.
        /// </summary>
        private void TrackStufe1Scroll(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // While dragging, only the label follows the slider. The minimum itself is applied
                // in TrackStufe1MouseLeave.
                _lblStufe1.Text = _trackStufe1.Value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Löschen der Grafik, nachdem der Benutzer per Rückfrage zugestimt hat.
        /// </summary>
        private void GrafikLöschenToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Abfragen, ob die alte Grafik gelöscht werden darf und ggf. löschen.
                ClearAfterQuestion();
            }
        }

        /// <summary>
        /// Event findet statt, wenn bei aktiver TreeView-Suche eine Änderung im Textfeld vorgenommen wird 
        /// und überträgt den Text auf die beiden anderen TreeView Suchfelder.
        /// </summary>
        private void TxtBegriffSucheInBaumenTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Nur ein Suchfeld, so dass die restlichen Felder identisch sind.
                txtFindOrt.Text = _txtBegriffSucheInBaumen.Text;
                txtFindWort.Text = _txtBegriffSucheInBaumen.Text;
                txtFindKategorie.Text = _txtBegriffSucheInBaumen.Text;
            }
        }

        /// <summary>
        /// ContextMenu Event: Wechselt von der grafischen Ausgabe und sucht im Baum
        /// nach dem markierten Begriff und zeigt diesen an.
        /// </summary>
        private void ImBaumAnzeigenToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_lastNodeSelected == null)
                {
                    return;
                }

                // Setting the search text fills all three tree search fields through TextChanged,
                // and then the view switches to the tree tab.
                _txtBegriffSucheInBaumen.Text = _lastNodeSelected.InternalText;
                tabControl1.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// ContextMenu Event, wenn der Begriff umbenannt werden soll und sich innerhalb der lexikalischen
        /// Datenbasis geändert werden soll.
        /// </summary>
        private void UmbenennenToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Dialog für die Eingabe vom neuen Namen öffnen.
                OpenDialogForRenameNode();
            }
        }

        /// <summary>
        /// Öffnet den Dialog für die Umbenennung eines Begriffes.
        /// </summary>
        private void OpenDialogForRenameNode()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Vorher markierter Knoten, der umbenannt werden soll.
                TreeNode selectedNode = _currentTreeViewInContext.SelectedNode;

                // Alle verknüpfen Namen in Liste sammeln.
                List<string> nodes = new List<string>();
                GetList(_currentTreeViewInContext, ref nodes);

                // SelectDlg Klasse erzeugen und Sammelliste übergeben. Somit kann nur in der Liste gefundene Text eingegeben werden.
                string baum = _currentTreeViewInContext.Nodes[0].Text;
                // The dialog gets every term of the current tree, so only text found in that list
                // can be entered. The root text names which tree it is.
                DlgNew dlg = new DlgNew(nodes, baum, "Bitte geben Sie den neuen Text ein.", false);
                dlg.Suchbegriff = selectedNode.Text;

                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    Logger.Info("Umbenennen durch Benutzer abgebrochen.");
                    return;
                }

                // A new name equal to the old one would be a rename onto itself, so it is stopped
                // before the database is touched.
                if (selectedNode.Text.Equals(dlg.Suchbegriff))
                {
                    Logger.Warn("Umbenennen nicht möglich, da Quell- und Zielknoten identisch");
                    return;
                }

                // The tree node is only renamed after RenameDb succeeds. After that the parent is
                // sorted again so the new text lands in ordinal order.
                bool bresult = RenameDb(selectedNode.Text, dlg.Suchbegriff);
                if (!bresult)
                {
                    Logger.Warn("Umbenennen fehlgeschlagen " + selectedNode.Text + " -> " + dlg.Suchbegriff);
                    return;
                }

                selectedNode.Text = dlg.Suchbegriff;
                SortTreeElement(selectedNode.Parent);
            }
        }

        /// <summary>
        /// Verschiebt den Knoten eine Ebene höher.
        /// </summary>
        private void EineEbeneHöherToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                TreeNode selectedNode = _currentTreeViewInContext.SelectedNode;
                TreeNode newNode = (TreeNode)selectedNode.Clone();

                // wenn selected node gleich root oder parent der selected node root ist, raus
                if (selectedNode.Parent == null || selectedNode.Parent.Parent == null)
                {
                    return;
                }

                // The database move comes first. The tree is only rebuilt when it succeeds, so a
                // failed move leaves the tree unchanged.
                bool bResult = MoveNode(selectedNode.Text, selectedNode.Parent.Parent.Text);

                if (bResult)
                {
                    // The clone must be added before Remove, because Remove detaches the original
                    // from its parent and with it the only path to the grandparent.
                    selectedNode.Parent.Parent.Nodes.Add(newNode);
                    selectedNode.Remove();

                    // Sorting newNode.Parent keeps the grandparent's children in ordinal order
                    // after the insert.
                    SortTreeElement(newNode.Parent);

                    _currentTreeViewInContext.SelectedNode = newNode;

                    ShowTopBegriff(true);
                }
            }
        }

        /// <summary>
        /// Verschiebt den Knoten im Baum an eine andere Stelle.
        /// </summary>
        private void AnAndereStelleToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                TreeNode selectedNode = _currentTreeViewInContext.SelectedNode;

                // Alle verbundene Namen in Liste sammeln.
                List<string> nodes = new List<string>();
                GetList(_currentTreeViewInContext, ref nodes);

                // selectedNode Klasse erzeugen und Sammelliste übergeben. Somit kann nur in der Liste gefundene Text eingegeben werden.
                string baum = _currentTreeViewInContext.Nodes[0].Text;
                DlgNew dlg = new DlgNew(
                    nodes, 
                    baum,
                    "Bitte wählen Sie den übergeordneten Knoten.",
                    true);

                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // The target is looked up by text from the root of the current tree, so the dialog
                // text has to match a node in this tree.
                TreeNode destNode = FindNode(_currentTreeViewInContext.Nodes[0], dlg.Suchbegriff, false);

                if (destNode == null)
                {
                    Logger.Warn("Verschieben nicht möglich, da Quellknoten nicht gefunen zu " + dlg.Suchbegriff);
                    return;
                }

                // The texts are compared ordinally, so source and target count as the same node
                // only when they match character for character.
                if (selectedNode.Text.Equals(destNode.Text, StringComparison.Ordinal))
                {
                    Logger.Warn("Verschieben nicht möglich, da Quell- und Zielknoten identisch: " + destNode.Text);
                    return;
                }

                if (MoveNode(selectedNode.Text, destNode.Text))
                {
                    TreeNode newNode = (TreeNode)selectedNode.Clone();
                    destNode.Nodes.Add(newNode);
                    selectedNode.Remove();
                    SortTreeElement(destNode);
                    _currentTreeViewInContext.SelectedNode = newNode;
                    ShowTopBegriff(true);
                }
                else
                {
                    Logger.Warn("Verschieben fehlgeschlagen von " + selectedNode.Text + " nach " + dlg.Suchbegriff);
                }
            }
        }

        /// <summary>
        /// ContextMenu Event, wenn der Begriff gelöscht werden soll und sich innerhalb der lexikalischen
        /// Datenbasis geändert werden soll.
        /// </summary>
        private void LöschenToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                DeleteSelectedNodeFromDb();
            }
        }

        /// <summary>
        /// Klasse für das Comparer-Interface zum sortieren der Nodes.
        /// </summary>
        private class NodeSorter : IComparer
        {
            #region IComparer Members

            /// <summary>
            /// Eigenes Sortieren der Nodes anhand ihres Textes.
            /// </summary>
            /// <param name="x">Erster Knoten</param>
            /// <param name="y">Zweiter Knoten</param>
            /// <returns>int comparison</returns>
            public int Compare(object x, object y)
            {
                // Non-TreeNode values and empty texts both compare as "", so they sort before
                // every non-empty text. The ordinal comparison makes the order case-sensitive and
                // independent of culture.
                TreeNode tx = x as TreeNode;
                TreeNode ty = y as TreeNode;
                string textx = "";
                string texty = "";

                if (tx != null && !string.IsNullOrEmpty(tx.Text))
                {
                    textx = tx.Text;
                }

                if (ty != null && !string.IsNullOrEmpty(ty.Text))
                {
                    texty = ty.Text;
                }

                return string.CompareOrdinal(textx, texty);
            }

            #endregion
        }

        /// <summary>
        /// Erbt von Lassalle.Flow.Node und stellt den von mir benötigten Rahmen bereit.
        /// </summary>
        private class MiveniaNode : Node
        {
            /// <summary>
            /// Interner Text im Knoten.
            /// </summary>
            private string _internalText;
            /// <summary>
            /// Mouseover Prefix für den Text.
            /// </summary>
            private string _toolTipPrefix;
            /// <summary>
            /// Anzahl Bilder zum Begriff.
            /// </summary>
            private readonly int _count;
            private BegriffsTyp _type;
            private bool _error;
            /// <summary>
            /// Füllfarbe des Knotens ohne Fehler.
            /// </summary>
            protected Color MyColor;

            /// <summary>
            /// Konstruktor für einheitliche MiveniaNodes.
            /// </summary>
            /// <param name="caption">Beschriftung des Knotens</param>
            /// <param name="count">Anzahl Bilder zum Begriff</param>
            /// <param name="factorSize">Faktor zur Schriftvergrößerung</param>
            protected MiveniaNode(string caption, int count, float factorSize) : base(
                0,
                0, 
                _stdWidthNode * factorSize, 
                _stdHeightNode * factorSize)
            {
                // Komma-Zeichen durch Leerzeichen ersetzen, das erleichtert spätere Zugriffserkenntnung.
                // Ansonsten: Begriff-[Ort ]Bilder[ Online Anzeigen]: Anzahl
                // Beim Kommazeichen im Text wäre dies nicht eindeutig abtrennbar.
                Text = caption.Replace(',', ' ');

                // Anzahl Bilder zum Begriff.
                _count = count;
                InternalText = caption;
            }

            /// <summary>
            /// Bei einer Fehlermeldung(aus der lexikalischen Datenbasis) wird das Objekt in der Grafik rot unterlegt.
            /// </summary>
            public bool Error
            {
                set
                {
                    // Setting the same value again returns early, so the warning line is never
                    // appended to the tooltip twice.
                    if (_error == value)
                    {
                        return;
                    }

                    _error = value;

                    if (value)
                    {
                        FillColor = Color.Red;
                        Tooltip += Environment.NewLine + "Dieser Knoten zeigt, dass der " + _type + " -Baum reorganisiert werden muss!";
                    }
                    else
                    {
                        // An empty prefix keeps the stored prefix and rebuilds the tooltip from
                        // scratch, which removes the appended warning.
                        SetToolTip("");
                        FillColor = MyColor;
                    }
                }
            }

            /// <summary>
            /// Überschreiben der Eigenchaft Text für den eigenen Knoten.
            /// </summary>
            public sealed override string Text
            {
                get
                {
                    return base.Text;
                }

                set
                {
                    base.Text = value;
                }
            }

            /// <summary>
            /// Setzt den Prefix und den Text im der Tooltip-Beschreibung.
            /// </summary>
            /// <param name="prefix">Prefix in Tooltip.</param>
            protected void SetToolTip(string prefix)
            {
                if (!string.IsNullOrEmpty(prefix))
                {
                    _toolTipPrefix = prefix;
                }

                // Example: Count 12, prefix "Bilder zum Ort" and text "Rom" give "12 Bilder zum
                // Ort Rom".
                Tooltip = Count + " " + _toolTipPrefix + " " + Text;
            }

            /// <summary>
            /// Interner Text im Knoten.
            /// </summary>
            public string InternalText
            {
                get
                {
                    return _internalText;
                }

                private set
                {
                    _internalText = value;
                }
            }

            /// <summary>
            /// statische Variable zur Breite (NodeWidth) des MiveniaNodes.
            /// </summary>
            private static int _stdWidthNode;

            /// <summary>
            /// statische Variable zur Höhe (NodeHeight) des MiveniaNodes.
            /// </summary>
            private static int _stdHeightNode;

            /// <summary>
            /// StdWidthNode Property.
            /// </summary>
            public static int StdWidthNode
            {
                set
                {
                    _stdWidthNode = value;
                }
            }

            /// <summary>
            /// StdHeightNode Property.
            /// </summary>
            public static int StdHeightNode
            {
                set
                {
                    _stdHeightNode = value;
                }
            }

            /// <summary>
            /// Art des Knotens als Name, nach der die Knotenlisten filtern.
            /// </summary>
            public string Typ
            {
                get
                {
                    switch (_type)
                    {
                        case BegriffsTyp.Schlagwort: return "MiveniaStoNode";
                        case BegriffsTyp.Ort: return "MiveniaOrtNode";
                        case BegriffsTyp.Kategorie: return "MiveniaKatNode";
                        default: return "MiveniaPerNode";
                    }
                }
            }

            public BegriffsTyp BType
            {
                get
                {
                    return _type;
                }

                protected set
                {
                    _type = value;
                }
            }

            /// <summary>
            /// Anzahl Bilder zum Begriff.
            /// </summary>
            public int Count
            {
                get
                {
                    return _count;
                }
            }

            public override string ToString()
            {
                return Text + @"(" + _type + @"-Baum)";
            }
        }

        /// <summary>
        /// GDI Element-Klasse PersonNode erbt von MiveniaNode.
        /// </summary>
        private class PersonNode : MiveniaNode
        {
            /// <summary>
            /// Konstruktor zum Erzeugen des Knotens.
            /// </summary>
            /// <param name="caption">Beschriftung des Knotens</param>
            /// <param name="count">Anzahl Bilder zum Begriff</param>
            /// <param name="factorSize">Faktor zur Schrift</param>
            public PersonNode(string caption, int count, float factorSize) : base(caption, count, factorSize)
            {
                SetToolTip("Bilder zur Person");
                BType = BegriffsTyp.Person;
                MyColor = Color.LightSalmon;
                FillColor = Color.LightSalmon;
                Shape.Style = ShapeStyle.Hexagon;
            }
        }

        /// <summary>
        /// GDI Element-Klasse SchlagwortKnoten erbt von MiveniaNode.
        /// </summary>
        private class SchlagwortNode : MiveniaNode
        {
            /// <summary>
            /// Konstruktor zum Erzeugen des Knotens.
            /// </summary>
            /// <param name="caption">Beschriftung des Knotens</param>
            /// <param name="count">Anzahl Bilder zum Begriff</param>
            /// <param name="factorSize">Faktor zur Schrift</param>
            public SchlagwortNode(string caption, int count, float factorSize) : base(caption, count, factorSize)
            {
                SetToolTip("Bilder zum Schlagwort");
                BType = BegriffsTyp.Schlagwort;
                MyColor = Color.Moccasin;
                FillColor = Color.Moccasin;
                Shape.Style = ShapeStyle.Cloud;
            }
        }

        /// <summary>
        /// GDI Element-Klasse OrtsKnoten erbt von MiveniaNode.
        /// </summary>
        private class OrtNode : MiveniaNode
        {
            /// <summary>
            /// Konstruktor zum Erzeugen des Knotens.
            /// </summary>
            /// <param name="caption">Beschriftung des Knotens</param>
            /// <param name="count">Anzahl Bilder zum Begriff</param>
            /// <param name="factorSize">Faktor zur Schrift</param>
            public OrtNode(string caption, int count, float factorSize) : base(caption, count, factorSize)
            {
                SetToolTip("Bilder zum Ort");
                BType = BegriffsTyp.Ort;
                MyColor = Color.LightBlue;
                FillColor = Color.LightBlue;
                Shape.Style = ShapeStyle.Callout;
            }
        }

        /// <summary>
        /// GDI Element-Klasse KategorieKnoten erbt von MiveniaNode.
        /// </summary>
        private class KategorieNode : MiveniaNode
        {
            /// <summary>
            /// Konstruktor zum Erzeugen des Knotens.
            /// </summary>
            /// <param name="caption">Beschriftung des Knotens</param>
            /// <param name="count">Anzahl Bilder zum Begriff</param>
            /// <param name="factorSize">Faktor zur Schrift</param>
            public KategorieNode(string caption, int count, float factorSize) : base(caption, count, factorSize)
            {
                SetToolTip("Bilder zur Kategorie");
                BType = BegriffsTyp.Kategorie;
                FillColor = Color.GreenYellow;
                MyColor = Color.GreenYellow;
                Shape.Style = ShapeStyle.Diamond;
            }
        }

        private class AnzeigeParameter
        {
            private readonly BegriffsTyp _typ;
            private string _begriff;
            private readonly string _datumVon;
            private readonly string _datumBis;
            private readonly int _mindestAnzahlBilder;

            private readonly bool _showPersonen;
            private readonly bool _showSchlagworte;
            private readonly bool _showOrte;
            private readonly bool _showKategorien;

            public AnzeigeParameter(BegriffsTyp typ, string begriff, string datumVon, string datumBis,
                int mindestAnzahlBilder, bool showPersonen, bool showSchlagworte, bool showOrte, bool showKategorien)
            {
                _typ = typ;
                Begriff = begriff;
                _datumVon = datumVon;
                _datumBis = datumBis;
                _mindestAnzahlBilder = mindestAnzahlBilder;
                _showPersonen = showPersonen;
                _showSchlagworte = showSchlagworte;
                _showOrte = showOrte;
                _showKategorien = showKategorien;
            }

            /// <summary>
            /// Compares two parameter sets field by field. Two nulls are equal through
            /// ReferenceEquals, and exactly one null gives false.
            /// </summary>
            public static bool AreSame(AnzeigeParameter a, AnzeigeParameter b)
            {
                if (ReferenceEquals(a, b))
                {
                    return true;
                }

                if (a == null && b != null || a != null && b == null)
                {
                    return false;
                }

                if (a.Typ != b.Typ)
                {
                    return false;
                }

                if (a.ShowKategorien != b.ShowKategorien)
                {
                    return false;
                }

                if (a.ShowPersonen != b.ShowPersonen)
                {
                    return false;
                }

                if (a.ShowOrte != b.ShowOrte)
                {
                    return false;
                }

                if (a.ShowSchlagworte != b.ShowSchlagworte)
                {
                    return false;
                }

                // The strings are compared with Equals on a, so a null Begriff, DatumVon or
                // DatumBis on a non-null a throws here.
                if (!a.Begriff.Equals(b.Begriff))
                {
                    return false;
                }

                if (!a.DatumVon.Equals(b.DatumVon))
                {
                    return false;
                }

                if (!a.DatumBis.Equals(b.DatumBis))
                {
                    return false;
                }

                if (a.MindestAnzahlBilder != b.MindestAnzahlBilder)
                {
                    return false;
                }

                return true;
            }

            private BegriffsTyp Typ
            {
                get
                {
                    return _typ;
                }
            }

            public string Begriff
            {
                get
                {
                    return _begriff;
                }

                private set
                {
                    // Only the part before the first '|' is kept and trimmed. For example, "Rom |
                    // Italien" is stored as "Rom". The value must not be null, or Contains throws.
                    if (value.Contains("|"))
                    {
                        string[] tempBegriff = value.Split('|');
                        _begriff = tempBegriff[0].Trim();
                    }
                    else
                    {
                        _begriff = value;
                    }
                }
            }

            private string DatumVon
            {
                get
                {
                    return _datumVon;
                }
            }

            private string DatumBis
            {
                get
                {
                    return _datumBis;
                }
            }

            private int MindestAnzahlBilder
            {
                get
                {
                    return _mindestAnzahlBilder;
                }
            }

            private bool ShowPersonen
            {
                get
                {
                    return _showPersonen;
                }
            }

            private bool ShowSchlagworte
            {
                get
                {
                    return _showSchlagworte;
                }
            }

            private bool ShowOrte
            {
                get
                {
                    return _showOrte;
                }
            }

            private bool ShowKategorien
            {
                get
                {
                    return _showKategorien;
                }
            }
        }

        // Nodes and MiveniaNodes stand in DlgOverview.cs too; that copy is built.
#if false
        /// <summary>
        /// Iterator über alle Knoten der Zeichenfläche.
        /// </summary>
        private IEnumerable<Node> Nodes
        {
            get
            {
                // Only Node items are returned, so links and other canvas items are skipped. The
                // result is built lazily on each enumeration.
                foreach (Item item in _canvas.Items)
                {
                    if (item is Node)
                    {
                        yield return item as Node;
                    }
                }
            }
        }

        private IEnumerable<MiveniaNode> MiveniaNodes
        {
            get
            {
                foreach (Node node in Nodes)
                {
                    if (node is MiveniaNode)
                    {
                        yield return node as MiveniaNode;
                    }
                }
            }
        }

#endif
        /// <summary>
        /// Prüft, ob eine Netzwerkverbindung besteht.
        /// </summary>
        public bool IsOnline
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _networkConnectionAvailability.IsOnline;
                }
            }
        }

        /// <summary>
        /// Zeigt eine Warnung an, dass keine Netzwerkverbindung besteht.
        /// </summary>
        public void NoNetWarning()
        {
            using (LogManager.GetTracer(Logger))
            {
                Logger.Warn("Es besteht keine Internetverbindung");
                MessageBox.Show(
                    this,
                    "Es besteht keine Internetverbindung, darum kann auf diese Ressourcen nicht zugegriffen werden." + Environment.NewLine + "Bitte prüfen Sie die Netzwerkverbindung Ihres Computers und versuchen es anschließend erneut.",
                    "Keine Netzwerkverbindung",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Google wird gestartet und mit dem Text des markierten Grafikknotens wird eine Anfrage ausgelöst.
        /// </summary>
        private void RecherchierenToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (IsOnline)
                {
                    // This search assumes a node was right-clicked before. Unlike ImBaumAnzeigen,
                    // there is no null check here.
                    string suchbegriff = _lastNodeSelected.Text;
                    // The term is URL-escaped, so spaces and '&' in it cannot break the query
                    // string.
                    Process.Start("IExplore.exe", "http://www.google.de/#hl=de&source=hp&q=" + Uri.EscapeDataString(suchbegriff ?? ""));
                }
                else
                {
                    NoNetWarning();
                }
            }
        }

        /// <summary>
        /// Google wird gestartet und mit dem Text des markierten Baumknotens wird eine Anfrage ausgelöst.
        /// </summary>
        private void RecherchierenToolStripMenuItem1Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (IsOnline)
                {
                    string suchbegriff = _currentTreeViewInContext.SelectedNode.Text;
                    Process.Start("IExplore.exe", "http://www.google.de/#hl=de&source=hp&q=" + Uri.EscapeDataString(suchbegriff ?? ""));
                }
                else
                {
                    NoNetWarning();
                }
            }
        }

        /// <summary>
        /// Wert im Eingabefeld für die Sichtbarkeit der Nodes im Diagram wird ausgewertet.
        /// </summary>
        private void TxtAnzahlTopBegriffeValueChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                MaxAnzahlTopBegriffe = MaximaleAnzahlTopBegriffe;
            }
        }

        /// <summary>
        /// Eigener Verschieben-Dialog für den markierten Knoten in allen drei Bäumen.
        /// </summary>
        private void VerschiebenToolStripMenuItem1Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_lastNodeSelected == null)
                {
                    return;
                }
                List<string> nodes = new List<string>();
                string baum = "";
                Dictionary<string, Node> myMap = null;
                if (_lastNodeSelected is OrtNode)
                {
                    Logger.Info("Verschiebe Ortsknoten");
                    _currentTreeViewInContext = _tvOrte;
                    baum = "Orte";
                    myMap = _mapOrte;
                    foreach (Node node in NodesOrt)
                    {
                        // darf nicht selber auf sich selber verschieben können
                        if (node.Text.Equals(_lastNodeSelected.Text))
                        {
                            continue;
                        }
                        nodes.Add(node.Text);
                    }
                }
                else if (_lastNodeSelected is KategorieNode)
                {
                    Logger.Info("Verschiebe Kategorieknoten");
                    _currentTreeViewInContext = _tvKategorien;
                    baum = "Kategorien";
                    myMap = _mapKategorien;
                    foreach (Node node in NodesKategorie)
                    {
                        // darf nicht selber auf sich selber verschieben können
                        if (node.Text.Equals(_lastNodeSelected.Text))
                        {
                            continue;
                        }
                        nodes.Add(node.Text);
                    }
                }
                else if (_lastNodeSelected is SchlagwortNode)
                {
                    Logger.Info("Verschiebe Schlagwortknoten");
                    _currentTreeViewInContext = _tvWorte;
                    baum = "Schlagworte";
                    myMap = _mapSchlagworte;
                    foreach (Node node in NodesSchlagwort)
                    {
                        // darf nicht selber auf sich selber verschieben können
                        if (node.Text.Equals(_lastNodeSelected.Text))
                        {
                            continue;
                        }
                        nodes.Add(node.Text);
                    }
                }


                DlgNew dlg = new DlgNew(nodes, baum, "Bitte wählen Sie den neuen übergeordneten Knoten.", true);

                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    Logger.Info("Verschieben abgebrochen");
                    return; 
                }
                if (myMap != null)
                {
                    // The incoming links are detached first so the node hangs under exactly one
                    // parent once the new link is added.
                    Node.LinksCollection links = _lastNodeSelected.InLinks;
                    foreach (Link link in links)
                    {
                        _lastNodeSelected.Links.Remove(link);
                    }

                    // The dialog only offers texts taken from the diagram nodes of the same type,
                    // so the chosen text is expected as a key in this map. A text that is not a
                    // key makes the indexer throw.
                    Node newAncestor = myMap[dlg.Suchbegriff];
                    Logger.Info("Verschieben zu neuem Vaterknoten: " + newAncestor.Text);
                    LinkNodes(_lastNodeSelected, newAncestor, "");
                    
                    // The layout is redone right after relinking, so the diagram already shows the
                    // new parent even if the tree or database update below stops early.
                    TreeLayout(_drawingStyle, MapOrientierung);
                    // The tree is searched by InternalText, the caption before commas were
                    // replaced, because the tree holds the unaltered term.
                    TreeNode sourceTreeNode = FindNode(_currentTreeViewInContext.Nodes[0], _lastNodeSelected.InternalText, false);
                    if (sourceTreeNode == null)
                    {
                        Logger.Error("Quellknoten nicht gefunden: " + _lastNodeSelected.InternalText);
                        return;
                    }
                    TreeNode destNode = FindNode(_currentTreeViewInContext.Nodes[0], dlg.Suchbegriff, false);

                    if (destNode == null)
                    {
                        Logger.Error("Zielknoten nicht gefunden: " + dlg.Suchbegriff);
                        return;
                    }

                    if (sourceTreeNode.Text.Equals(destNode.Text, StringComparison.Ordinal))
                    {
                        Logger.Warn("Verschieben nicht möglich, da Quell- und Zielknoten identisch: " + destNode.Text);
                        return;
                    }

                    // The tree is only changed after MoveNode reports success, so tree and
                    // database stay in step. The diagram has already been relinked at this point.
                    if (MoveNode(sourceTreeNode.Text, destNode.Text))
                    {
                        // A clone is added under the target and the original is removed.
                        // TreeNode.Remove also drops the original's children, and the clone
                        // carries them over.
                        TreeNode newNode = (TreeNode)sourceTreeNode.Clone();
                        destNode.Nodes.Add(newNode);
                        sourceTreeNode.Remove();
                        _currentTreeViewInContext.SelectedNode = newNode; 
                    }
                    else
                    {
                        Logger.Error("Problem bei der Aktualisierung des Baumes von : " + sourceTreeNode.Text + " nach " + destNode.Text);
                    }
                }
            }
        }

        /// <summary>
        /// Aktualisiert die Ergebisgrafik.
        /// </summary>
        private void ToolStripButtonRefreshClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowTopBegriff(true);
            }
        }

        /// <summary>
        /// Fügt den im Baum markierten Begriff der Grafik hinzu und wechselt in den Grafik-Tab.
        /// </summary>
        private void InDerGrafikZeigenToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                TreeNode selectedNode = _currentTreeViewInContext.SelectedNode;
                string begriff = selectedNode.Text;

                // The checks are separate ifs, and only place, keyword and category trees are
                // handled. The person tree adds nothing to the diagram.
                if (_currentTreeViewInContext == _tvOrte)
                {
                    AddSpecificOrt(begriff);
                }
                if (_currentTreeViewInContext == _tvWorte)
                {
                    AddSpecificSchlagwort(begriff);
                }
                if (_currentTreeViewInContext == _tvKategorien)
                {
                    AddSpecificKategorie(begriff);
                }
                tabControl1.SelectedIndex = 0;
            }
        }

    }
}
