/*
 * Runs one query from a PQL file against the image database through Mivenia32 and reports on the
 * console and in the log. Run drives a fixed order: Authenticate; ReadSql picks one 'Title;Query'
 * line; GenerateSql normalises it and chooses between a plain report and a marking query; the $1
 * to $9 placeholders are filled from the options; then ExecuteReport or ExecuteQuery runs. The
 * steps pass their work on through the fields below, so each step relies on the earlier ones
 * having set them. A marking query marks matching images and may label them with keywords,
 * persons, categories and locations; its markings are removed afterwards unless KeepAfter is set.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using com.mivenia.query.common;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.query.core;

namespace com.mivenia.query.main
{
	public class QueryConsole
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(QueryConsole));

		private readonly QueryCmdLineOptions _options;
		/// <summary>
		/// Set by ReadSql to the unflattened query text of the chosen line and read only by
		/// GenerateSql.
		/// </summary>
		private string _geleseneSqlAbfrageInRohformat;
		/// <summary>
		/// Holds the executable statement. GenerateSql sets it, ParmeterEinsetzen replaces it with
		/// the substituted text, and CheckParameter normalises it once more before execution.
		/// </summary>
		private string _sqlAbfrage;
		/// <summary>
		/// Set by GenerateSql to true when the query does not contain 'BildID'. It then runs as a
		/// report instead of marking images.
		/// </summary>
		private bool _isSqlReport;

		/// <summary>
		/// These three helpers send the same text to the log, at their respective level, and to the
		/// console.
		/// </summary>
		private void ShowInfo(string s)
		{
			Logger.Info(s);
			Console.WriteLine(s);
		}

		private void ShowWarning(string s)
		{
			Logger.Warn(s);
			Console.WriteLine(s);
		}

		private void ShowError(string s)
		{
			Logger.Error(s);
			Console.WriteLine(s);
		}

		public QueryConsole(QueryCmdLineOptions options)
		{
			_options = options;
		}

		public void Run()
		{
			using (LogManager.GetTracer(Logger))
			{
				// Authorise
				if (!Authenticate()) return;

				// Sql-Abfrage lesen
				if (!ReadSql(_options.PqlFile)) return;

				// Sql-Abfrage generieren
				if (!GenerateSql(_geleseneSqlAbfrageInRohformat)) return;

				// Parameter
				// Parameteranzahl bestimmen
				int neededParameters = GetCountNeededParameters(_sqlAbfrage);
				// A count mismatch only reports an error and does not stop the run. Any
				// placeholder left unfilled still makes CheckParameter fail below.
				int givenParameters = GetGivenParameters();

				if (givenParameters < neededParameters)
				{
					ShowError(String.Format("Es wurden zu wenig Parameter ({0}) für die PQL-Datei angebenen. Erforderlich sind {1}",
						givenParameters, neededParameters));
				}

				if (givenParameters > neededParameters)
				{
					ShowError(String.Format("Es wurden zu viele Parameter ({0}) für die PQL-Datei angebenen. Erforderlich sind {1}",
						givenParameters, neededParameters));
				}

				// jetzt die Parameter ersetzen
				if (neededParameters > 0)
				{
					// Placeholders are filled in order and filling stops at the first empty
					// option. With Parameter1 and Parameter3 set for a query using $1 and $3, the
					// counts match (2 and 2), yet $3 stays in place and the run ends at the
					// parameter check.
					ParmeterEinsetzen(_sqlAbfrage);
				}

				// CheckParameter also re-normalises _sqlAbfrage, so it has to run after the
				// substitution step.
				if (!CheckParameter(_sqlAbfrage))
				{
					ShowError("Problem mit den Parametern.");
				}
				else
				{
					// Abfrage und Visualisierung
					if (_isSqlReport)
					{
						// eine normale SQL-Frage
						ExecuteReport();
					}
					else
					{
						// eine PQL-Frage
						ExecuteQuery();

						// Markierung entfernen (falls Markierung + Beschriftung)
						if (!_options.KeepAfter)
						{
							ShowInfo("Entferne alle Markierungen nach Query");
							// This also runs when ExecuteQuery returned early, for example on a
							// too-long keyword, so images marked by the query are cleared in that
							// case too.
							Mivenia32.MarkierungenEntfernen();
						}
					}
				}
			}
		}

		private bool Authenticate()
		{
			using (LogManager.GetTracer(Logger))
			{
				// ConnectToDb signals success with 0; any other value counts as a failed login.
				// The message shows the user name but masks the password.
				if (Mivenia32.ConnectToDb(_options.User, _options.Password) == 0)
				{
					return true;
				}
				ShowError("Kennung und/oder Passwort falsch. Kennung: " + _options.User + " Passwort: xxx");
				return false;
			}
		}

		private static string UnFlatString(string v)
		{
			using (LogManager.GetTracer(Logger))
			{
				// A '#' in the file stands for a line break, so a multi-line query fits on one
				// line of the PQL file. The later double-space replace is a single pass, so three
				// spaces become two.
				string parsedQeuryString = v.Replace("#", Environment.NewLine);
				// Leading und trailing Whitespace entfernen
				parsedQeuryString = parsedQeuryString.Trim();
				// Doppelte Leerzeichen entfernen
				parsedQeuryString = parsedQeuryString.Replace("  ", " ");
				return parsedQeuryString;
			}
		}

		private bool ReadSql(string name)
		{
			using (LogManager.GetTracer(Logger))
			{
				int index = 1;
				// The index is 1-based and defaults to the first line.
				if (_options.PqlIndex.HasValue) index = _options.PqlIndex.Value;

				int stelle = 0;
				if (File.Exists(name))
				{
					using (var fs = new FileStream(name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					{
						using (var file = new StreamReader(fs))
						{
							string s;
							while ((s = file.ReadLine()) != null)
							{
								stelle++;
								if (index == stelle) // der Index ist 1-based
								{
									s = s.Trim();
									// Only the second field is used as the query. The title and
									// any further fields are ignored, and a line without a
									// semicolon is rejected.
									string[] zerlegt = s.Split(';');
									if (zerlegt.Length < 2)
									{
										ShowError("Zeile " + stelle + " im PQL File enthält keine gültige Query (Format: Titel;Abfrage).");
										return false;
									}

									// 0: Titel; 1: Abfrage; (Parameter)
									_geleseneSqlAbfrageInRohformat = UnFlatString(zerlegt[1]);
									return true;
								}
							}
						}
					}
				}
				else
				{
					ShowError("Die angegebene PQL-Datei " + name + " existiert nicht.");
				}

				// irgendwas ist schief gegangen --> kein SQL gelesen --> index ist zu groß
				if (index > stelle)
				{
					ShowError("Angegebener Index im PQL File zu groß. Es wurden  " + stelle + " Queries gelesen.");
				}
				return false;
			}
		}

		private bool GenerateSql(string sql)
		{
			bool isAllStatementsCorrect;

			using (LogManager.GetTracer(Logger))
			{
				if (String.IsNullOrEmpty(sql))
				{
					ShowWarning("Es wurde noch keine Abfrage eingegeben!");
					isAllStatementsCorrect = false;
				}
				else
				{
					// Ab 3.1.3 Semikolons entfernen.
					string noSemikolonsSql = sql.Replace(';', ' ');
					// Semicolons become spaces before ConvertSql, and line breaks become spaces
					// afterwards, so the checks below see a single line with upper-cased keywords.
					string preSql = ConvertSql(noSemikolonsSql);
					noSemikolonsSql = preSql.Replace(Environment.NewLine, " ");

					// The case-sensitive text 'BildID' decides the mode. Without it, the statement
					// is treated as a report and is normalised once more but otherwise passed on
					// as written.
					if (!noSemikolonsSql.Contains("BildID"))
					{
						_isSqlReport = true;
						_sqlAbfrage = ConvertSql(noSemikolonsSql);
						isAllStatementsCorrect = true;
					}
					else
					{
						// IndexOf finds the first 'where' in any letter case, even inside a longer
						// word. Everything before it is treated as the select-and-from part.
						int posWhere = noSemikolonsSql.IndexOf("where", StringComparison.CurrentCultureIgnoreCase);
						if (posWhere == -1)
						{
							ShowWarning("Es wurde keine WHERE Bedingung angegeben!");
							isAllStatementsCorrect = false;
						}
						else
						{
							if (!noSemikolonsSql.StartsWith("select BildID from", StringComparison.CurrentCultureIgnoreCase))
							{
								ShowWarning("Jede Anfrage muss beginnen mit: select BildID from!");
								isAllStatementsCorrect = false;
							}
							else
							{
								// After trimming, 'SELECT BILDID FROM' alone has 18 characters, so
								// a length above 19 means a table follows the 19-character prefix
								// 'SELECT BILDID FROM '. For 'select BildID from DHIBILD where
								// ...' the prefix is cut off below, leaving the upper-cased
								// 'DHIBILD'.
								string fromClause = noSemikolonsSql.Substring(0, posWhere).ToUpper().Trim();
								if (fromClause.Length <= 19) // das wäre die Minimallänge ="SELECT BILDID from DHIBILD"
								{
									ShowWarning("Es wurde keine Tabelle im FROM-Teil angegeben.");
									isAllStatementsCorrect = false;
								}
								else
								{
									// das select entfernen
									fromClause = fromClause.Substring(19);

									// The offset of 6 skips 'WHERE' and the space after it.
									string conditions = noSemikolonsSql.Substring(posWhere + 6);
									if (!conditions.Contains("BildID"))
									{
										// wir müssen ja noch später verknüpfen --> ohne Bildid geht das nicht
										ShowWarning("In jeder WHERE Bedingung muss nach BildID gesucht werden!");
										isAllStatementsCorrect = false;
									}
									else
									{
										// Every 'BildID' in the conditions now refers to the
										// joined BILD table, so 'BildID > 5' becomes 'xbild.id >
										// 5'.
										conditions = conditions.Replace("BildID", "xbild.id");

										// Distinct pairs of user id and image id are inserted into
										// MARKIERUNG, with the user row restricted by
										// xuser.login=user. The example above yields '... from
										// USER xuser, BILD xbild, DHIBILD WHERE xuser.login=user
										// AND xbild.id > 5'.
										_sqlAbfrage = "INSERT INTO MARKIERUNG SELECT DISTINCT xuser.id, xbild.id from USER xuser, BILD xbild, "
											+ fromClause + " WHERE xuser.login=user AND " + conditions;
										isAllStatementsCorrect = true;
									}
								}
							}
						}
					}
				}
			}

			return isAllStatementsCorrect;
		}

		private static string ConvertSql( string query )
		{
			using (LogManager.GetTracer(Logger))
			{
				// The leading space lets a keyword at the very start match the ' word ' patterns.
				// Keywords are upper-cased only when written in exact lower case between single
				// spaces, and insert, update and delete are turned into '???'.
				string s = " " + query;
				s = s.Replace("\t", " ");
				s = s.Replace("(", " ( ");
				s = s.Replace(")", " ) ");
				// CR LF breaks are parked as ' <X> ' so the whitespace collapse below cannot merge
				// them. They are restored as CR LF at the end.
				s = s.Replace("\r\n", " <X> ");
				s = s.Replace(" select ", " SELECT ");
				s = s.Replace(" from ", " FROM ");
				s = s.Replace(" where ", " WHERE ");
				s = s.Replace(" and ", " AND ");
				s = s.Replace(" distinct ", " DISTINCT ");
				s = s.Replace(" or ", " OR ");
				s = s.Replace(" in ", " IN ");
				s = s.Replace(" is ", " IS ");
				s = s.Replace(" as ", " AS ");
				s = s.Replace(" by ", " BY ");
				s = s.Replace(" null ", " NULL ");
				s = s.Replace(" case ", " CASE ");
				s = s.Replace(" when ", " WHEN ");
				s = s.Replace(" else ", " ELSE ");
				s = s.Replace(" count ", " COUNT ");
				s = s.Replace(" order ", " ORDER ");
				s = s.Replace(" group ", " GROUP ");
				s = s.Replace(" having ", " HAVING ");
				s = s.Replace(" concat ", " CONCAT ");
				s = s.Replace(" year ", " YEAR ");
				s = s.Replace(" month ", " MONTH ");
				s = s.Replace(" day ", " DAY ");
				s = s.Replace(" char ", " CHAR ");
				s = s.Replace(" insert ", " ??? ");
				s = s.Replace(" update ", " ??? ");
				s = s.Replace(" delete ", " ??? ");
				s = System.Text.RegularExpressions.Regex.Replace(s, "\\s\\s+", " ");
				s = s.Trim();
				s = s.Replace("<X>", "\r\n");
				Logger.Debug("Convert SQL: " + s);
				return s;
			}
		}

		private static int GetCountNeededParameters(string miveniaAnfrage )
		{
			int anzahl = 0;
			using (LogManager.GetTracer(Logger))
			{
				// Counts which placeholders occur, not how often they occur or the highest number
				// used: '$1 ... $3' needs 2, and '$1' used twice counts once.
				if (miveniaAnfrage.Contains("$1")) anzahl++;
				if (miveniaAnfrage.Contains("$2")) anzahl++;
				if (miveniaAnfrage.Contains("$3")) anzahl++;
				if (miveniaAnfrage.Contains("$4")) anzahl++;
				if (miveniaAnfrage.Contains("$5")) anzahl++;
				if (miveniaAnfrage.Contains("$6")) anzahl++;
				if (miveniaAnfrage.Contains("$7")) anzahl++;
				if (miveniaAnfrage.Contains("$8")) anzahl++;
				if (miveniaAnfrage.Contains("$9")) anzahl++;
			}
			return anzahl;
		}

		private int GetGivenParameters()
		{
			using (LogManager.GetTracer(Logger))
			{
				int anzahl = 0;
				// Counts non-empty options wherever they sit, so gaps between them go unnoticed
				// here.
				if (!String.IsNullOrEmpty(_options.Parameter1)) anzahl++;
				if (!String.IsNullOrEmpty(_options.Parameter2)) anzahl++;
				if (!String.IsNullOrEmpty(_options.Parameter3)) anzahl++;
				if (!String.IsNullOrEmpty(_options.Parameter4)) anzahl++;
				if (!String.IsNullOrEmpty(_options.Parameter5)) anzahl++;
				if (!String.IsNullOrEmpty(_options.Parameter6)) anzahl++;
				if (!String.IsNullOrEmpty(_options.Parameter7)) anzahl++;
				if (!String.IsNullOrEmpty(_options.Parameter8)) anzahl++;
				if (!String.IsNullOrEmpty(_options.Parameter9)) anzahl++;

				return anzahl;
			}
		}

		private bool CheckParameter(string miveniaAnfrage)
		{
			using (LogManager.GetTracer(Logger))
			{
				bool hatParameter = miveniaAnfrage.Contains("$1");
				if (miveniaAnfrage.Contains("$2")) hatParameter = true;
				if (miveniaAnfrage.Contains("$3")) hatParameter = true;
				if (miveniaAnfrage.Contains("$4")) hatParameter = true;
				if (miveniaAnfrage.Contains("$5")) hatParameter = true;
				if (miveniaAnfrage.Contains("$6")) hatParameter = true;
				if (miveniaAnfrage.Contains("$7")) hatParameter = true;
				if (miveniaAnfrage.Contains("$8")) hatParameter = true;
				if (miveniaAnfrage.Contains("$9")) hatParameter = true;
				// Any leftover $1 to $9 means substitution was incomplete. On success, the query,
				// including the inserted values, goes through ConvertSql again.
				if (hatParameter) return false;

				_sqlAbfrage = ConvertSql(miveniaAnfrage);
				return true;
			}
		}

		private void ParmeterEinsetzen(string miveniaAnfrage)
		{
			using (LogManager.GetTracer(Logger))
			{
				string query = miveniaAnfrage;

				Logger.Info("Parameter werden ersetzt in " + query);

				// Each parameter is substituted only if all lower-numbered parameters are
				// non-empty as well.
				if (!String.IsNullOrEmpty(_options.Parameter1))
				{
					query = ReplaceParameterValue(query, 1, _options.Parameter1);

					if (!String.IsNullOrEmpty(_options.Parameter2))
					{
						query = ReplaceParameterValue(query, 2, _options.Parameter2);

						if (!String.IsNullOrEmpty(_options.Parameter3))
						{
							query = ReplaceParameterValue(query, 3, _options.Parameter3);

							if (!String.IsNullOrEmpty(_options.Parameter4))
							{
								query = ReplaceParameterValue(query, 4, _options.Parameter4);

								if (!String.IsNullOrEmpty(_options.Parameter5))
								{
									query = ReplaceParameterValue(query, 5, _options.Parameter5);

									if (!String.IsNullOrEmpty(_options.Parameter6))
									{
										query = ReplaceParameterValue(query, 6, _options.Parameter6);

										if (!String.IsNullOrEmpty(_options.Parameter7))
										{
											query = ReplaceParameterValue(query, 7, _options.Parameter7);

											if (!String.IsNullOrEmpty(_options.Parameter8))
											{
												query = ReplaceParameterValue(query, 8, _options.Parameter8);

												if (!String.IsNullOrEmpty(_options.Parameter9))
												{
													query = ReplaceParameterValue(query, 9, _options.Parameter9);
												}
											}
										}
									}
								}
							}
						}
					}
				}
				_sqlAbfrage = query.Replace("  ", " ");
			}
		}

		private static string ReplaceParameterValue(string anfrageString, int parameterNumber, string parameterValue)
		{
			using (LogManager.GetTracer(Logger))
			{
				string parameterTyp = "";

				// die Syntax des Parameters sieht z.B. folgendermaßen aus: $1<Jahr>
				// 1. es wird geprüft, ob <..> hinter Nummer $x steht
				if (System.Text.RegularExpressions.Regex.IsMatch(anfrageString, "^.*\\$" + parameterNumber + "<.*?>"))
				{
					// nun muss der Typ aus den <..> extrahiert werden
					System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(anfrageString, "^.*\\$" + parameterNumber + "<(.*?)>");
					// Because '^.*' is greedy, the type comes from the last '$n<...>' in the
					// query. Every occurrence of that '<type>' is then deleted and each '$n' is
					// replaced by the value, so 'x = $1<Typ>' with value 7 becomes 'x = 7'.
					parameterTyp = m.Groups[1].Value;
				}

				if (!string.IsNullOrEmpty(parameterTyp))
				{
					// entferne die Typ Information
					anfrageString = anfrageString.Replace("<" + parameterTyp + ">", "");
				}

				// Z.B. $1 durch <Wert> ersetzen.
				var s = anfrageString.Replace("$" + parameterNumber, parameterValue);
				Logger.Info("Austausch von Parameter mit Wert " + parameterNumber + " --> " + s);

				return s;
			}
		}

		private void ExecuteQuery()
		{
			using (LogManager.GetTracer(Logger))
			{
				if (string.IsNullOrEmpty(_sqlAbfrage))
				{
					ShowError("Es muss erst eine Anfrage generiert werden!");
					return;
				}

				// Datenbank abfragen
				if (_sqlAbfrage.Length >= 4000) // max. 4000 Zeichen Query-String-Länge in der Datenbank
				{
					ShowError("Die Anfrage ist zu lang!");
					return;
				}

				long anzahlMarkierteBilder = 0;
				
				// Unless KeepBefore is set, markings from earlier runs are cleared before the
				// query adds its own.
				if (_options.KeepBefore)
				{
					ShowInfo("Behalte alle Markierungen vor Query");
				} 
				else
				{
					ShowInfo("Entferne alle Markierungen vor Query");
					Mivenia32.MarkierungenEntfernen();
				}

				if (Mivenia32.Query(_sqlAbfrage, ref anzahlMarkierteBilder))
				{
					// erfolgreich angefragt!!!
					ShowInfo("Es wurden " + anzahlMarkierteBilder + " Bilder  markiert.");

				}
				else
				{
					// Anfrage fehlgeschlagen
					ShowError("Die Anfrage ist fehlerhaft: " + _sqlAbfrage);
				}

				// The count starts at 0, so labelling only goes ahead when Query reports marked
				// images through the ref argument.
				if (anzahlMarkierteBilder <= 0) return;

				// Schlagworte, Personen, Kategorien und Orte müssen nicht angegegeben werden: Schlagwortliste
				if (!string.IsNullOrEmpty(_options.Keywords))
				{
					// Keywords are comma-separated, each at most 59 characters. Every keyword is
					// checked, so all too-long ones are reported before returning.
					string[] schlagworteArray = _options.Keywords.Split(',');
					bool error = false;
					foreach (string schlagwort in schlagworteArray)
					{
						if (schlagwort.Length <= 59) continue;

						ShowError("Das angegebene Schlagwort " + schlagwort + " ist zu lang. Es dfürfen maxumal 59 Zeichen verwendet werden.");
						error = true;
					}

					if (error) return;

					ShowInfo("Beschrifte markierte Bilder mit den Schlagworten: " + _options.Keywords);
				}

				if (!string.IsNullOrEmpty(_options.Persons))
				{
					// Persons are separated by semicolons, and each must be 'First,Last' with at
					// most 24 and 34 characters respectively. A format error stops the check at
					// once, while every length error is reported.
					string[] personenArray = _options.Persons.Split(';');
					bool error = false;
					foreach (string person in personenArray)
					{
						string[] personenName = person.Split(',');
						if (personenName.Length != 2)
						{
							ShowError("Der angegebene Name " + person + " entspricht nicht dem geforderten Format Vorname,Nachname.");
							error = true;
							break;
						}

						// Fehlerprüfung für Namen (soll der ablauf skript vorwarnen)
						if (personenName[0].Length > 24 || personenName[1].Length > 34)
						{
							ShowError("Der angegebene Name " + person + " ist zu lang. Vorname max 24 Zeichen, Nachname max 34 Zeichen.");
							error = true;
						}
					}

					if (error) return;

					ShowInfo("Beschrifte markierte Bilder mit den Personen: " + _options.Persons);
				}

				if (!string.IsNullOrEmpty(_options.Categories))
				{
					// Categories, like locations below, are comma-separated with a limit of 29
					// characters each.
					string[] kategorienArray = _options.Categories.Split(',');
					bool error = false;
					foreach (string kategorie in kategorienArray)
					{
						if (kategorie.Length <= 29) continue;

						ShowError("Die angegebene Kategorie " + kategorie + " ist zu lang. Es dfürfen maxumal 29 Zeichen verwendet werden.");
						error = true;
					}

					if (error) return;

					ShowInfo("Beschrifte markierte Bilder mit den Kategorien: " + _options.Categories);
				}

				if (!String.IsNullOrEmpty(_options.Locations))
				{
					string[] orteArray = _options.Locations.Split(',');
					bool error = false;
					foreach (string ort in orteArray)
					{
						if (ort.Length <= 29) continue;

						ShowError("Der angegebene Ort " + ort + " ist zu lang. Es dfürfen maxumal 64 Zeichen verwendet werden.");
						error = true;
					}

					if (error) return;
					
					ShowInfo("Beschrifte markierte Bilder mit den Orten: " + _options.Locations);
				}

				// markierte Bilder beschriften (das wird immer ausgeführt, sofern parameter 2-5
				// eine Länge > 0 haben....
				if (!string.IsNullOrEmpty(_options.Persons) || !string.IsNullOrEmpty(_options.Keywords) ||
					!string.IsNullOrEmpty(_options.Categories) || !string.IsNullOrEmpty(_options.Locations))
				{
					// Reached only after every given list has passed its checks. The four option
					// strings are passed on unchanged, including any empty ones.
					if (Mivenia32.MarkierteBilderBeschriften(_options.Persons, _options.Keywords, _options.Categories, _options.Locations))
					{
						ShowInfo("Es wurden " + anzahlMarkierteBilder + " Bilder  erfolgreich beschriftet.");
					}
					else
					{
						ShowError("Fehler beim Beschriften.");
					}
				}
			}
		}

		private void ExecuteReport()
		{
			using (LogManager.GetTracer(Logger))
			{
				// The result file lives in the application directory and is deleted first, so a
				// file found after ArbitraryQuery belongs to this query. If the deletion fails,
				// the report stops.
				string filename = Io.ApplicationPath + @"\miveniaQueryResult.txt";
				// altes File löschen, sofern vorhanden
				if (File.Exists(filename))
				{
					try
					{
						File.Delete(filename);
					}
					catch (Exception e)
					{
						ShowError("Konnte Ergebnisdatei " + filename + " nicht löschen: " + e.Message);
						return;
					}
				}

				long count = 0;
				if (Mivenia32.ArbitraryQuery(_sqlAbfrage, filename, ref count))
				{
					if (File.Exists(filename))
					{
						// nun die Datei anzeigen
						var r= new StringBuilder();
						using (var f = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
						{
							using (var file = new StreamReader(f, Encoding.Default))
							{
								string aktuelleZeile;
								while ((aktuelleZeile = file.ReadLine()) != null)
								{
									// Lines are trimmed and read with Encoding.Default, the same
									// encoding used when writing the results file.
									aktuelleZeile = aktuelleZeile.Trim();
									r.AppendLine(aktuelleZeile);
								}
							}
						}

						var s = "Es wurden " + count + " Sätze gefunden.";
						Logger.Info(s);
						Console.WriteLine(s);

						// With zero rows only the count is shown. Otherwise the rows go to
						// ResultsFile if one is given, and to console and log if not. An existing
						// ResultsFile is overwritten only when OverwriteResults is set.
						if (!string.IsNullOrEmpty(_options.ResultsFile) && count > 0)
						{
							// Ergebnisdatei soll geschrieben werden -> dann Konsole nichts ausgeben
							if (File.Exists(_options.ResultsFile) && !_options.OverwriteResults)
							{
								ShowError("Die Ergenisdatei exsistiert bereits und overwriteResults wurde nicht angebeben!");
							}
							else
							{
								using (var f = new StreamWriter(_options.ResultsFile, false, Encoding.Default))
								{
									f.WriteLine(r.ToString());
								}
								ShowInfo("Ergebnisdatei " + _options.ResultsFile + " gespeichert.");
							}
						}
						else if (count > 0)
						{
							ShowInfo(r.ToString());
						}
					}
					else
					{
						ShowError("Keine Ergebnisse von der Datenbank erhalten!");
					}
				}
				else
				{
					ShowError("Datenbankabfrage nicht erfolgreich!");
				}
			}
		}
	}
}
