/*
 * Drives the statement side of the query window: keyboard shortcuts, opening query files from disk
 * or from the server list, picking, saving and clearing named statements, filling in $1 to $9
 * parameters and running the finished query. Named statements live in three dictionaries keyed by
 * the combo box text, holding SQL, description and image-search flag, and selecting, saving and
 * clearing keep them in step. Text flows from the user input box through parameter substitution
 * into txtAnfrage, and ExecuteQuery either runs a free query or marks images through Mivenia32.
 * Unsaved-change checks guard switching away from edits.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;

using com.mivenia.query.common;
using com.mivenia.framework.common.logging;
using com.mivenia.query.core;
using com.mivenia.query.lorneRaService;
using com.mivenia.video.dialogs;
using ICSharpCode.SharpZipLib.Zip;

#endregion

namespace com.mivenia.query.dialogs
{
  /// <summary>
  /// Hauptfenster der Abfrageverwaltung.
  /// </summary>
  public partial class DlgQuery : Form
  {
    #region private Methods

    /// <summary>
    /// Returns true only when the user answers Yes to quitting; No and Cancel both return false.
    /// Before returning true it may offer a tree reorganisation, but only if Mivenia32 reports one
    /// is needed and the current user may run it. Declining that second question still returns
    /// true, so the exit goes ahead either way.
    /// </summary>
    private bool ExitApplicationWithQuestion()
    {
      bool Result;
      using (LogManager.GetTracer(Logger))
      {
        if (MessageBox.Show
          ("Möchten Sie mivenia Query beenden?",
            "mivenia Query beenden",
            MessageBoxButtons.YesNoCancel,
            MessageBoxIcon.Question) == DialogResult.Yes)
        {
          // Evtl müssen die Bäume reorgenisiert werden, da tlw. bei einigen Abfragen
          // die Knoten nicht gefunden wurden, weil beim generieren der aktuell geladene 
          // Baumstruktur verwendet wird. Damit die Query anschliessend noch oder wieder 
          // gefunden wird, müssen auch die Bäume auf der DB angepasst werden.
          // Dabei müssen alle Bilder neu indiziert werden, da ja Begriffe hier dazu kommen 
          // können (bswp Orte Deutschland > BY > München)
          if (Mivenia32.NeedsReorganisation() 
            && Mivenia32.CurrentUserMayReorgDB)
          {
            string  meldung; 

            meldung  = "Die Baumstruktur wurde geändert, das hat zur Folge, dass aktuell Bilder in der"      + System.Environment.NewLine; 
            meldung += "Datenbank existieren können, die nicht mit allen relevanten Oberbegriffen beschriftet sind." + System.Environment.NewLine;
            meldung += System.Environment.NewLine;
            meldung += "Soll die Strukuränderung auf die Bildbeschriftung jetzt aktualisiert werden?"        + System.Environment.NewLine;
            meldung += System.Environment.NewLine;
            meldung += "Achtung: Je nach Umfang des Baumes kann diese Aktion mehrere Minuten dauern."        + System.Environment.NewLine;
            meldung += "Sie können auch später alle Bäume auf einmal über das Menü Datenbank-Administration-Bäume aktualisieren korrigieren.";


            if ( MessageBox.Show
                    ( meldung,
                     "Baumstruktur Reorganisation",
                      MessageBoxButtons.YesNoCancel,
                      MessageBoxIcon.Question
                    )
                 == DialogResult.Yes
               )
            {
              // The window is hidden before the reorganisation starts, which the message warns can
              // take several minutes, and the method then returns true so the caller exits.
              Hide();
              Mivenia32.ReorganisationAlleBaume();
            }
          }
          Result = true;
        }
        else
        {
          Result = false; 
        }
      }
      return Result;
    }

    /// <summary>
    /// Escape asks to quit and sets _appIsShutDown before calling Application.Exit. F1, Ctrl+O and
    /// Ctrl+S each return right after their action. Return acts by tab: on the parameter tab it
    /// substitutes values, on the generated-query tab it executes, and on other tabs it does
    /// nothing.
    /// </summary>
    private void DlgQueryKeyDown(object sender, KeyEventArgs e)
    {
      using (LogManager.GetTracer(Logger))
      {
        if (e.KeyCode == Keys.Escape)
        {
          if (ExitApplicationWithQuestion())
          {
            _appIsShutDown = true;
            Application.Exit();
          }
        }

        if (e.KeyCode == Keys.F1)
        {
          // Hilfe öffnen
          ShowOnlineHelp("lorneRa.htm");
          return;
        }
        if (e.KeyCode == Keys.O && e.Control)
        {
          OpenFileLocalOrRemote();
          return;
        }
        if (e.KeyCode == Keys.S && e.Control)
        {
          // The shortcut follows the save button's enabled state, so Ctrl+S cannot save when
          // clicking the button would not be possible.
          if (_btnSaveQuery.Enabled)
          {
            SaveData();
          }
          return;
        }
        if (e.KeyCode == Keys.Return)
        {
          if (tabQuery.SelectedTab == tabParameter)
          {
            ParmeterEinsetzen();
          }
          if (tabQuery.SelectedTab == tabGenerat)
          {
            ExecuteQuery(); 
          }
        }
      }
    }

    /// <summary>
    /// Weist den Controls die Tooltipps zu
    /// </summary>
    private void ApplyToolTipps()
    {
      using (LogManager.GetTracer(Logger))
      {
        _toolTip1.SetToolTip(_btnAbfrageEinlesen, "Datei mit Datenbankabfragen öffnen (CTRL-O)");
        _toolTip1.SetToolTip(_btnFilter, "Die auf dem Server verfügbaren Abfragen filtern");
        _toolTip1.SetToolTip(_btnClose, "mivenia Query schließen");
        _toolTip1.SetToolTip(_btnRefreshClient, "Anzeige aktualisieren");
        _toolTip1.SetToolTip(_btnClearSQL, "Aktuell angezeigte Abfrage löschen");
        _toolTip1.SetToolTip(_btnSaveQuery, "Datenbankabfrage speichern (CTRL-S)");
        _toolTip1.SetToolTip(_btnGenerate, "Zugriff generieren (CTRL-Enter)");
        _toolTip1.SetToolTip(_chkBoxNewFile, "Muss ausgewählt werden, wenn in eine neue Datei gespeichert werden soll.");
        _toolTip1.SetToolTip(_chkAbfrage, "Muss ausgewählt werden, wenn mit der Abfrage " + Environment.NewLine +
                                          "Bilder selektiert werden sollen (anstelle eines " +
                                          "textuellen Ergebnisses)");
        _toolTip1.SetToolTip(_btnParameterEinsetzen, "Eingabe-Parameter in die Datenbankabfrage einsetzen");
        _toolTip1.SetToolTip(_btnExecute, "Datenbankabfrage ausführen und Bilder markieren " + 
                                          "oder Ergebnis" + Environment.NewLine + "als Tabelle im " +
                                          "Reiter Ergebnis anzeigen.");
        _toolTip1.SetToolTip(_btnCopy, "Datenbankabfrage als SQL in die Zwischenablage kopieren");
        _toolTip1.SetToolTip(_chkKeepMarks, "Bestehende Markierungen beibehalten und die Ergebnisse der Abfrage" + 
                                            Environment.NewLine + "zusätzlich markieren.");
        _toolTip1.SetToolTip(_btnExportResult, "Ergebnis in Textdatei exportieren");
        _toolTip1.SetToolTip(_btnRefreshMarked, "Anzeige aktualisieren");
        _toolTip1.SetToolTip(_btnAbout, "Hilfe zu mivenia Query");
        _toolTip1.SetToolTip(_btnClearResults, "Ergebnisausgabe löschen");
        _toolTip1.SetToolTip(_btnClearMarks, "Bildmarkierungen in der Datenbank entfernen");
        _toolTip1.SetToolTip(_btnSucheBegriff, "Zeigt die Datenbankabfragen an, die zu den " +
                                               "eingegebenen Begriffen / Attributen suchen");
        _toolTip1.SetToolTip(_btnAddQuery, "Eingabefelder leeren, um eine weitere Abfrage " +
                                           "eingeben zu können.");
        _toolTip1.SetToolTip(_btnNewQuery, "Eingabefelder leeren, um eine neue Abfrage " +
                                           "eingeben zu können.");
        _toolTip1.SetToolTip(btnClearParams, "Eingabeparameter löschen");
        _toolTip1.SetToolTip(txtFindWort, "Geben Sie hier den Begriff ein, den Sie im Wortbaum finden möchten.");
        _toolTip1.SetToolTip(txtFindOrt, "Geben Sie hier den Begriff ein, den Sie im Ortbaum finden möchten.");
        _toolTip1.SetToolTip(txtFindKategorie, "Geben Sie hier den Begriff ein, den Sie im Kategoriebaum finden möchten.");
        _toolTip1.SetToolTip(txtFindPerson, "Geben Sie hier den Namen ein, den Sie in der Personenliste finden möchten.");

      }
    }


    /// <summary>
    /// The help file path is the directory of the executing assembly's first module, then one level
    /// up, then the .chm name. For example, a module in C:\app\bin gives C:\app\bin\..\mivenia.chm,
    /// which resolves to C:\app\mivenia.chm. The topic selects the page inside that file.
    /// </summary>
    public static void ShowOnlineHelp(string topic)
    {
      using (LogManager.GetTracer(Logger))
      {
        string Filename = Path.GetDirectoryName
                              (
                                Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName
                              )
                            + "\\..\\"
                            + "mivenia.chm";

        Logger.Info("Open helpfile: " + Filename);

        // A null parent means the help window is opened without an owning control.
        Help.ShowHelp(null, Filename, default(HelpNavigator), topic);
      }
    }


    /// <summary>
    /// Meldet den Benutzer mit Kennung und Passwort an der Datenbank an.
    /// </summary>
    /// <param name="user">Benutzername</param>
    /// <param name="pass">Passwort</param>
    public void Authenticate(string user, string pass)
    {
      using (LogManager.GetTracer(Logger))
      {
        _user = user;
        _pass = pass;

        _bAuthenticated = false;

        if (_user.Length > 0 && _pass.Length > 0)
        {
          try
          {
            if (Mivenia32.ConnectToDb(_user, _pass) == 0)
              _bAuthenticated = true;
            else
            {
              Logger.Warn("Kennung und/oder Passwort falsch user: " + user);
              MessageBox.Show("Kennung und/oder Passwort falsch", "mivenia Anmeldung", 
                              MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
          }
          catch (Exception ex)
          {
            Logger.Error(ex.Message);
            MessageBox.Show(ex.InnerException.Message);
            // The bare throw rethrows with the original stack trace after logging and showing the
            // message, so the caller still has to handle the connection failure.
            throw;
          }
        }
        else
        {
          Logger.Warn("Kennung und Passwort des mivenia Admins benoetigt - user: " + user);
          MessageBox.Show("Kennung und Passwort des mivenia Admins benötigt.", "mivenia Anmeldung",
                          MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
    }

    /// <summary>
    /// Zeigt den Info-Dialog.
    /// </summary>
    private void BtnAboutClick(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
      {
        DlgAbout Info = new DlgAbout(IsOnline);
        Info.ShowDialog();
      }
    }

    private void CheckBox1CheckedChanged(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
      {
        // ExecuteQuery reads this cached flag to decide whether existing image marks are removed
        // before a new image query.
        _bMarkierungenBeibehalten = _chkKeepMarks.Checked;
      }
    }

    #region File - Methods

    /// <summary>
    /// Liest die Anfragekonfigurationsdatei ein
    /// </summary>
    private void BtnAbfrageEinlesenClick(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
      {
        OpenFileLocalOrRemote();
      }
    }

    /// <summary>
    /// If there are unsaved changes and the user answers Yes to saving first, the method returns
    /// without loading anything, so the user can save. No discards the changes by clearing IsDirty.
    /// ClearTool then empties the tool before either the local file dialog or the remote download.
    /// For remote files the download only starts here and finishes later on the background worker.
    /// </summary>
    private void OpenFileLocalOrRemote()
    {
      using (LogManager.GetTracer(Logger))
      {
        if (IsDirty)
        {
          if (MessageBox.Show(this, "Es gibt noch ungespeicherte Daten." 
                              + " Möchten Sie zuvor speichern?", "Ungespeicherte Daten", MessageBoxButtons.YesNo) == DialogResult.Yes)
          {
            return;
          }
          IsDirty = false;
        }

        ClearTool();
        if (radioButtonUseLocalFile.Checked)
        {
          OpenFileDialog openFile = new OpenFileDialog();
          openFile.Filter = "PQL-Dateien|*.pql";
          openFile.Title = "Datei öffnen...";
          if (openFile.ShowDialog() == DialogResult.OK)
          {
            // CurrentFileName is set before ReadFile so it names the file just read. If the dialog
            // is cancelled, ClearTool has already run and the tool stays empty.
            CurrentFileName = openFile.FileName;
            ReadFile(CurrentFileName);
            SetFirstQuery();
          }
        }
        else
        {
          OpenSelectedRemoteFile();
        }
        IsDirty = false;
      }
    }

    /// <summary>
    /// Returns the bound StructureQueryFileInfo only when exactly one row is selected; zero or
    /// several selected rows give null. As a side effect it sets CurrentFileName to that entry's
    /// file name. A row bound to another type returns null and leaves CurrentFileName unchanged.
    /// </summary>
    private StructureQueryFileInfo GetSelectedSfi()
    {
      if (dataGridView1.SelectedRows.Count == 1)
      {
        DataGridViewRow selectedRow = dataGridView1.SelectedRows[0];
        StructureQueryFileInfo sfi = selectedRow.DataBoundItem as StructureQueryFileInfo;
        if (sfi != null)
        {
          CurrentFileName = sfi.DateiName;
        }
        return sfi;
      }
      return null; 
    }

    /// <summary>
    /// Only approved entries are downloaded. An unapproved entry shows a message, and no selection
    /// does nothing.
    /// </summary>
    private void OpenSelectedRemoteFile()
    {
      _sfi = GetSelectedSfi();
      if (_sfi != null)
      {
        if (_sfi.Approved)
        {
          // The file name is stored before RunWorkerAsync so the value is in place when the worker
          // starts.
          _filenameToDownload = _sfi.DateiName;
          _downloadService.RunWorkerAsync();
        }
        else
        {
          MessageBox.Show("Kann nicht angezeigt werden (noch nicht freigegeben) " + _sfi.DateiName);
        }
      }
    }

    /// <summary>
    /// Setting e.Cancel keeps the current statement selected when the user wants to save first. No
    /// drops the edits by clearing IsDirty and lets the selection change go ahead.
    /// </summary>
    private void CbStatementsSelectedIndexChanging(object sender, CancelEventArgs e)
    {
      if (IsDirty)
      {
        if (MessageBox.Show(this, 
                            "Es gibt noch ungespeicherte Daten." 
                            + " Möchten Sie zuvor speichern?",
                            "Ungespeicherte Daten", 
                            MessageBoxButtons.YesNo) == DialogResult.Yes)
        {
          e.Cancel = true;
          return;
        }
        IsDirty = false;
      }
    }



    /// <summary>
    /// Loads the selected name's SQL, description and image flag from the three dictionaries. The
    /// TextChanged handlers are detached so loading does not fire them, and they are reattached in
    /// finally so they come back even if a lookup throws. The dictionary indexers throw when the
    /// name is missing from any of the maps.
    /// </summary>
    private void CbStatementsSelectedIndexChanged(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
      {
        _txtUserInput.TextChanged -= TxtUserInputTextChanged;
        _txtBeschreibung.TextChanged -= TxtBeschreibungTextChanged;

        try
        {
          // ExecuteQuery uses _currentQueryName as the heading of each result entry.
          _currentQueryName = _cbStatements.Text;
          _txtUserInput.Text = _mapSqlStatements[_cbStatements.Text];
          _txtBeschreibung.Text = _mapDescriptions[_cbStatements.Text];
          _chkAbfrage.Checked = _mapFlagBildsuche[_cbStatements.Text];

          HideParams();
          ClearParameter();
        }
        finally
        {
          _txtUserInput.TextChanged += TxtUserInputTextChanged;
          _txtBeschreibung.TextChanged += TxtBeschreibungTextChanged;
        }

        // Generate and clear are only offered when the loaded statement has SQL text.
        if (_txtUserInput.Text.Length == 0)
        {
          _btnGenerate.Enabled = false;
          _btnClearSQL.Enabled = false;
        }
        else
        {
          _btnGenerate.Enabled = true;
          _btnClearSQL.Enabled = true;
        }

        // A freshly loaded statement starts without unsaved changes.
        IsDirty = false;
      }
    }

    #endregion File - Methods

    /// <summary>
    /// Copy and execute are disabled for empty text or for the placeholder that begins "Anfrage
    /// muss noch generiert werden". The parameter notice written by ParamsChanged begins
    /// differently and is not matched here; ExecuteQuery rejects it with its own prefix check
    /// instead.
    /// </summary>
    private void TxtAnfrageTextChanged(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
      {
        if (txtAnfrage.Text.Length == 0 ||
          txtAnfrage.Text.StartsWith("Anfrage muss noch generiert werden"))
        {
          _btnCopy.Enabled = false;
          _btnExecute.Enabled = false;
        }
        else
        {
          _btnCopy.Enabled = true;
          _btnExecute.Enabled = true;
        }
      }
    }

    private void BtnGenerateClick(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
      {
        GenerateSql();
      }
    }

    /// <summary>
    /// Update eines Statements oder generiern einer neuen Abfrage.
    /// </summary>
    private void BtnSaveQueryClick(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
      {
        SaveData();
      }
    }

    /// <summary>
    /// Name, description and SQL are each required, and a missing one shows a message and returns
    /// before anything changes. The SQL is then normalised by ConvertSql and written back into the
    /// box. It is stored under the name in all three maps, its attribute names are collected, and
    /// the file is written.
    /// </summary>
    private void SaveData()
    {
      using (LogManager.GetTracer(Logger))
      {
        if (_cbStatements.Text.Length == 0)
        {
          Logger.Warn("Es muss eine Bezeichnung für den Zugriff angegeben werden.");
          MessageBox.Show(this, "Es muss eine Bezeichnung für den Zugriff angegeben werden", "mivenia Query", MessageBoxButtons.OK,
                          MessageBoxIcon.Information);
          return;
        }

        if (_txtBeschreibung.Text.Length == 0)
        {
          Logger.Warn("Es muss eine Beschreibung für den Zugriff angegeben werden.");
          MessageBox.Show(this, "Es muss eine Beschreibung für den Zugriff angegeben werden", "mivenia Query", MessageBoxButtons.OK,
                          MessageBoxIcon.Information);
          return;
        }

        if (_txtUserInput.Text.Length == 0)
        {
          Logger.Warn("Es muss ein SQL-Statement eingegeben werden.");
          MessageBox.Show(this, "Es muss ein SQL-Statement eingegeben werden", "mivenia Query", MessageBoxButtons.OK,
                          MessageBoxIcon.Information);
          return;
        }
        _txtUserInput.Text = ConvertSql(_txtUserInput.Text);

        // Indexer assignment adds or overwrites, so re-saving an existing name replaces its entry
        // instead of failing on a duplicate key.
        _mapSqlStatements[_cbStatements.Text] = _txtUserInput.Text;
        _mapDescriptions[_cbStatements.Text] = _txtBeschreibung.Text;
        _mapFlagBildsuche[_cbStatements.Text] = _chkAbfrage.Checked;
        QueryAttributes(_txtUserInput.Text);

        // The Contains check stops the combo box from listing the same name twice when an existing
        // statement is saved again.
        if (!_cbStatements.Items.Contains(_cbStatements.Text))
        {
          _cbStatements.Items.Add(_cbStatements.Text);
        }

        ParameterEingabe = false;
        WriteFile();
        // The new-file box is unticked after writing, so saving to a new file has to be chosen
        // again each time.
        _chkBoxNewFile.Checked = false;

        // The publish question is only asked when online. Yes opens the upload dialog with this
        // form and the web service.
        if (IsOnline)
        {
          if (MessageBox.Show(this, 
                              "Möchten Sie die Datenbankabfrage veröffentlichen?" 
                              + Environment.NewLine 
                              + Environment.NewLine
                              + "Wenn Ihre Datenbankfrage auf dem mivenia Server abgelegt wird, können "
                              + "andere diese " + "Abfrage zur Suche verwenden."
                              + Environment.NewLine 
                              + Environment.NewLine
                              + "Ein wichtiger Vorteil für Sie:"
                              + Environment.NewLine
                              + "Sie sammeln damit Treuepunkte, die Ihnen kostenlose Updates ermöglichen. " 
                              + Environment.NewLine
                              + "Bitte informieren Sie sich dazu im Anwenderforum.",
                              "Datenbankabfrage veröffentlichen",
                              MessageBoxButtons.YesNo,
                              MessageBoxIcon.Information) == DialogResult.Yes)
          {
            DlgUpload dlg = new DlgUpload(this, _webservice);
            dlg.ShowDialog();
          }
        }
      }
    }

    /// <summary>
    /// Removes the current name's SQL and description, empties the editors and deletes the name
    /// from the combo box. SetFirstQuery then shows the first remaining statement, or blanks the
    /// name when none are left.
    /// </summary>
    private void BtnClearSqlClick(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
      {
        if (_mapSqlStatements.ContainsKey(_cbStatements.Text))
        {
          _mapSqlStatements.Remove(_cbStatements.Text);
        }

        if (_mapDescriptions.ContainsKey(_cbStatements.Text))
        {
          _mapDescriptions.Remove(_cbStatements.Text);
        }

        _chkAbfrage.Checked = false;
        _txtUserInput.Text = "";
        _txtBeschreibung.Text = "";
        IsDirty = false;
        _cbStatements.Items.Remove(_cbStatements.Text);
        SetFirstQuery();
        ParameterEingabe = false;
      }
    }

    /// <summary>
    /// With items present, it selects index 0 and calls the selection handler directly, so the
    /// editors are loaded with item 0's data even if the selection event does not fire. The handler
    /// ignores its arguments, so null is passed. With an empty list, only the name text is cleared.
    /// </summary>
    private void SetFirstQuery()
    {
      if (_cbStatements.Items.Count > 0)
      {
        _cbStatements.SelectedIndex = 0;
        CbStatementsSelectedIndexChanged(this, null);
      }
      else
      {
        _cbStatements.Text = "";
      }
    }

    /// <summary>
    /// Baut einen String mit den Parametern zusammen.
    /// </summary>
    private string GetParameter()
    {
      using (LogManager.GetTracer(Logger))
      {

        string param = "";

        if (_txtUserInput.Text.Contains("$1"))
        {
          param = lblParam1.Text + ": " + txtParam1.Text;
        }

        if (_txtUserInput.Text.Contains("$2"))
        {
          param = param + " " + lblParam2.Text + ": " + txtParam2.Text;
        }

        if (_txtUserInput.Text.Contains("$3"))
        {
          param = param + " " + lblParam3.Text + ": " + txtParam3.Text;
        }
        if (_txtUserInput.Text.Contains("$4"))
        {
          param = param + " " + lblParam4.Text + ": " + txtParam4.Text;
        }
        if (_txtUserInput.Text.Contains("$5"))
        {
          param = param + " " + lblParam5.Text + ": " + txtParam5.Text;
        }
        if (_txtUserInput.Text.Contains("$6"))
        {
          param = param + " " + lblParam6.Text + ": " + txtParam6.Text;
        }
        if (_txtUserInput.Text.Contains("$7"))
        {
          param = param + " " + lblParam7.Text + ": " + txtParam7.Text;
        }
        if (_txtUserInput.Text.Contains("$8"))
        {
          param = param + " " + lblParam8.Text + ": " + txtParam8.Text;
        }
        if (_txtUserInput.Text.Contains("$9"))
        {
          param = param + " " + lblParam9.Text + ": " + txtParam9.Text;
        }

        // Trim removes the leading space left when $1 is absent. For example, with only $2
        // present, " Label2: x" becomes "Label2: x".
        param = param.Trim();

        // "keine" stands in the log when the statement has no placeholders at all.
        if (string.IsNullOrEmpty(param))
        {
          param = "keine";
        }

        return param; 
      }
    }

    /// <summary>
    /// Setzt die Parameter aus den Textboxen in die Anfrage ein.
    /// </summary>
    private void BtnParameterEinsetzenClick(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
      {
        ParmeterEinsetzen();
      }
    }

    /// <summary>
    /// Ersetzt die Platzhalter mit den Parametern
    /// </summary>
    private void ParmeterEinsetzen()
    {
      using (LogManager.GetTracer(Logger))
      {
        string query = _miveniaAnfrage;
        Logger.Info("Parameter werden ersetzt in " + query);

        if (txtParam1.Visible)
        {
          query = ReplaceParameterValue(query, 1, txtParam1.Text);
        }

        if (txtParam2.Visible)
        {
          query = ReplaceParameterValue(query, 2, txtParam2.Text);
        }
        if (txtParam3.Visible)
        {
          query = ReplaceParameterValue(query, 3, txtParam3.Text);
        }
        if (txtParam4.Visible)
        {
          query = ReplaceParameterValue(query, 4, txtParam4.Text);
        }
        if (txtParam5.Visible)
        {
          query = ReplaceParameterValue(query, 5, txtParam5.Text);
        }
        if (txtParam6.Visible)
        {
          query = ReplaceParameterValue(query, 6, txtParam6.Text);
        }
        if (txtParam7.Visible)
        {
          query = ReplaceParameterValue(query, 7, txtParam7.Text);
        }
        if (txtParam8.Visible)
        {
          query = ReplaceParameterValue(query, 8, txtParam8.Text);
        }
        if (txtParam9.Visible)
        {
          query = ReplaceParameterValue(query, 9, txtParam9.Text);
        }

        txtAnfrage.Text = query.Replace("  ", " ");
        tabQuery.SelectedTab = tabGenerat;
      }
    }

    /// <summary>
    /// Ermittelt anhand des einegegebenen Statements die enthaltenen Attribute.
    /// </summary>
    /// <param name="query">Das Statement</param>
    private void QueryAttributes(string query)
    {
      using (LogManager.GetTracer(Logger))
      {
        string[] parts = query.Split('.');
        bool bFirst = true;

        foreach (string part in parts)
        {
          int end = part.IndexOfAny(new[] { ' ', '.', ',', '(', ')', '-', '=', '+' });
          string attr = end < 0 ? part : part.Substring(0, end);

          if (!_mapAttributes.ContainsKey(attr) && !bFirst)
          {
            _mapAttributes.Add(attr, true);
          }
          bFirst = false;
        }
      }
    }

    /// <summary>
    /// Ein Parameter wurde geaendert, entsprechende Meldung anzeigen
    /// </summary>
    private void ParamsChanged()
    {
      // Replaces the generated query with a notice. ExecuteQuery refuses any text starting with
      // "Es müssen", so a changed parameter has to be substituted again before the query can run.
      using (LogManager.GetTracer(Logger))
      {
        Logger.Info("Es muessen Parameter eingegeben und eingesetzt werden!");
        txtAnfrage.Text = "Es müssen Parameter eingegeben und eingesetzt werden!";
      }
    }

    /// <summary>
    /// Each of the nine parameter boxes routes its TextChanged event through an identical handler
    /// to ParamsChanged.
    /// </summary>
    private void TxtParam1TextChanged(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
      {
        ParamsChanged();
      }
    }

    private void TxtParam2TextChanged(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
      {
        ParamsChanged();
      }
    }

    private void TxtParam3TextChanged(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
      {
        ParamsChanged();
      }
    }

    private void TxtParam4TextChanged(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
      {
        ParamsChanged();
      }
    }

    private void TxtParam5TextChanged(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
      {
        ParamsChanged();
      }
    }

    private void TxtParam6TextChanged(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
      {
        ParamsChanged();
      }
    }

    private void TxtParam7TextChanged(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
      {
        ParamsChanged();
      }
    }

    private void TxtParam8TextChanged(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
      {
        ParamsChanged();
      }
    }

    private void TxtParam9TextChanged(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
      {
        ParamsChanged();
      }
    }

    /// <summary>
    /// Führt die Abfrage auf der Datenbank aus und markiert die gefundenen Bilder
    /// </summary>
    private void BtnExecuteClick(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
      {
        ExecuteQuery();
      }
    }

    /// <summary>
    /// The checks run in order: empty text, then the parameter notice, then length. Text of 4000
    /// characters or more is rejected, so 3999 passes. With the image flag unticked, the individual
    /// query runs and the result tab is shown. Otherwise existing marks are cleared unless they are
    /// kept, attributes are collected and Mivenia32.Query marks the images.
    /// </summary>
    private void ExecuteQuery()
    {
      using (LogManager.GetTracer(Logger))
      {
        if (txtAnfrage.Text.Length == 0)
        {
          Logger.Warn("Es muss erst eine Anfrage generiert werden!");
          MessageBox.Show(this, "Es muss erst eine Anfrage generiert werden!", "mivenia Query", MessageBoxButtons.OK,
                          MessageBoxIcon.Error);
          return;
        }

        if (txtAnfrage.Text.StartsWith("Es müssen"))
        {
          Logger.Warn("Es muessen noch Parameter eingegeben und eingesetzt werden!");
          MessageBox.Show(this, "Es müssen noch Parameter eingegeben und eingesetzt werden!", "mivenia Query", MessageBoxButtons.OK,
                          MessageBoxIcon.Error);
          return;
        }

        if (txtAnfrage.Text.Length >= 4000)
        {
          Logger.Warn("Die Anfrage ist zu lang!");
          MessageBox.Show(this, "Das Anfragestatement ist zu lang, es darf maximal 4000 Zeichen lang sein.!", "mivenia Query",
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Error);
          return;
        }

        if (!_chkAbfrage.Checked)
        {
          IndividuelleAbfrageAusfuehren();
          tabQuery.SelectedTab = tabErgebnis;
          return;
        }

        // Query fills lNumber through ref with the number of marked images. It is read only when
        // Query returns true.
        long lNumber = 0;

        // Evtl. vorhandene Markierungen löschen
        if (!_bMarkierungenBeibehalten)
        {
          Logger.Info("Entferne Markierunzgen in mivenia...");
          Mivenia32.MarkierungenEntfernen();
        }

        QueryAttributes(txtAnfrage.Text);

        if (Mivenia32.Query(txtAnfrage.Text, ref lNumber))
        {
          string statusMessage = "Es wurden " + lNumber + " Bilder  markiert.";
          Logger.Info(statusMessage);
          _statusLabel.Text = statusMessage;

          ShowMarked();
          // The new entry is placed before the existing text, so the newest run appears at the
          // top. Select(0, 0) puts the caret at the start so that entry is in view.
          _txtResult.Text = DateTime.Now + ": " + _currentQueryName + " ausgeführt " +
            Environment.NewLine + Environment.NewLine + " Parameter: " +
            GetParameter() +
            Environment.NewLine + Environment.NewLine + " -> " + statusMessage + Environment.NewLine + Environment.NewLine +
            _txtResult.Text;

          _txtResult.Select(0, 0);
          ErgebnisseSichtbar = true;
          tabQuery.SelectedTab = tabErgebnis;
        }
        else
        {
          Logger.Warn("Die Anfrage ist fehlerhaft: " + txtAnfrage.Text);
          MessageBox.Show(this, "Die Anfrage ist fehlerhaft!", "mivenia Query", MessageBoxButtons.OK,
                          MessageBoxIcon.Error);
        }
      }
    }

    #endregion private Methods
  }
}
