/*
 * Drives the term side of the overview dialog: filling the favourites combo box with the most
 * frequent places or keywords, adding, renaming, deleting and moving terms in the database, and
 * reacting to filter, slider, print and export controls. Most handlers change some state, such as
 * the term type, the date range, the visibility flags or the scale factors, and then redraw the
 * graph through ShowTopBegriff or TreeLayout. The rename, delete and move operations choose their
 * database table from whichever tree view is currently in context, so that field must be set
 * before they are called. The Add* methods all follow one path: suspend canvas hover handling, ask
 * for a name with DlgNew, then either select the name in the refreshed top list or show it
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web.Services.Description;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using com.mivenia.query.core;
using ICSharpCode.SharpZipLib.Zip;
using Lassalle.Flow;
using Lassalle.Flow.Layout.Hierarchic;
using Lassalle.Flow.Layout.Tree;
using Lassalle.PrnFlow;

namespace com.mivenia.query.dialogs
{
    public partial class DlgOverview : Form
    {
        /// <summary>
        /// Rebuilds the favourites list from the top keywords and returns whether begriff is among
        /// them. Index 0 is always an empty entry, so the 1-based counter pos lines up with combo
        /// indices. For example, with tops A, B, C and begriff "B", B is added at index 2, match
        /// becomes 2, and the method returns true.
        /// </summary>
        private bool BelegeTopSchlagworte(bool clear, string begriff)
        {

            // Stays 0 when begriff is not found. If several entries equal begriff, the last one
            // wins.
            var match = 0;
            var pos = 0;
            using (LogManager.GetTracer(Logger))
            {
                // After Clear, SelectedIndex is -1, so the assignments below always change it and
                // raise SelectedIndexChanged.
                toolStripComboBoxFavoriten.Items.Clear();
                _begriffsTyp = BegriffsTyp.Schlagwort;
                var tops = Mivenia32.GetTopBegriffe(BegriffsTyp.Schlagwort, MaximaleAnzahlTopBegriffe);
                toolStripComboBoxFavoriten.Items.Add("");
                foreach (var item in tops)
                {
                    pos++;
                    // Ordinal, case-sensitive comparison. begriff must not be null; "" matches
                    // only an empty term.
                    if (begriff.Equals(item.Begriff))
                    {
                        match = pos;
                    }
                    // The display text carries the image count, e.g. "Berlin | 42"; the bare term
                    // is kept as the key of _mapBegriffAnzahl, whose indexer overwrites any
                    // earlier count.
                    toolStripComboBoxFavoriten.Items.Add(item.Begriff + " " + '|' + " " + item.AnzahlBilder);
                    _mapBegriffAnzahl[item.Begriff] = item.AnzahlBilder;
                }
                toolStripDropDownButtonBegriffe.Image = schlagworteToolStripMenuItemSchlagworte.Image;
                // When clear is true, the searched term is selected if it was found; otherwise the
                // empty entry is selected, which the selection handler ignores.
                if (clear)
                {
                    toolStripComboBoxFavoriten.SelectedIndex = match > 0 ? match : 0;
                }
                else
                {
                    // Selects the first real term, or the empty entry when the top list is empty.
                    toolStripComboBoxFavoriten.SelectedIndex = toolStripComboBoxFavoriten.Items.Count > 1 ? 1 : 0;
                }
            }
            // Callers use false to decide that they must show the term themselves.
            return match > 0;
        }

        private void OrteToolStripMenuItemOrteClick1(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // An empty begriff matches nothing here, so the first real place is selected.
                BelegeTopOrte(false,"");
            }
        }

        /// <summary>
        /// Same logic as BelegeTopSchlagworte, but for places and with the place icon on the
        /// drop-down button.
        /// </summary>
        private bool BelegeTopOrte(bool clear, string begriff)
        {

            var match = 0;
            var pos = 0;
            using (LogManager.GetTracer(Logger))
            {
                toolStripComboBoxFavoriten.Items.Clear();
                _begriffsTyp = BegriffsTyp.Ort;
                var tops = Mivenia32.GetTopBegriffe(BegriffsTyp.Ort, MaximaleAnzahlTopBegriffe);
                toolStripComboBoxFavoriten.Items.Add("");
                foreach (var item in tops)
                {
                    pos++;
                    if (begriff.Equals(item.Begriff))
                    {
                        match = pos;
                    }
                    toolStripComboBoxFavoriten.Items.Add(item.Begriff + " " + '|' + " " + item.AnzahlBilder);
                    _mapBegriffAnzahl[item.Begriff] = item.AnzahlBilder;
                }
                toolStripDropDownButtonBegriffe.Image = orteToolStripMenuItemOrte.Image;
                // Same selection rule as for keywords: either the matched place or the empty
                // entry.
                if (clear)
                {
                    toolStripComboBoxFavoriten.SelectedIndex = match > 0 ? match : 0;
                }
                else
                {
                    toolStripComboBoxFavoriten.SelectedIndex = toolStripComboBoxFavoriten.Items.Count > 1 ? 1 : 0;
                }
            }
            return match > 0;
        }

        private void ToolStripComboBoxFavoritenSelectedIndexChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The empty entry at index 0 does nothing, so selecting it, or clearing the list,
                // leaves the graph unchanged.
                if (!String.IsNullOrEmpty(toolStripComboBoxFavoriten.Text))
                {
                    // Passes the full display text including " | count", not just the bare term.
                    ShowTopBegriff(toolStripComboBoxFavoriten.Text, false);
                }
            }
        }

        private void AddPerson()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Hover handling is detached while the modal input dialog is open and attached
                // again afterwards, so the handler stays registered only once.
                _canvas.MouseHover -= CanvasMouseHover;
                var current = new List<string>();
                // Collects the person names currently in the person tree for the input dialog.
                GetList(_tvPersonen, ref current);
                var dlg = new DlgNew(current, "Personen", "Bitte geben Sie den gewünschten Personennamen ein.", true);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    AddSpecificPerson(dlg.Suchbegriff);
                }
                _canvas.MouseHover += CanvasMouseHover;
            }
        }

        /// <summary>
        /// Sets the term type first, so that ShowTopBegriff sees the person type even if the term
        /// is not in the top list.
        /// </summary>
        private void AddSpecificPerson(string name)
        {
            using (LogManager.GetTracer(Logger))
            {
                _begriffsTyp = BegriffsTyp.Person;

                // If the name is in the top list, selecting it in the combo box has already
                // triggered the display; only an unknown name is shown here explicitly.
                if (!BelegeTopPersonen(true, name))
                {
                    ShowTopBegriff(name, false);
                }
            }
        }

        /// <summary>
        /// Same flow as AddPerson, but for the place tree and place terms.
        /// </summary>
        private void AddOrt()
        {
            using (LogManager.GetTracer(Logger))
            {

                _canvas.MouseHover -= CanvasMouseHover;
                var current = new List<string>();
                GetList(_tvOrte, ref current);
                var dlg = new DlgNew(current, "Orte", "Bitte geben Sie den gewünschten Ortsnamen ein.", true);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    AddSpecificOrt(dlg.Suchbegriff);
                }
                _canvas.MouseHover += CanvasMouseHover;
            }
        }

        private void AddSpecificOrt(string name)
        {
            using (LogManager.GetTracer(Logger))
            {
                _begriffsTyp = BegriffsTyp.Ort;

                // BelegeTopOrte also sets _begriffsTyp to Ort, so the assignment above matters
                // only for the ShowTopBegriff call.
                if (!BelegeTopOrte(true, name))
                {
                    ShowTopBegriff(name, false);
                }
            }
        }

        /// <summary>
        /// Same flow as AddPerson, but for the keyword tree.
        /// </summary>
        private void AddSchlagwort()
        {
            using (LogManager.GetTracer(Logger))
            {
                _canvas.MouseHover -= CanvasMouseHover;
                var current = new List<string>();
                GetList(_tvWorte, ref current);
                var dlg = new DlgNew(current, "Schlagworte", "Bitte geben Sie das gewünschte Schlagwort ein.", true);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    AddSpecificSchlagwort(dlg.Suchbegriff);
                }
                _canvas.MouseHover += CanvasMouseHover;
            }
        }

        private void AddSpecificSchlagwort(string name)
        {
            using (LogManager.GetTracer(Logger))
            {
                _begriffsTyp = BegriffsTyp.Schlagwort;

                if (!BelegeTopSchlagworte(true, name))
                {
                    ShowTopBegriff(name, false);
                }
            }
        }

        /// <summary>
        /// Same flow as AddPerson, but for the category tree.
        /// </summary>
        private void AddKategorie()
        {
            using (LogManager.GetTracer(Logger))
            {
                _canvas.MouseHover -= CanvasMouseHover;
                var current = new List<string>();
                GetList(_tvKategorien, ref current);
                var dlg = new DlgNew(current, "Kategorien", "Bitte geben Sie die gewünschte Kategorie ein.", true);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    AddSpecificKategorie(dlg.Suchbegriff);
                }
                _canvas.MouseHover += CanvasMouseHover;
            }
        }

        private void AddSpecificKategorie(string name)
        {
            using (LogManager.GetTracer(Logger))
            {
                _begriffsTyp = BegriffsTyp.Kategorie;

                if (!BelegeTopKategorien(true, name))
                {
                    ShowTopBegriff(name ,false);
                }
            }
        }

        /// <summary>
        /// Deletes the node selected in the tree in context, first in the database and then in the
        /// tree, so the tree changes only when the database call succeeded.
        /// </summary>
        private void DeleteSelectedNodeFromDb()
        {
            using (LogManager.GetTracer(Logger))
            {
                var selected = _currentTreeViewInContext.SelectedNode;
                if (selected == null)
                {
                    return;
                }
                DialogResult result;
                // The question mentions subterms when the node has children; the database call is
                // still made with the node text only.
                if (selected.Nodes.Count > 0)
                {
                    result = MessageBox.Show(
                    "Soll der selektierte Begriff '" + selected.Text + "' samt aller Unterbegriffe wirklich gelöscht werden?", "Viele Begriffe löschen",
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                }
                else
                {
                    result = MessageBox.Show(
                    "Soll der selektierte Begriff '" + selected.Text + "' wirklich gelöscht werden?", "Einen Begriff löschen",
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                }
                // No and Cancel both abort.
                if (result != DialogResult.Yes)
                {
                    Logger.Info("Löschen vom Benutzer abgebrochen");
                    return;
                }
                // DeleteNodeFromDb picks its table from _currentTreeViewInContext, which must
                // still point to the same tree here.
                if (!DeleteNodeFromDb(selected.Text))
                {
                    Logger.Warn("Löschen des Knotens " + selected.Text + " fehlgeschlagen");
                    return;
                }
                Logger.Info("Lösche Knoten: "+selected.Text);
                // Root nodes have no Parent and must be removed from the TreeView's own
                // collection.
                if (selected.Parent != null)
                {
                    selected.Parent.Nodes.Remove(selected);
                }
                else
                {
                    _currentTreeViewInContext.Nodes.Remove(selected);
                }
            }
        }

        /// <summary>
        /// Returns false without a database call when the names are identical. The comparison is
        /// ordinal, so "Berlin" to "berlin" counts as a real rename.
        /// </summary>
        private bool RenameDb(string oldString, string newString)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (oldString.Equals(newString))
                {
                    Logger.Error("Umbenennung, neuer Begriff = bestehender: "+oldString+" -> "+newString);
                    return false;
                }

                // Any tree other than places, keywords or categories, such as the person tree,
                // falls through to the keyword table.
                var typ = Mivenia32.DbFunktion.Schlagworte;
                if (_currentTreeViewInContext == _tvOrte)
                {
                    Logger.Info("Umbenennung des Ortes " +oldString+" -> " + newString);
                    typ = Mivenia32.DbFunktion.Orte;
                }
                if (_currentTreeViewInContext == _tvWorte)
                {
                    Logger.Info("Umbenennung des Schlagwortes " +oldString+" -> " + newString);
                    typ = Mivenia32.DbFunktion.Schlagworte;
                }
                if (_currentTreeViewInContext == _tvKategorien)
                {
                    Logger.Info("Umbenennung der Kategorie " +oldString+" -> " + newString);
                    typ = Mivenia32.DbFunktion.Kategorien;
                }

                // On failure the user is told here, so callers only need the returned bool.
                if (!Mivenia32.KnotenUmbenennen(typ, oldString, newString))
                {
                    Logger.Warn("Umbenennen fehlgeschlagen.");
                    MessageBox.Show("Umbenennung fehlgeschlagen.");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Uses the same tree-to-table mapping as RenameDb; a null or empty node is rejected before
        /// any database call.
        /// </summary>
        private bool DeleteNodeFromDb(string node)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (string.IsNullOrEmpty(node))
                {
                    Logger.Error("Löschen nicht möglich, kein Knoten ausgewählt.");
                    return false;
                }

                var typ = Mivenia32.DbFunktion.Schlagworte;
                if (_currentTreeViewInContext == _tvOrte)
                {
                    Logger.Info("Löschen des Ortes "+node);
                    typ = Mivenia32.DbFunktion.Orte;
                }
                if (_currentTreeViewInContext == _tvWorte)
                {
                    Logger.Info("Löschen des Schlagwortes "+node);
                    typ = Mivenia32.DbFunktion.Schlagworte;
                }
                if (_currentTreeViewInContext == _tvKategorien)
                {
                    Logger.Info("Löschen der Kategorie "+node);
                    typ = Mivenia32.DbFunktion.Kategorien;
                }

                // Returns true only when the database reports success; the caller then removes the
                // tree node.
                if (!Mivenia32.KnotenLoeschen(typ, node))
                {
                    Logger.Warn("Löschen fehlgeschlagen.");
                    MessageBox.Show("Löschen fehlgeschlagen.");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Moves term name under newParent in the table chosen from the tree in context; moving a
        /// term under itself is rejected locally.
        /// </summary>
        private bool MoveNode(string name, string newParent)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (name.Equals(newParent))
                {
                    Logger.Error("Verschieben eines Begriffes nicht möglich, da gleicher Name: "+name+" -> "+newParent);
                    return false;
                }

                var typ = Mivenia32.DbFunktion.Schlagworte;
                if (_currentTreeViewInContext == _tvOrte)
                {
                    Logger.Info("Verschieben des Ortes "+name+" -> "+newParent);
                    typ = Mivenia32.DbFunktion.Orte;
                }
                if (_currentTreeViewInContext == _tvWorte)
                {
                    Logger.Info("Verschieben des Schlagwortes "+name+" -> "+newParent);
                    typ = Mivenia32.DbFunktion.Schlagworte;
                }
                if (_currentTreeViewInContext == _tvKategorien)
                {
                    Logger.Info("Verschieben der Kategorie "+name+" -> "+newParent);
                    typ = Mivenia32.DbFunktion.Kategorien;
                }

                // The message names a likely cause, moving a term below one of its own subterms,
                // and tells the user to detach newParent from name first.
                if (!Mivenia32.KnotenVerschieben(typ, name, newParent))
                {
                    Logger.Warn("Verschieben fehlgeschlagen.");
                    MessageBox.Show(
                    "Das Verschieben des Knotens ist fehlgeschlagen."
                    + Environment.NewLine + "Vermutlich wurde versucht, einen Oberbegriff unter einen seiner eigenen "
                    + Environment.NewLine + "Unterbegriffe zu verschieben. Dies ist nicht möglich."
                    + Environment.NewLine + Environment.NewLine + "Bitte entfernen Sie zunächst "
                    + newParent + " aus den Unterbegriffen von " + name + Environment.NewLine + "und versuchen es anschließend erneut.", "Verschieben nicht möglich",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only toggles which date controls are enabled; the graph is not redrawn here.
        /// </summary>
        private void RadioDatumJahrCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                EnableDatumBereiche();
            }
        }

        private void TxtDatumJahrValueChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // A single year sets both bounds to the same value; the invariant culture makes
                // the decimal 2015 become "2015" regardless of regional settings.
                _datumVon = _datumBis = (_txtDatumJahr.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
                ShowTopBegriff(false);
            }
        }

        private void RadioDatumOhneBegrenzungCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                EnableDatumBereiche();
            }
        }


        private void ChkPersonenCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Stores the flag both in the property and in the field, then redraws with the new
                // visibility.
                ZeigePersonen = _showPersonen = _chkPersonen.Checked;
                ShowTopBegriff(false);
            }
        }

        private void ChkSchlagworteCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Same pattern for keywords: keep property and field in step, then redraw.
                ZeigeWorte = _showSchlagworte = _chkSchlagworte.Checked;
                ShowTopBegriff(false);
            }
        }

        private void ChkKategorienCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Same pattern for categories.
                ZeigeKategorien = _showKategorien = _chkKategorien.Checked;
                ShowTopBegriff(false);
            }
        }

        private void ChkOrteCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Same pattern for places.
                ZeigeOrte = _showOrte = _chkOrte.Checked;
                ShowTopBegriff(false);
            }
        }

        /// <summary>
        /// Expands the last clicked graph node and lays out again only if the expansion actually
        /// added nodes. Comparing the count before and after avoids a needless relayout.
        /// </summary>
        private void ErweiternToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_lastNodeSelected == null) return;
                var old = _canvas.Nodes.Count;
                ExpandNode(_lastNodeSelected);
                if (old < _canvas.Nodes.Count)
                {
                    TreeLayout(_drawingStyle, MapOrientierung);
                }
            }
        }

        private void TxtFindOrtTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Runs on every keystroke; a match selects the node and shows its path, no match
                // clears the path and collapses the tree.
                TreeNode found = FindNodeInTree(txtFindOrt.Text, _tvOrte, true);
                if (found != null)
                {
                    _tvOrte.SelectedNode = found;
                    _lblPathOrte.Text = GetNodePath(found);
                }
                else
                {
                    _lblPathOrte.Text = "";
                    _tvOrte.CollapseAll();
                }
            }
        }
            
        private void TxtFindWortTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Same live search as for places, on the keyword tree.
                TreeNode found = FindNodeInTree(txtFindWort.Text, _tvWorte, true);
                if (found != null)
                {
                    _tvWorte.SelectedNode = found;
                    _lblPathWorte.Text = GetNodePath(found);
                }
                else
                {
                    _lblPathWorte.Text = "";
                    _tvWorte.CollapseAll();
                }
            }
        }

        private void TxtFindKategorieTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Same live search on the category tree.
                TreeNode found = FindNodeInTree(txtFindKategorie.Text, _tvKategorien, true);
                if (found != null)
                {
                    _lblPathKategorien.Text = "";
                    _tvKategorien.SelectedNode = found;
                    _lblPathKategorien.Text = GetNodePath(found);
                }
                else
                {
                    _lblPathKategorien.Text = "";
                    _tvKategorien.CollapseAll();
                }
            }
        }

        private void SuchenToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                MarkiereBilderZuSelektiertemKonoten();
            }
        }

        /// <summary>
        /// Marks the images that match the last selected graph node together with the current date
        /// range, then shows the marked images. Only the change in the marked count is checked, so
        /// if every hit was already marked, the "no images" message still appears.
        /// </summary>
        private void MarkiereBilderZuSelektiertemKonoten()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_lastNodeSelected == null) return;
                var anz = Mivenia32.AnzahlMakiert;
                string pers = "";
                string ort = ""; 
				string worte = "";
                string rubriken = "";
                // Fills the four comma-free search strings for persons, places, keywords and
                // categories from the selected node; strings for unused types stay "".
                GetSearchParams(_lastNodeSelected, ref pers, ref ort, ref worte,
                                ref rubriken);
                Logger.Info("Suche zu Personen: " + pers + " Orte: " + ort + " Schlagworte: " + worte + " Kategorien: " + rubriken + " Datum von " + _datumVon + " bis " + _datumBis);
                Mivenia32.MarkiereBilderZuStandardKriterien(_datumVon, _datumBis, pers, worte, ort, rubriken);
                var anzahlNachher = Mivenia32.AnzahlMakiert;
                // Equal counts before and after mean no new image was marked.
                if (anz == anzahlNachher)
                {
                    MessageBox.Show("Es wurden keine Bilder markiert." + Environment.NewLine + "Dies ist ein Zeichen dafür, dass die mivenia-Bäume reorganisiert werden müssen."
                        , "Keine Bilder gefunden", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // Runs even when nothing new was marked, so the current marking is always shown.
                _dlgParent.ShowMarked();
            }
        }
        private void PersonEingebenToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                AddPerson();
            }
        }

        private void OrtEingebenToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                AddOrt();
            }
        }

        private void SchlagwortEingebenToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                AddSchlagwort();
            }
        }

        private void KategorieEingebenToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                AddKategorie();
            }
        }

        /// <summary>
        /// The slider value is an absolute factor, but ResizeNodes takes a relative one. For
        /// example, moving from 10 to 15 passes 1.5, and 15 is then stored as the new base.
        /// </summary>
        private void TrackKnotenScroll(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Zero or negative values are ignored, so the stored factor never drops to zero.
                if (_trackKnoten.Value <= 0)
                    return;
                var now = _trackKnoten.Value / (float)_nodeFaktor;
                ResizeNodes(now);
                // Must be updated after ResizeNodes, because the next ratio is taken against this
                // value.
                _nodeFaktor = _trackKnoten.Value;
                KnotenFaktor = _nodeFaktor;
            }
        }

        /// <summary>
        /// Unlike the node slider, the edge factor is absolute and takes effect through a full
        /// relayout; focus goes back to the canvas afterwards.
        /// </summary>
        private void TrackKantenScroll(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_trackKanten.Value <= 0)
                    return;
                _radialFaktor = _trackKanten.Value;
                KantenFaktor = _radialFaktor;
                TreeLayout(_drawingStyle, MapOrientierung);
                _canvas.Focus();
            }
        }

        private void ToolStripButtonAddKategorieClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                AddKategorie();
            }
        }

        private void ToolStripButtonAddOrtClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                AddOrt();
            }
        }

        private void ToolStripButtonAddPersonClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                AddPerson();
            }
        }

        private void ToolStripButtonAddSchlagwortClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                AddSchlagwort();
            }
        }

        private void ToolStripButtonClearClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ClearAfterQuestion();
            }
        }

        /// <summary>
        /// Only Yes clears; No and Cancel keep the graph.
        /// </summary>
        private void ClearAfterQuestion()
        {
            if (MessageBox.Show(this,
                "Möchten Sie die aktuelle Grafik verwerfen?", "Grafik löschen",
                MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
            {
                ClearCanvas();
                // Selects the empty entry, which the selection handler ignores, so no new graph is
                // drawn after clearing.
                toolStripComboBoxFavoriten.SelectedIndex = 0;
            }
        }

        private void ToolStripButtonEinstellungenClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Showing or hiding the settings panel changes the canvas area, so in zoom-all
                // mode the zoom is computed again.
                splitContainer9.Panel2Collapsed = !splitContainer9.Panel2Collapsed;
                if (_isZoomAll)
                {
                    ZoomAll();
                }
            }
        }

        /// <summary>
        /// Asks for page settings, then sizes the page grid from the resulting page size,
        /// truncating float dimensions to whole units.
        /// </summary>
        private void PageSetup()
        {
            using (LogManager.GetTracer(Logger))
            {
                _prnflow.PageSetup();
                _pagesize = _prnflow.GetPageSize(_canvas);
                _canvas.Invalidate();
                _canvas.PageGrid.Size = new Size((int) _pagesize.Width, (int) _pagesize.Height);
            }
        }

        private void ToolStripButtonShowGridClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _showGrid = !_showGrid;
                _canvas.Grid.Draw = _showGrid;
                _canvas.PageGrid.Draw = _showGrid;
                _canvas.Refresh();
            }
        }

        private void ToolStripButtonPageSetupClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                PageSetup();
            }
        }

        private void ToolStripButtonPrintPreviewClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // An empty page size means page setup has not run yet, so the first preview opens
                // the page setup dialog first.
                if (_pagesize == SizeF.Empty)
                {
                    PageSetup();
                }
                _prnflow.Preview(_canvas);
            }
        }

        private void ToolStripButtonPrintClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Same lazy page setup as for preview before printing.
                if (_pagesize == SizeF.Empty)
                {
                    PageSetup();
                }
                _prnflow.Print(_canvas);
            }
        }

        private void ToolStripButtonExportImageClick(object sender, EventArgs e) // Event handler
        {
            using (LogManager.GetTracer(Logger))
            {
                var saveFileDialog1 = new SaveFileDialog();

                saveFileDialog1.Title = "Als Bild speichern";
                saveFileDialog1.DefaultExt = ".jpg";
                saveFileDialog1.AddExtension = true;
                saveFileDialog1.Filter =
                    "Bitmap (*.bmp)|*.bmp|Enhanced Windows Metafile (*.emf)|*.emf|Exchangeable Image File (*.exif)|*.exif|Graphics Interchange Format (*.gif)|*.gif|Windows Icon (*.ico)|*.ico|Joint Photographic Experts Group (*.jpeg)|*.jpeg|W3C Portable Network Graphics (*.png)|*.png|Tag Image File Format (*.tiff)|*.tiff|Windows Metafile (*.wmf)|*.wmf";
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // Exports the content of the flow view into a Metafile
                    Image mf = _canvas.ExportMetafile(false, true, true);
                    System.Drawing.Imaging.ImageFormat imgFormat = System.Drawing.Imaging.ImageFormat.Bmp;
                    // FilterIndex is 1-based and follows the order of the entries in Filter; any
                    // other value keeps Bmp.
                    switch (saveFileDialog1.FilterIndex)
                    {
                        case 1:
                            imgFormat = System.Drawing.Imaging.ImageFormat.Bmp;
                            break;
                        case 2:
                            imgFormat = System.Drawing.Imaging.ImageFormat.Emf;
                            break;
                        case 3:
                            imgFormat = System.Drawing.Imaging.ImageFormat.Exif;
                            break;
                        case 4:
                            imgFormat = System.Drawing.Imaging.ImageFormat.Gif;
                            break;
                        case 5:
                            imgFormat = System.Drawing.Imaging.ImageFormat.Icon;
                            break;
                        case 6:
                            imgFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
                            break;
                        case 7:
                            imgFormat = System.Drawing.Imaging.ImageFormat.Png;
                            break;
                        case 8:
                            imgFormat = System.Drawing.Imaging.ImageFormat.Tiff;
                            break;
                        case 9:
                            imgFormat = System.Drawing.Imaging.ImageFormat.Wmf;
                            break;
                    }
                    // Save would write a format without an encoder (EMF, EXIF, ICO, WMF) as PNG.
                    if (!Array.Exists(ImageCodecInfo.GetImageEncoders(), codec => codec.FormatID == imgFormat.Guid))
                    {
                        // The chosen file is not written in this case; the user has to pick
                        // another format.
                        MessageBox.Show(@"Im Format " + imgFormat + @" kann das Bild nicht gespeichert werden.", @"Als Bild speichern",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // Exports the content of the flow view into a Metafile  Image
                    mf.Save(saveFileDialog1.FileName, imgFormat);
                }
            }
        }
    }
}
