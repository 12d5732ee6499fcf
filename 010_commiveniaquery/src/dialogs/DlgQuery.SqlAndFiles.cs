/*
 * Turns the SQL typed into the dialog into a runnable query, handles numbered parameters, runs the
 * query and prepends the results to the result view. It also saves and loads collections of named
 * queries as text lines, and downloads a zipped query file in the background before loading it.
 * The generated query is kept in _miveniaAnfrage between GenerateSql, CheckParameter,
 * SetParameterName and ReplaceParameterValue. The description, SQL and image-search-flag
 * dictionaries are keyed by query name and are filled and written together. The download and unzip
 * workers report cancellation to their completion handlers only through the _downloadCanceled and
 * _unzipCanceled flags, and each stage starts the next.
 */
using System.IO;
using System.Windows.Forms;
using System;
using System.ComponentModel;
using System.Net;
using com.mivenia.query.common;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using System.Text;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;
using com.mivenia.query.core;

namespace com.mivenia.query.dialogs
{
	public partial class DlgQuery : Form
	{
		#region Methods

		#region --- Events ---

		/// <summary>
		/// Copies the generated query text to the clipboard. Clipboard calls can throw when another
		/// process holds the clipboard, so any failure is only logged.
		/// </summary>
		private void BntCopyClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				try
				{
					Clipboard.Clear();
					Clipboard.SetText(txtAnfrage.Text);
				}
				catch (Exception ex)
				{
					Logger.Error(ex.Message);
				}
			}
		}

		private void TxtUserInputTextChanged(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				// Any edit to the input makes an earlier generated query stale, so the generated
				// view is reset to a placeholder message.
				txtAnfrage.Text = @"Anfrage muss noch generiert werden";

				// Save, generate and clear are enabled only while the input holds at least one
				// character.
				if (_txtUserInput.Text.Length == 0) //Text is empty
				{
					_btnSaveQuery.Enabled = false;
					_btnGenerate.Enabled = false;
					_btnClearSQL.Enabled = false;
				}

				else //Query is ready to save/generate
				{
					_btnSaveQuery.Enabled = true;
					_btnGenerate.Enabled = true;
					_btnClearSQL.Enabled = true;
				}
				IsDirty = true;
			}
		}
		#endregion

		#region --- Members ---

		#region Query

		/// <summary>
		/// Sets a label from a placeholder of the form $n&lt;Name&gt;, for example "... =
		/// $1&lt;Jahr&gt;" gives the label "Jahr". Without a name the label reads "Parameter n".
		/// Because the pattern starts with ^.* and does not use Singleline mode, '.' stops at a
		/// line break, so only a placeholder on the first line of the stored query is matched.
		/// </summary>
		private void SetParameterName(Label lbl, int parameterNumber)
		{
			using (LogManager.GetTracer(Logger))
			{
				//Extract Param name, if available
				if (Regex.IsMatch(_miveniaAnfrage, @"^.*\$" + parameterNumber + "<.*?>"))
				{
					Match match = Regex.Match(_miveniaAnfrage, @"^.*\$" + parameterNumber + "<(.*?)>");
					string parameterName = match.Groups[1].Value;
					lbl.Text = parameterName;
					Logger.Info("Setze Parameter Name fuer " + parameterNumber + " --> " + parameterName);
				}
				else
				{
					lbl.Text = "Parameter " + parameterNumber;
				}
			}
		}
		/// <summary>
		/// Fills one placeholder: the optional &lt;Name&gt; suffix is removed first, then every
		/// "$n" is replaced by the value. For example, "x = $1&lt;Jahr&gt;" with value 42 becomes
		/// "x = $1" and then "x = 42".
		/// </summary>
		private string ReplaceParameterValue(String anfrageString, int parameterNumber, string parameterValue)
		{
			using (LogManager.GetTracer(Logger))
			{
				//Extract Param name, if available
				string parameterName = "";
				if (Regex.IsMatch(anfrageString, @"^.*\$" + parameterNumber + "<.*?>"))
				{
					Match match = Regex.Match(_miveniaAnfrage, @"^.*\$" + parameterNumber + "<(.*?)>");
					parameterName = match.Groups[1].Value;
				}

				if (!String.IsNullOrEmpty(parameterName))
				{
					// Every occurrence of "<Name>" is removed, not just the one after this
					// placeholder.
					anfrageString = anfrageString.Replace("<" + parameterName + ">", "");
				}

				// Plain string replacement: "$1" also matches the start of "$10", whose remaining
				// "0" stays after the value.
				string result = anfrageString.Replace("$" + parameterNumber, parameterValue);

				Logger.Info("Austausch von Parameter mit Wert " + parameterNumber + " --> " + result);

				return result;
			}
		}

		/// <summary>
		/// Runs the generated query through Mivenia32.ArbitraryQuery, which writes rows to a fixed
		/// result file in the application folder and returns the row count in anzahl. The file is
		/// read back, trimmed line by line, and placed above earlier results.
		/// </summary>
		private void IndividuelleAbfrageAusfuehren()
		{
			using (LogManager.GetTracer(Logger))
			{
				string output = Io.ApplicationPath + @"\miveniaQueryResult.txt";
				// An older result file is removed first, so an existing file after the call can
				// only come from this run. If it cannot be deleted, the query is not run.
				if (File.Exists(output))
				{
					try
					{
						File.Delete(output);
					}
					catch (Exception ex)
					{
						Logger.Error("Konnte Ergebnisdatei " + output + " nicht löschen: " + ex.Message);
						return;
					}	
				}

				QueryAttributes(txtAnfrage.Text);
				long anzahl = 0;
				// anzahl is filled by reference with the number of rows found, which is shown in
				// the status bar.
				if (Mivenia32.ArbitraryQuery(txtAnfrage.Text, output, ref anzahl))
				{
					Logger.Info("Datenbankabfrage erfolgreich.");

					//Read output file
					if (File.Exists(output))
					{
						var fileInput = new StringBuilder();
						using (var fileStream = new FileStream(output, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
						{
							// Encoding.Default is the system's default code page, so the result
							// file is read as ANSI text rather than UTF-8.
							using (var streamReader = new StreamReader(fileStream, Encoding.Default))
							{
								string line;
								while ((line = streamReader.ReadLine()) != null)
								{
									line = line.Trim(); //whitespaces weg
									fileInput.AppendLine(line);
								}
							}
						}
						// The newest result goes on top with a timestamp and the query name,
						// followed by all earlier text. The result box therefore grows with every
						// run.
						_txtResult.Text = DateTime.Now + @": " + _currentQueryName + " ausgeführt " +
						                  Environment.NewLine + Environment.NewLine + fileInput + Environment.NewLine + Environment.NewLine + _txtResult.Text;
						// Moves the caret to the start, so the new result is what is shown.
						_txtResult.Select(0,0);
						string statusMessage = @"Es wurden " + anzahl + @" Sätze gefunden.";
						Logger.Info(statusMessage);
						_statusLabel.Text = statusMessage;
						ErgebnisseSichtbar = true;
						tabQuery.SelectedTab = tabErgebnis;
					}
					else
					{
						_statusLabel.Text = "";
						Logger.Error(@"Keine Ergebnisse von der Datenbank erhalten!");
					}
				}
				else
				{
					_statusLabel.Text = "";
					Logger.Error(@"Datenbankabfrage nicht erfolgreich!");
				}
			}
		}

		//Convert "select BildID from" queries to executable SQL
		private bool GenerateSql()
		{
			// Returns true only when the query is ready to run with no parameters to fill. Returns
			// false on validation errors and when parameters are still needed. Without marking,
			// the input is only formatted. With marking, it must match "select BildID from
			// <tables> where ... BildID ..." and is rewritten into an INSERT into MARKIERUNG for
			// the current user.
			using (LogManager.GetTracer(Logger))
			{
				if (_txtUserInput.Text.Length == 0)
				{
					//No query available
					Logger.Warn(@"Es wurde noch keine Abfrage eingegeben!");
					MessageBox.Show(this, @"Es wurde noch keine Abfrage eingegeben!", @"mivenia Query", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}

				// Semicolons and line breaks become spaces, so the query is a single line before
				// it is checked and rebuilt.
				String userSql = _txtUserInput.Text.Replace(';', ' '); //remove semicolon
				userSql = userSql.Replace(Environment.NewLine, @" "); //remove Cariage Return/Line Feed

				// The check is case-sensitive, so "bildid" counts as no BildID and marking is
				// switched off.
				if (!userSql.Contains("BildID")) //no BildID
				{
					_chkAbfrage.Checked = false; //ensure that result set isn't marked
				}
				else if (!_chkAbfrage.Checked) //BildID, but Mark-Checkbox not set
				{
					if (MessageBox.Show(this, @"Die aktuelle Abfrage sieht so aus, als sollten Bilder markiert werden." + Environment.NewLine 
						+ @"Dies ist aber durch die Auswahl von 'Keine Bilder markieren' deaktiviert." + Environment.NewLine + Environment.NewLine 
						+ @"Soll diese Auswahl umgeschaltet werden?" , @"mivenia Query", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						_chkAbfrage.Checked = true;
					}
				}
				
				// Without marking, the formatted input itself becomes the stored query, and
				// parameter handling decides what is shown.
				if (!_chkAbfrage.Checked) //wenn nichts zu markieren ist
				{
					txtAnfrage.Text = ConvertSql(userSql);
					tabQuery.SelectedTab = tabGenerat;
					_miveniaAnfrage = txtAnfrage.Text;
					return CheckParameter(); //Try to extract parameter out of the query
				}

				//Bilder sollen markiert werden
				int pos = userSql.IndexOf(@"where", StringComparison.CurrentCultureIgnoreCase);
				// pos is the first "where" found in any case, and it splits the FROM part from the
				// condition.
				if (pos == -1) //no WHERE
				{
					Logger.Warn(@"Es wurde keine WHERE Bedingung angegeben!");
					MessageBox.Show(this, @"Es wurde keine WHERE Bedingung angegeben", @"mivenia Query", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
				// The prefix check ignores case, but the single spaces matter, because the next
				// steps cut at a fixed length of 19.
				if (!userSql.StartsWith(@"select BildID from", StringComparison.CurrentCultureIgnoreCase)) //no BildID
				{
					Logger.Warn(@"Jede Anfrage muss beginnen mit: select BildID from!");
					MessageBox.Show(this, @"Jede Anfrage muss beginnen mit: select BildID from ", @"mivenia Query", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
				String section = userSql.Substring(0, pos).ToUpper().Trim(); //the whole section/query target, uppercase
				// Example: "select BildID from Stichwort where ..." gives the section "SELECT
				// BILDID FROM STICHWORT", which is 28 characters. Cutting 19 characters leaves
				// "STICHWORT". A length of 19 or less means nothing follows the prefix.
				if (section.Length <= 19) //text after "select BildID from " is missing
				{
					Logger.Warn(@"Es wurde keine Tabelle im FROM-Teil angegeben.");
					MessageBox.Show(this, @"Es wurde keine Tabelle im FROM-Teil angegeben.", @"mivenia Query", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
				section = section.Substring(19); //cut off "SELECT BILDID FROM " -> with "select bildid FROM"
				//(Es koennte in einer fehlerhaften Abfrage auch "FROM FROM" im Tabellenbereich stehen, deswegen kein replace verwenden!)
				String restraint = userSql.Substring(pos + 6); //ab WHERE

				// restraint starts 6 characters after pos, skipping "where" and the following
				// space. It must name BildID (case-sensitive), and every BildID in it is then
				// rewritten as xbild.id.
				if (!restraint.Contains("BildID")) //no BildID in WHERE-Cond.
				{
					Logger.Warn(@"In jeder WHERE Bedingung muss nach BildID gesucht werden!");
					MessageBox.Show(this, @"In jeder WHERE Bedingung muss nach BildID gesucht werden!", @"mivenia Query", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
				restraint = restraint.Replace(@"BildID", @"xbild.id");
				// Example: the condition "BildID = Stichwort.bild" with section STICHWORT gives
				// "INSERT INTO MARKIERUNG SELECT DISTINCT xuser.id, xbild.id from USER xuser, BILD
				// xbild, STICHWORT WHERE xuser.login=user AND xbild.id = Stichwort.bild".
				_miveniaAnfrage = "INSERT INTO MARKIERUNG SELECT DISTINCT xuser.id, xbild.id from USER xuser, BILD xbild, " + section + " WHERE xuser.login=user AND " + restraint;
				Logger.Info(@"Anfrage: " + _miveniaAnfrage);

				//Call to CheckParameter: to extract parameter and set the GUI accordingly
				return CheckParameter();
			}
		}

		/// <summary>
		/// Looks for the placeholders $1 to $9 in the stored query and shows the matching label and
		/// text box for each one it finds. This method only makes fields visible; HideParams hides
		/// them again. Returns true only when no placeholder exists, and only then is the formatted
		/// query shown as runnable.
		/// </summary>
		private bool CheckParameter()
		{
			using (LogManager.GetTracer(Logger))
			{
				ParameterEingabe = false; //are there any parameter inputs? Queries need not have any

				#region Params

				// Contains is a plain substring test, so "$1" also finds "$10" or "$12".
				if (_miveniaAnfrage.Contains("$1"))
				{
					SetParameterName(lblParam1, 1);
					lblParam1.Visible = true;
					txtParam1.Visible = true;
					ParameterEingabe = true;
				}
				if (_miveniaAnfrage.Contains("$2"))
				{
					SetParameterName(lblParam2, 2);
					lblParam2.Visible = true;
					txtParam2.Visible = true;
					ParameterEingabe = true;
				}
				if (_miveniaAnfrage.Contains("$3"))
				{
					SetParameterName(lblParam3, 3);
					lblParam3.Visible = true;
					txtParam3.Visible = true;
					ParameterEingabe = true;
				}
				if (_miveniaAnfrage.Contains("$4"))
				{
					SetParameterName(lblParam4, 4);
					lblParam4.Visible = true;
					txtParam4.Visible = true;
					ParameterEingabe = true;
				}
				if (_miveniaAnfrage.Contains("$5"))
				{
					SetParameterName(lblParam5, 5);
					lblParam5.Visible = true;
					txtParam5.Visible = true;
					ParameterEingabe = true;
				}
				if (_miveniaAnfrage.Contains("$6"))
				{
					SetParameterName(lblParam6, 6);
					lblParam6.Visible = true;
					txtParam6.Visible = true;
					ParameterEingabe = true;
				}
				if (_miveniaAnfrage.Contains("$7"))
				{
					SetParameterName(lblParam7, 7);
					lblParam7.Visible = true;
					txtParam7.Visible = true;
					ParameterEingabe = true;
				}
				if (_miveniaAnfrage.Contains("$8"))
				{
					SetParameterName(lblParam8, 8);
					lblParam8.Visible = true;
					txtParam8.Visible = true;
					ParameterEingabe = true;
				}
				if (_miveniaAnfrage.Contains("$9"))
				{
					SetParameterName(lblParam9, 9);
					lblParam9.Visible = true;
					txtParam9.Visible = true;
					ParameterEingabe = true;
				}
				#endregion

				// With parameters, the generated view holds only a prompt until the values are
				// substituted, and the caller gets false.
				if (ParameterEingabe)
				{
					txtAnfrage.Text = @"Es müssen Parameter eingegeben und eingesetzt werden!";
					tabQuery.SelectedTab = tabParameter;
					_lblQueryBeschreibung.Text = _txtBeschreibung.Text;
					_btnParameterEinsetzen.Visible = true;
					return false;
				}

				txtAnfrage.Text = ConvertSql(_miveniaAnfrage); //Update query view
				tabQuery.SelectedTab = tabGenerat; //keine Parameter -> Generat anzeigen
				return true;
			}
		}

		//Format sql query (whitespaces)
		private static string ConvertSql(string query) 
		{
			// Formats a query for display. It pads parentheses, writes listed keywords in upper
			// case, collapses whitespace and keeps the original line breaks. Keywords match only
			// in lower case with a space on each side: "select count(x)" becomes "SELECT COUNT ( x
			// )".
			using (LogManager.GetTracer(Logger))
			{
				// The leading space lets a keyword at the very start match the " keyword "
				// patterns.
				string userSql = " " + query;
				userSql = userSql.Replace("\t", @" ");
				// Padding parentheses separates words such as "count(", so the keyword patterns
				// can match them.
				userSql = userSql.Replace(@"(", @" ( ");
				userSql = userSql.Replace(@")", @" ) ");
				// Line breaks are parked as the token <X> so that the whitespace collapse below
				// does not remove them. They are restored after Trim.
				userSql = userSql.Replace("\r\n", @" <X> ");

				userSql = userSql.Replace(" select ", " SELECT ");
				userSql = userSql.Replace(" from ", " FROM ");
				userSql = userSql.Replace(" where ", " WHERE ");
				userSql = userSql.Replace(" and ", " AND ");
				userSql = userSql.Replace(" distinct ", " DISTINCT ");
				userSql = userSql.Replace(" or ", " OR ");
				userSql = userSql.Replace(" in ", " IN ");
				userSql = userSql.Replace(" is ", " IS ");
				userSql = userSql.Replace(" as ", " AS ");
				userSql = userSql.Replace(" by ", " BY ");
				userSql = userSql.Replace(" null ", " NULL ");
				userSql = userSql.Replace(" case ", " CASE ");
				userSql = userSql.Replace(" when ", " WHEN ");
				userSql = userSql.Replace(" else ", " ELSE ");
				userSql = userSql.Replace(" count ", " COUNT ");
				userSql = userSql.Replace(" order ", " ORDER ");
				userSql = userSql.Replace(" group ", " GROUP ");
				userSql = userSql.Replace(" having ", " HAVING ");
				userSql = userSql.Replace(" concat ", " CONCAT ");
				userSql = userSql.Replace(" year ", " YEAR ");
				userSql = userSql.Replace(" month ", " MONTH ");
				userSql = userSql.Replace(" day ", " DAY ");
				userSql = userSql.Replace(" char ", " CHAR ");
				// These three keywords are replaced by the literal text "???", so they no longer
				// appear in the formatted query.
				userSql = userSql.Replace(" insert ", " ??? ");
				userSql = userSql.Replace(" update ", " ??? ");
				userSql = userSql.Replace(" delete ", " ??? ");
				//reduce whitespaces
				userSql = Regex.Replace(userSql, @"\s\s+", @" ");
				// Since <X> was padded with spaces, each restored line break keeps a single space
				// on both sides.
				userSql = userSql.Trim();
				userSql = userSql.Replace(@"<X>", "\r\n");
				Logger.Debug(@"Convert SQL: " + userSql);
				return userSql;
			}
		}

		/// <summary>
		/// Hides all nine parameter labels and boxes, the counterpart to CheckParameter, which only
		/// ever shows them.
		/// </summary>
		private void HideParams()
		{
			using (LogManager.GetTracer(Logger))
			{
				lblParam1.Visible = false;
				txtParam1.Visible = false;
				lblParam2.Visible = false;
				txtParam2.Visible = false;
				lblParam3.Visible = false;
				txtParam3.Visible = false;
				lblParam4.Visible = false;
				txtParam4.Visible = false;
				lblParam5.Visible = false;
				txtParam5.Visible = false;
				lblParam6.Visible = false;
				txtParam6.Visible = false;
				lblParam7.Visible = false;
				txtParam7.Visible = false;
				lblParam8.Visible = false;
				txtParam8.Visible = false;
				lblParam9.Visible = false;
				txtParam9.Visible = false;
			}
		}

		/// <summary>
		/// Shows how many images Mivenia32 reports as marked. Clearing marks is enabled only when
		/// that count is above zero.
		/// </summary>
		public void ShowMarked()
		{
			using (LogManager.GetTracer(Logger))
			{
				var anzahl = Mivenia32.AnzahlMakiert;
				_tsMarkiert.Text = @"Markierte Bilder: " + anzahl;
				_btnClearMarks.Enabled = anzahl > 0;
			}
		}

		#endregion

		#region Files

		/// <summary>
		/// The window title shows a "*" while there are unsaved changes. The status field shows the
		/// file name and the number of queries.
		/// </summary>
		private void SetCaption()
		{
			using (LogManager.GetTracer(Logger))
			{
				Text = IsDirty ? @"mivenia Query *" : @"mivenia Query";

				_btnSaveQuery.Enabled = IsDirty;

				_tsFile.Text = Path.GetFileName(_fileName) + " - " + AnzahlAbfragen + " Abfragen";
			}
		}

		/// <summary>
		/// Writes every stored query as one line "name;sql;[~]description", where "~" marks the
		/// image-search flag. LeseAbfragen reads this format back. The dirty flag is cleared after
		/// writing.
		/// </summary>
		private void WriteFile()
		{
			using (LogManager.GetTracer(Logger))
			{
				// A file name is requested when none is set yet or when saving to a new file is
				// selected. Cancelling the dialog with a name already set still writes to that
				// name; cancelling without a name writes nothing.
				if (CurrentFileName.Length == 0 || _saveNewFile)
				{
					//Ask for file name
					var sfd = new SaveFileDialog
					{
						Filter = @"PQL-Dateien|*.pql",
						Title = @"Datei wählen"
					};
					if (sfd.ShowDialog() == DialogResult.OK)
					{
						CurrentFileName = sfd.FileName;
					}
					else if (CurrentFileName.Length == 0)
					{
						return;
					}
				}

				var fs = new FileStream(CurrentFileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                    
				using (var output = new StreamWriter(fs))
				{
					foreach (string description in _mapSqlStatements.Keys)
					{
						// FlatString removes ';' from the SQL and description, so the fields split
						// back cleanly on reading. Line breaks are stored as '#'.
						string statement = description + @";" + FlatString(_mapSqlStatements[description]) + @";";
						if (_mapFlagBildsuche[description])
						{
							statement += "~";
						}
						statement += FlatString(_mapDescriptions[description]);
						output.WriteLine(statement);
					}
				}
				IsDirty = false;
			}
		}

		/// <summary>
		/// Writes the same line format as WriteFile to the given path. Returns true once all lines
		/// are written, or false after showing a message when any exception is raised. The dirty
		/// flag is not changed here.
		/// </summary>
		public bool SaveSelectionAs(string fileName)
		{
			using (LogManager.GetTracer(Logger))
			{
                try
                {
                    var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                    
					using (var output = new StreamWriter(fs))
					{
						foreach (String description in _mapSqlStatements.Keys)
						{
							var statement = description + @";" + FlatString(_mapSqlStatements[description]) + @";" + (_mapFlagBildsuche[description] ? "~" : "") + FlatString(_mapDescriptions[description]);
							output.WriteLine(statement);
						}
						return true;
					}
				}
                catch (Exception ex)
                {
                    var message = "Die Datei " + Environment.NewLine + fileName + Environment.NewLine + Environment.NewLine +
                                    Environment.NewLine + "kontte nicht geschrieben werden." + ex.Message;
                    Logger.Warn(message);
                    MessageBox.Show(message, "Problem beim Datei Schreiben");

                }
                return false;

           }
        }
        
		//Remove new lines, semi colons etc
		private static string FlatString(string v)
		{
			// Makes a value fit on one line: line breaks become '#', ends are trimmed, double
			// spaces are reduced in one pass, and ';' is dropped. Example: "a;b" plus a line break
			// plus "c" becomes "ab#c". Four spaces in a row become two, not one.
			using (LogManager.GetTracer(Logger))
			{
				var flatString = v.Replace(Environment.NewLine, @"#");
				flatString = flatString.Trim();
				flatString = flatString.Replace(@"  ", @" ");
				flatString = flatString.Replace(@";", @"");
				return flatString;
			}
		}

		//Read .pql file
		private int LeseAbfragen(String name)
		{
			// Replaces all loaded queries with the contents of a file and returns the number of
			// lines read. Each line must contain at least three ';'-separated fields, otherwise
			// indexing elements[2] throws. '#' in a field is turned back into a line break.
			using (LogManager.GetTracer(Logger))
			{
				// All three dictionaries and the combo box are cleared together, so they describe
				// the same set of names.
				_mapDescriptions.Clear();
				_mapSqlStatements.Clear();
				_mapFlagBildsuche.Clear();
				_mapAttributes.Clear();
				_cbStatements.Items.Clear();
				int statementcount = 0;

				//Lesen
				var fs = new FileStream(name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				using (var input = new StreamReader(fs))
				{
					string value;
					while ((value = input.ReadLine()) != null)
					{
						value = value.Trim(); //removes newline and whitespaces
						// A ';' that is left inside a field would shift the later fields; this is
						// why FlatString removes it on writing.
						var elements = value.Split(';');
						// A repeated name overwrites the dictionary entries, but it is still added
						// to the combo box again and counted.
						_mapSqlStatements[elements[0]] = UnFlatString(elements[1]); //Abfragename -> Abfrage
						var description = UnFlatString(elements[2]);
						// A leading '~' in the third field is the image-search flag written by
						// WriteFile and is removed from the stored description.
						if (description.StartsWith(@"~"))
						{
							_mapDescriptions[elements[0]] = description.Substring(1); //Abfragename -> Beschreibung (mit ~der Skriptflag)
							_mapFlagBildsuche[elements[0]] = true;
						}
						else //keine Skriptflag
						{
							_mapDescriptions[elements[0]] = description; //Abfragename -> Beschreibung
							_mapFlagBildsuche[elements[0]] = false;
						}
						_cbStatements.Items.Add(elements[0]);
						statementcount++;
					}
				}
				return statementcount;
			}
		}

		/// <summary>
		/// Loads a query file and reports how many queries were read. The first entry is selected
		/// and the dirty flag is cleared only when at least one query was found; an empty file
		/// leaves the view unchanged.
		/// </summary>
		private void ReadFile(string fileName)
		{
			using (LogManager.GetTracer(Logger))
			{
				int anzahlAbfragen = LeseAbfragen(fileName);

				if (anzahlAbfragen > 0)
				{
					if (anzahlAbfragen == 1)
					{
						_statusLabel.Text = @"Es wurde eine Abfrage gelesen";
					}
					else
					{
						_statusLabel.Text = @"Es wurden " + anzahlAbfragen + @" Abfragen gelesen";
					}
					// Setting the combo box text selects the first query read.
					_cbStatements.Text = _cbStatements.Items[0].ToString(); //Default: first item
					IsDirty = false;
					tabQuery.SelectedTab = tabAnfrage;
				}
			}
		}

		#endregion

		#region File-Chooser/FileDownload

		//When path in new file list is selected -> load file
		private void TabQuerySelectedIndexChanged(object sender, EventArgs e)
		{
			// When the load tab opens, focus goes to the radio button that is selected, and to the
			// grid instead when the remote list has rows.
			if (tabQuery.SelectedTab == tabEinlesen)
			{
				if (radioButtonUseLocalFile.Checked) //DataGrid is shown
				{
					radioButtonUseLocalFile.Focus();
				}
				else
				{
					radioButtonUseRemoteFile.Focus();
					if (dataGridView1.RowCount > 0)
					{
						dataGridView1.Focus(); //Wenn Knotenmarker zurueck ins Eingabefeld gesetzt wird springt Cursor dahin, Datagrid aber ist immernoch selektiert
					}
				}
			}
		}

		/// <summary>
		/// Reverses FlatString for reading: '#' becomes a line break, ends are trimmed, and double
		/// spaces are reduced once. Removed ';' characters cannot be restored.
		/// </summary>
		private static string UnFlatString(string v)
		{
			using (LogManager.GetTracer(Logger))
			{
				var unflatString = v.Replace(@"#", Environment.NewLine);
				unflatString = unflatString.Trim();
				unflatString = unflatString.Replace(@"  ", @" ");
				return unflatString;
			}
		}
		#endregion

		#region CBNewFile Saving

		/// <summary>
		/// With "new file" checked, saving stays possible even without changes, because WriteFile
		/// will then ask for a new name.
		/// </summary>
		private void ChkBoxNewFileCheckedChanged(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				_saveNewFile = _chkBoxNewFile.Checked;
				_btnSaveQuery.Enabled = _saveNewFile || IsDirty;
			}
		}
		#endregion

		#region Download File List
		/// <summary>
		/// Background worker that downloads RemoteDownloadPath plus _filenameToDownload into the
		/// temp folder in 4096-byte chunks. Any request failure, a missing stream or a user cancel
		/// sets _downloadCanceled and returns. DownloadFileThreadCompleted reads that flag.
		/// </summary>
		private void DownloadFileThread(object sender, DoWorkEventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				
				// The flag is reset at the start of every run, so an earlier cancel does not
				// affect this download.
				_downloadCanceled = false;

				//Get Temp Path
				var tempPath = Path.GetTempPath();
				_localDownloadedFile = tempPath + LocalDownloadedFile;
				// The temp folder is remembered so that the unzip step and the loader can find the
				// extracted files there.
				_localDownloadPath = tempPath; //temporaeren Dateipfad merken

				HttpWebResponse webResponse;
				try
				{
					var webRequest = (HttpWebRequest)WebRequest.Create(RemoteDownloadPath + _filenameToDownload);
					webResponse = (HttpWebResponse)webRequest.GetResponse();
				}
				catch (Exception)
				{
					_downloadCanceled = true;
					Logger.Warn(@"Download cancelled.");
					return;
				}

				//Download
				using (var fileStream = new FileStream(_localDownloadedFile, FileMode.Create))
				{
					using (var downStream = webResponse.GetResponseStream())
					{
						if (downStream == null)
						{
							_downloadCanceled = true;
							Logger.Warn(@"Download cancelled.");
							return;
						}
						while (true) //endless loop
						{
							// Cancellation is checked before each chunk, so a cancel takes effect
							// at the latest one chunk later. A partly written file stays in place.
							if (CheckUserCancelation(sender, e))
							{
								_downloadCanceled = true;
								Logger.Warn(@"Download cancelled.");
								return;
							}

							var byteBuffer = new byte[4096];
							var bytesRead = downStream.Read(byteBuffer, 0, 4096);
							if (bytesRead == 0) break; //download complete
							fileStream.Write(byteBuffer, 0, bytesRead);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns true and sets e.Cancel when the sender is a BackgroundWorker with a pending
		/// cancel request. For any other sender it returns false.
		/// </summary>
		private static bool CheckUserCancelation(object sender, DoWorkEventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				var worker = sender as BackgroundWorker;
				if (worker != null && worker.CancellationPending)
				{
					Logger.Info(@"Cancelled by User");
					e.Cancel = true;
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Runs after the download. If it was not cancelled, the download is counted through the
		/// web service and the unzip worker is started. A failure in either call shows the same
		/// message as a cancel.
		/// </summary>
		private void DownloadFileThreadCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				if (!_downloadCanceled)
				{
					try
					{
						_webservice.CountDownload(_filenameToDownload); //Pluszählen, dass Datei runtergeladen wurde
						_unzipService.RunWorkerAsync(); //asynchron starten
					}
					catch (Exception exa)
					{
						Logger.Error(@"Download abgebrochen: " + exa.Message);
						MessageBox.Show(@"Download abgebrochen.");
					}
				}
				else
				{
					Logger.Error(@"Download abgebrochen");
					MessageBox.Show(@"Download abgebrochen.");
				}
			}
		}

		/// <summary>
		/// Background worker that extracts every file entry of the downloaded zip into the temp
		/// folder. Existing files with the same name are deleted first.
		/// </summary>
		private void UnzipDownloadedFile(object sender, DoWorkEventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				_unzipCanceled = false;
				using (var unzipStream = new ZipInputStream(File.OpenRead(_localDownloadedFile)))
				{
					ZipEntry theEntry;
					while ((theEntry = unzipStream.GetNextEntry()) != null)
					{
                        if (CheckUserCancelation(sender, e))
                        {
                            _unzipCanceled = true;
                            Logger.Warn(@"Unzip wurde abgrbrochen.");
                            return;
                        }
						// Path.GetFileName drops any folders stored in the entry, so all files
						// land directly in the temp folder. Folder entries give an empty name and
						// are skipped.
						var fileName = Path.GetFileName(theEntry.Name);

						if (fileName != String.Empty)
						{
							//Files entpacken
							var filePathAndName = _localDownloadPath + @"\" + fileName;
                            // Cancellation is checked once per entry, so a large entry is always
                            // written completely before the worker stops.
                            if (File.Exists(filePathAndName))
                            {
                                Logger.Info(@"Die Zieldatei '" + filePathAndName + @"' existiert bereits und wird zuvor gelöscht.");
                                File.Delete(filePathAndName);
                            }
							
                            using (var fileStream = File.Create(filePathAndName))
							{
								var data = new byte[2048];
								while (true)
								{
									var size = unzipStream.Read(data, 0, data.Length);
									if (size > 0)
									{
										fileStream.Write(data, 0, size);
									}
									else
									{
										break;
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// After a successful unzip, the extracted file SD.csv is loaded and its first query is
		/// activated. A cancelled unzip only shows a warning.
		/// </summary>
		private void UnzipDownloadedFileCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				if (!_unzipCanceled)
				{
					// The loaded file name is fixed, so a zip without an entry named SD.csv leaves
					// nothing at this path.
					_readFilePath = _localDownloadPath + @"\SD.csv"; //neuer Pfad zur Datei
                    Logger.Info("New file provided: " + _readFilePath);
					ReadFile(_readFilePath); //Datei einlesen
					SetFirstQuery(); //erste Abfrage einschalten
				}
				else
				{
                    Logger.Warn("Unzip cancelled.");
					MessageBox.Show(@"Das Entpacken der heruntergeladenen Datei wurde abgebrochen, " + Environment.NewLine + "darum kann die Datei auch nicht angezeigt werden.", @"Abbruch Datei Laden", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		#endregion
        
		/// <summary>
		/// Editing the description counts as an unsaved change.
		/// </summary>
		private void TxtBeschreibungTextChanged(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				IsDirty = true;
			}
		}

		#endregion

		#endregion
	}
}
