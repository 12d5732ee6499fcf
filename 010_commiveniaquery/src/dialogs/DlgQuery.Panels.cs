/*
 * Event handlers and helpers for a Windows Forms query dialog. Its buttons clear and export a
 * result text box, open filter, search-term, diagnosis and new-node dialogs, and reset the query
 * editing tab. Lists of definition files are fetched through _webservice into _lstFiles, and
 * DataBind pushes the collection returned by AlleInformationen into dataGridView1 as a fresh
 * sortable list. Four search boxes each run a depth-first prefix search over their own tree view
 * and write the found node's path to the shared label _lbPath. A failed server call switches the
 * source radio buttons back to local with their handlers detached, so the switch does not start
 * another fetch.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using com.mivenia.query.common;
using com.mivenia.framework.common.logging;
using com.mivenia.query.core;
using com.mivenia.query.lorneRaService;
using com.mivenia.query.tools;
using com.mivenia.video.tools;

#pragma warning restore 1591

namespace com.mivenia.query.dialogs
{
    public partial class DlgQuery : Form
    {
        #region TreePanel ...

        private void BtnRefreshMarkedClick(object sender, EventArgs e)
        {
            // The tracer returned here is disposed when the block ends, so it spans the whole
            // handler body; most methods below use the same pattern.
            using (LogManager.GetTracer(Logger))
            {
                ShowMarked();
            }
        }

        #endregion

        #region Result TextPanel ...

        private void BtnClearResultsClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Emptying a box that held text raises TextChanged, so TxtResultTextChanged then
                // disables the clear and export buttons.
                _txtResult.Text = "";
            }
        }

        /// <summary>
        /// Keeps the clear and export buttons enabled only while the result box has text. It then
        /// picks scroll bars by comparing the measured size of the whole text with the box's client
        /// area.
        /// </summary>
        private void TxtResultTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                TextBox textBox = _txtResult;
                _btnClearResults.Enabled = !string.IsNullOrEmpty(_txtResult.Text);
                _btnExportResult.Enabled = _btnClearResults.Enabled;

                // The flag blocks a nested run while ScrollBars is being changed. It is set before
                // the adjustment and cleared after it.
                if (_txtResultsBusy) return;
                _txtResultsBusy = true;
                
                // MeasureText returns the pixel size the full text needs in the box's font, which
                // is compared below with the visible client area.
                var textSize = TextRenderer.MeasureText(textBox.Text, textBox.Font);
                var controlSize = textBox.ClientSize;
               
                // The font size is added as a margin and rounded by Convert.ToInt32, e.g. 8.25
                // becomes 8. With a client height of 100 and a text height of 95, 95 + 8 = 103
                // exceeds 100, so a vertical bar is needed.
                var vscroll = (controlSize.Height < textSize.Height + Convert.ToInt32(textBox.Font.Size));
                // The width test uses no margin, so text exactly as wide as the client area gets
                // no horizontal bar.
                var hscroll = (textBox.ClientSize.Width < textSize.Width);

                // The two flags map to four cases: both bars, none, vertical only, horizontal
                // only.
                if (vscroll && hscroll)
                {
                    textBox.ScrollBars = ScrollBars.Both;
                }
                else if (!vscroll && !hscroll)
                {
                    textBox.ScrollBars = ScrollBars.None;
                }
                else if (vscroll)
                {
                    textBox.ScrollBars = ScrollBars.Vertical;
                }
                else
                    textBox.ScrollBars = ScrollBars.Horizontal;


                _txtResultsBusy = false;
            }
        }

        #endregion  Result TextPanel


        #region Filter ...

        /// <summary>
        /// DataBind reads the grid's rows from here. It returns _gefilterteFiles as it is, with no
        /// filtering done in this getter.
        /// </summary>
        private IEnumerable<StructureQueryFileInfo> AlleInformationen
        {
            get
            {
                return _gefilterteFiles;
            }
        }

        /// <summary>
        /// True when filter is null or empty; otherwise an ordinal, case-sensitive substring test.
        /// Filter "Mü" matches "Müller" but not "müller". A null property with a non-empty filter
        /// throws NullReferenceException.
        /// </summary>
        private static bool MatchesFilter(string filter, string property)
        {
            using (LogManager.GetTracer(Logger))
            {
                return (string.IsNullOrEmpty(filter) || property.Contains(filter));
            }
        }

        private void BtnFilterClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The dialog is preloaded with the current values. Only on OK are the three values
                // stored and the grid rebound; Cancel leaves everything unchanged.
                var dlgFilter = new DlgFilter(_filterAutor, _filterBeschreibung, _filterAttribut);
                if (dlgFilter.ShowDialog() == DialogResult.OK)
                {
                    _filterAutor = dlgFilter.Autor;
                    _filterAttribut = dlgFilter.Attribut;
                    _filterBeschreibung = dlgFilter.Beschreibung;
                    // The warning panel stays visible while any one of the three filter values is
                    // non-empty.
                    _panelFilterWarning.Visible = (!string.IsNullOrEmpty(_filterAutor) ||
                                                  !string.IsNullOrEmpty(_filterAttribut) ||
                                                  !string.IsNullOrEmpty(_filterBeschreibung));
                    DataBind();
                }
            }
        }

        #endregion Filter 


        #region Suchbegriff ...

        private void BtnRefreshClientClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Reloads the approved definition files from the server without a keyword.
                GetStrukturDefinitionenFromServer();
            }
        }

        #endregion  Suchbegriff

    

        #region New Query Panel ...

        /// <summary>
        /// Empties the statement, description and user input and shows tabAnfrage. Unlike
        /// ClearTool, it keeps the statement drop-down items, the parameter boxes and IsDirty.
        /// </summary>
        private void BtnAddQueryClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _cbStatements.Text = "";
                _txtBeschreibung.Text = "";
                _txtUserInput.Text = "";
                tabQuery.SelectedTab = tabAnfrage;
            }
        }

        private void ChkAbfrageCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Any toggle counts as an unsaved change. The keep-marks checkbox is shown only
                // while the box is checked.
                IsDirty = true;
                _chkKeepMarks.Visible = _chkAbfrage.Checked;
            }
        }

        private void Button1Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                tabQuery.SelectedTab = tabParameter;
            }

        }

        #endregion NewQueryPanel
     
        #region TreeView Panel ...

        /// <summary>
        /// Three outcomes. A reset hides the search-term warning and reloads the full list. A
        /// keyword call that returns true shows the warning. On false the info box appears; false
        /// also follows a missing _webservice or a caught server error, in which case the error box
        /// comes first.
        /// </summary>
        private void BtnSucheBegriffClick(object sender, EventArgs e)
        {
            var dlgNewNode = new DlgNewNode();
            if (dlgNewNode.ShowDialog() == DialogResult.OK)
            {
                if (dlgNewNode.IsReset)
                {
                    _panelSuchBegriffWarning.Visible = false;
                    GetStrukturDefinitionenFromServer();
                }
                else if (GetStrukturDefinitionenFromServer(dlgNewNode.Suchbegriff))
                {
                    _panelSuchBegriffWarning.Visible = true;
                }
                else
                    MessageBox.Show("Es konnte keine Strukturdefinitionsdatei gefunden werden.", "Begriff suchen",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion TreeView Panel

        #region Statusbar ...

        /// <summary>
        /// Every status bar handler below opens this same modal diagnosis dialog; ShowDialog blocks
        /// until it closes.
        /// </summary>
        private static void ShowDiagnose()
        {
            using (LogManager.GetTracer(Logger))
            {
                var dlgDiagnose = new DlgDiagnose();
                dlgDiagnose.ShowDialog();
            }
        }

        private void TsDiagnoseClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        private void TsDiagnoseWarningClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        private void TsDiagnoseErrorClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        private void TsStateOkClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        private void TsStateWarningClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        private void TsStateErrorClick(object sender, EventArgs e)
        {
            ShowDiagnose();

        }

        #endregion  Statusbar


        #region AnfrageFrame ...

        /// <summary>
        /// Resets the whole editing area: it also removes the statement drop-down items and empties
        /// all nine parameter boxes. IsDirty is cleared last, after every box has been emptied.
        /// </summary>
        private void ClearTool()
        {
            using (LogManager.GetTracer(Logger))
            {
                _cbStatements.Text = "";
                _cbStatements.Items.Clear();
                _txtBeschreibung.Text = "";
                _txtUserInput.Text = "";
                ClearParameter();
                IsDirty = false;
            }
        }

        /// <summary>
        /// Empties the nine fixed parameter boxes without calling ParamsChanged, unlike
        /// BtnClearParamsClick.
        /// </summary>
        private void ClearParameter()
        {
            txtParam1.Text = "";
            txtParam2.Text = "";
            txtParam3.Text = "";
            txtParam4.Text = "";
            txtParam5.Text = "";
            txtParam6.Text = "";
            txtParam7.Text = "";
            txtParam8.Text = "";
            txtParam9.Text = "";
        }

        private void BtnNewQueryClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // With unsaved changes, answering Yes returns at once and leaves the form as it
                // is. Answering No discards the changes and clears the tool.
                if (IsDirty)
                {
                    if (MessageBox.Show(this, "Es gibt noch ungespeicherte Daten. Möchten Sie zuvor speichern?",
                                    "Ungespeicherte Daten", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        return;
                }
                ClearTool();
                tabQuery.SelectedTab = tabAnfrage;
            }
        }

        #endregion AnfrageFrame


        #region Actions ...

        private void BtnCloseClick(object sender, EventArgs e)
        {
            // The Suspender scope is disposed when the block ends, after the close decision.
            using (Suspender.ShowSandTimerAndSuspend(this))
            {
                // CloseApplication decides whether closing goes ahead. _appIsShutDown is set
                // before Application.Exit, so it already holds when the exit starts.
                if (CloseApplication())
                {
                    Logger.Info(@"User selects to close.");
                    _appIsShutDown = true;
                    Application.Exit();
                }
            }
        }


        /// <summary>
        /// Exports the result text to a file in the folder the user picks. Cancelling the folder
        /// dialog, or answering No to the overwrite prompt, writes nothing.
        /// </summary>
        private void BtnExportResultClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {

                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    // The file name in the chosen folder is always lorneRa.txt. An existing file
                    // is replaced only after the user answers Yes.
                    string targetFile = folderBrowserDialog.SelectedPath + @"\lorneRa.txt";
                    if (File.Exists(targetFile))
                    {
                        if (MessageBox.Show("Die Datei " + targetFile + " existiert bereits, möchten Sie diese überschreiben?", "Datei exportieren",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return;
                    }
                    // Append is false, so an existing file is truncated. Encoding.Default uses the
                    // system's default code page, and WriteLine adds a trailing line break.
                    using (var writer = new StreamWriter(targetFile, false, Encoding.Default))
                    {
                        writer.WriteLine(_txtResult.Text);

                        // The success box appears while the writer is still open; the text is
                        // flushed when the using block disposes the writer after the box closes.
                        MessageBox.Show("Die Datei " + targetFile + " wurde erfolgreich exportiert.", "Datei exportieren",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }

        #endregion Actions


        #region Helper


        /// <summary>
        /// Depth-first pre-order search: the node itself is tested first, then each child subtree
        /// in order, and the first match wins. In prefix mode StartsWith is case-sensitive and an
        /// empty text matches any node; otherwise the texts must be exactly equal.
        /// </summary>
        private static TreeNode FindNode(TreeNode nStart, string text, bool prefix)
        {
            if (prefix)
            {
                if (nStart.Text.StartsWith(text))
                    return nStart;
            }
            else
            {
                if (nStart.Text == text)
                    return nStart;
            }

            foreach (TreeNode node in nStart.Nodes)
            {
                var nFind = FindNode(node, text, prefix);
                if (nFind != null)
                    return nFind;
            }

            return null;
        }

        /// <summary>
        /// Searches each root subtree in turn and returns the first match, or null when no node in
        /// the tree matches.
        /// </summary>
        private static TreeNode FindNodeInTree(string text, TreeView tree, bool prefix)
        {
            using (LogManager.GetTracer(Logger))
            {
                foreach (TreeNode node in tree.Nodes)
                {
                    var nFind = FindNode(node, text, prefix);
                    if (nFind != null)
                        return nFind;
                }

                return null;
            }
        }

        /// <summary>
        /// Builds the path from the root down, joined by " - ". A root "Europa" with child "Berlin"
        /// gives "Europa - Berlin". The recursion depth equals the node's depth.
        /// </summary>
        private static string GetNodePath(TreeNode node)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (node.Parent != null)
                {
                    return GetNodePath(node.Parent) + @" - " + node.Text;
                }
                return node.Text;
            }
        }

        #endregion Helper


        #region Search Panel ...

        /// <summary>
        /// Search-as-you-type over _tvOrte. An empty box matches the first root node, because every
        /// text starts with an empty string. With no match, the shared path label is emptied and
        /// the tree collapsed.
        /// </summary>
        private void TxtFindOrtTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                var node = FindNodeInTree(txtFindOrt.Text, _tvOrte, true);
                if (node != null)
                {
                    _lbPath.Text = GetNodePath(node);
                    _tvOrte.SelectedNode = node;
                }
                else
                {
                    _lbPath.Text = "";
                    _tvOrte.CollapseAll();
                }

            }
        }

        /// <summary>
        /// Same search as for places, applied to _tvWorte and its search box.
        /// </summary>
        private void TxtFindWortTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                var node = FindNodeInTree(txtFindWort.Text, _tvWorte, true);
                if (node != null)
                {
                    _lbPath.Text = GetNodePath(node);
                    _tvWorte.SelectedNode = node;
                }
                else
                {
                    _lbPath.Text = "";
                    _tvWorte.CollapseAll();
                }

            }
        }

        /// <summary>
        /// Same search as for places, applied to _tvKategorien and its search box.
        /// </summary>
        private void TxtFindKategorieTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                var node = FindNodeInTree(txtFindKategorie.Text, _tvKategorien, true);
                if (node != null)
                {
                    _lbPath.Text = GetNodePath(node);
                    _tvKategorien.SelectedNode = node;
                }
                else
                {
                    _lbPath.Text = "";
                    _tvKategorien.CollapseAll();
                }

            }
        }

        /// <summary>
        /// Same search as for places, applied to _tvPersonen and its search box.
        /// </summary>
        private void TxtFindPersonTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                var node = FindNodeInTree(txtFindPerson.Text, _tvPersonen, true);
                if (node != null)
                {
                    _lbPath.Text = GetNodePath(node);
                    _tvPersonen.SelectedNode = node;
                }
                else
                {
                    _lbPath.Text = "";
                    _tvPersonen.CollapseAll();
                }

            }
        }
        #endregion Search Panel

        #region Parameters ...

        /// <summary>
        /// Empties the same nine boxes as ClearParameter, then calls ParamsChanged so the change is
        /// passed on.
        /// </summary>
        private void BtnClearParamsClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                txtParam1.Text = "";
                txtParam2.Text = "";
                txtParam3.Text = "";
                txtParam4.Text = "";
                txtParam5.Text = "";
                txtParam6.Text = "";
                txtParam7.Text = "";
                txtParam8.Text = "";
                txtParam9.Text = "";
                ParamsChanged();
            }
        }

        #endregion Parameters


        #region Web Services

        private void BtnClearMarksClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                Logger.Info(@"Entferne Markierunzgen in mivenia...");
                // The marks display is refreshed only after the removal call returns; the status
                // label is emptied after that.
                Mivenia32.MarkierungenEntfernen();
                ShowMarked();
                _statusLabel.Text = "";
            }
        }

        private void RadioButtonUseLocalFileCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Local mode disables the remote parameter group and relabels the load button and
                // its tooltip for opening a file.
                Globals.EnableControltree(groupRemoteFileAccessParameters, false);
                _btnAbfrageEinlesen.Text = @"Einlesen ...";
                _toolTip1.SetToolTip(_btnAbfrageEinlesen, "Datei mit Datenbankabfragen öffnen (CTRL-O)");
            }
        }

        private void RadioButtonUseRemoteFileCheckedChanged(object sender, EventArgs e)
        {
            // Remote mode is enabled only when the server fetch returns true. On an exception the
            // fetch itself calls ResetRadioToLocal, and the group stays disabled.
            using (Suspender.ShowSandTimerAndSuspend(this))
            {
                // Update file information from query server
                if (GetStrukturDefinitionenFromServer())
                {
                    Globals.EnableControltree(groupRemoteFileAccessParameters, true);
                    _btnAbfrageEinlesen.Text = @"Laden";
                    DataBind();
                    _toolTip1.SetToolTip(_btnAbfrageEinlesen,
                                         "Ausgewählte Datenbankabfragen vom Server laden (CTRL-O)");
                }
            }
            // Runs after the Suspender scope has ended and focuses the grid only when it has rows.
            if (dataGridView1.RowCount > 0)
                dataGridView1.Focus();
        }

        /// <summary>
        /// Shows a modal warning that there is no network connection. The web link handlers below
        /// call it when IsOnline is false.
        /// </summary>
        public void NoNetWarning()
        {
            using (Suspender.ShowSandTimerAndSuspend(this))
            {
                MessageBox.Show(this,
                                "Es besteht keine Internetverbindung, darum kann auf diese Ressourcen nicht zugegriffen werden." +
                                Environment.NewLine +
                                "Bitte prüfen Sie die Netzwerkverbindung Ihres Computers und versuchen es anschließend erneut.",
                                "Keine Netzwerkverbindung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void LinkPixaWebseiteQueryLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (Suspender.ShowSandTimerAndSuspend(this))
            {
                // Starts IExplore.exe with a fixed page address only when IsOnline; otherwise it
                // shows the no-network warning.
                if (IsOnline)
                    Process.Start("IExplore.exe", @"http://www.bildarchiv-software.example");
                else
                    NoNetWarning();
            }
        }

        private void LinkLabelQueryLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (Suspender.ShowSandTimerAndSuspend(this))
            {
                if (IsOnline)
                    Process.Start("IExplore.exe", @"http://www.bildarchiv-software.example/produkte/komponenten/query.html");
                else
                    NoNetWarning();
            }
        }

        private void LinkPixaForumQueryLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (Suspender.ShowSandTimerAndSuspend(this))
            {
                if (IsOnline)
                    Process.Start("IExplore.exe",
                                  @"http://www.bildarchiv-software.example/service/support/diskussionsforum.html");
                else
                    NoNetWarning();
            }
        }

        #endregion Service


        #region Private Helper Methods ...

        /// <summary>
        /// Copies the sequence into a new SortableBindingList, so the grid gets its own list. The
        /// whole sequence is enumerated, and a null sequence throws.
        /// </summary>
        private static SortableBindingList<StructureQueryFileInfo> ToList(IEnumerable<StructureQueryFileInfo> iter)
        {
            using (LogManager.GetTracer(Logger))
            {
                var list = new SortableBindingList<StructureQueryFileInfo>();
                foreach (StructureQueryFileInfo info in iter)
                {
                    list.Add(info);
                }
                return list;
            }
        }


        /// <summary>
        /// _lstFiles is cleared first, so it stays empty when the service is missing or the call
        /// fails. Only Approved entries are kept. Returns true when the call completed, even with a
        /// null array, and false when _webservice is null or an exception was caught.
        /// </summary>
        private bool GetStrukturDefinitionenFromServer()
        {
            using (LogManager.GetTracer(Logger))
            {
                _lstFiles.Clear();
                if (_webservice != null)
                {
                    try
                    {
                        StructureQueryFileInfo[] queryFileInfoList = _webservice.GetVersions();
                        if (queryFileInfoList != null)
                        {
                            foreach (StructureQueryFileInfo queryFileInfo in queryFileInfoList)
                            {
                                if (queryFileInfo.Approved)
                                    _lstFiles.Add(queryFileInfo);
                            }
                            // The count shows only the approved entries kept. For a null array
                            // DataBind is not called, and the grid keeps its earlier rows.
                            lblCountSDs.Text = @"Verfügbare Definitionsdateien: " + _lstFiles.Count;
                            DataBind();
                        }
                        else
                            lblCountSDs.Text = @"Keine Definitionsdateien verfügbar.";
                        return true;
                    }
                    catch (WebException)
                    {
                        MessageBox.Show(
                            @"Der mivenia Query-Server ist aktuell nicht verfügbar." + Environment.NewLine +
                            @"Bitte versuchen Sie es später erneut.", @"mivenia Query-Server", MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        ResetRadioToLocal();
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(
                            @"Beim Aufruf des mivenia Query-Servers kam es zu einem Fehler: " + Environment.NewLine +
                            Environment.NewLine + e.Message + Environment.NewLine +
                            Environment.NewLine + @"Bitte versuchen Sie es später erneut.",
                            @"mivenia Query-Server", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ResetRadioToLocal();
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Same flow as the parameterless overload, but the server is asked for files matching the
        /// keyword. The count label shows every returned entry before the approval check, so with 5
        /// returned and 3 approved the label says 5 and only 3 are kept.
        /// </summary>
        private bool GetStrukturDefinitionenFromServer(string wort)
        {
            using (LogManager.GetTracer(Logger))
            {
                _lstFiles.Clear();
                if (_webservice != null)
                {
                    try
                    {
                        StructureQueryFileInfo[] queryFileInfoList = _webservice.GetVersionsForKeyword(wort);
                        if (queryFileInfoList != null)
                        {
                            lblCountSDs.Text = @"Verfügbare Definitionsdateien: mit " + wort + @": " + queryFileInfoList.Length;
                            foreach (StructureQueryFileInfo queryFileInfo in queryFileInfoList)
                            {
                                if (queryFileInfo.Approved)
                                    _lstFiles.Add(queryFileInfo);
                            }
                            DataBind();
                        }
                        else
                            lblCountSDs.Text = @"Keine Definitionsdateien verfügbar.";
                        return true;
                    }
                    catch (WebException)
                    {
                        MessageBox.Show(
                            @"Der mivenia Query-Server ist aktuell nicht verfügbar." + Environment.NewLine +
                            @"Bitte versuchen Sie es später erneut.", @"mivenia Query-Server", MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        ResetRadioToLocal();
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(
                            @"Beim Aufruf des mivenia Query-Servers kam es zu einem Fehler: " + Environment.NewLine +
                            Environment.NewLine + e.Message + Environment.NewLine +
                            Environment.NewLine + @"Bitte versuchen Sie es später erneut.",
                            @"mivenia Query-Server", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ResetRadioToLocal();
                    }
                }

                return false;
            }
        }

        private void ResetRadioToLocal()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Both handlers are detached so that setting Checked below runs neither of them;
                // otherwise the remote handler would call the server again. They are reattached
                // afterwards.
                radioButtonUseRemoteFile.CheckedChanged -= RadioButtonUseRemoteFileCheckedChanged;
                radioButtonUseLocalFile.CheckedChanged -= RadioButtonUseLocalFileCheckedChanged;
                radioButtonUseLocalFile.Checked = true;
                radioButtonUseRemoteFile.Checked = false;
                // The remote group is disabled directly, because the local handler that would do
                // it is detached at this point.
                Globals.EnableControltree(groupRemoteFileAccessParameters, false);
                radioButtonUseRemoteFile.CheckedChanged += RadioButtonUseRemoteFileCheckedChanged;
                radioButtonUseLocalFile.CheckedChanged += RadioButtonUseLocalFileCheckedChanged;
            }
        }

        private void DataBind()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Setting DataSource to null drops the previous binding before the freshly copied
                // list is attached.
                dataGridView1.DataSource = null;
                dataGridView1.DataSource = ToList(AlleInformationen);
                // The label shows the grid's row count after the new binding.
                lblCountCurrentView.Text = dataGridView1.RowCount + @" Sätze";
            }
        }
        #endregion Private Helper Methods ...

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // The designer's components container is disposed only for an explicit Dispose
            // (disposing true). The base Form cleanup always runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose
    }
}
