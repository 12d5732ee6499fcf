/*
 * Builds and arranges the overview diagram for the DlgOverview form. It starts from one term, a
 * keyword, category, place or person, and adds the related terms of each enabled type as nodes
 * linked to it. ShowTopBegriff clears the canvas, creates the main node, and calls ErweitereNode
 * once per enabled type. It then lays out the graph, zooms to fit and flags inconsistent tree
 * nodes. CreateNode and AddNode keep one caption-keyed dictionary per term type, so each caption
 * appears at most once per type. The toolbar handlers re-run the layouts, change the zoom, or
 * refill the favourites combo box with the top terms of one type.
 */
namespace com.mivenia.query.dialogs
{
	using com.mivenia.framework.common.logging;
	using com.mivenia.query.core;
	using com.mivenia.query.tools;
	using com.mivenia.video.tools;
	using Lassalle.Flow;
	using Lassalle.Flow.Layout.Hierarchic;
	using Lassalle.Flow.Layout.Tree;
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using PointF = System.Drawing.PointF;
	using ToolStripButton = System.Windows.Forms.ToolStripButton;
	using ToolStripLabel = System.Windows.Forms.ToolStripLabel;
	using ToolStripSeparator = System.Windows.Forms.ToolStripSeparator;
	using Zoom = Lassalle.Flow.Zoom;
	using Orientation = Lassalle.Flow.Layout.Tree.Orientation;

	public partial class DlgOverview : Form
	{
		#region Methods

		#region Private methods

		/// <summary>
		/// Erweitert den Knoten um alle zugehoerigen Begriffe des angegebenen Typs
		/// </summary>
		/// <param name="root">Knoten der erweitert werden soll</param>
		/// <param name="typ">Type der Begriffe mit dem der Knoten erweitert wird (Schlagwort, Kategorie,Ort, Person)</param>
		/// <param name="mindestanzahlBilder">Mindestanzahl Bilder pro Begriff</param>
		/// <param name="person">Personen-Filter</param>
		/// <param name="schlagwort">Schlagwortfilter</param>
		/// <param name="ort">Ort-Filter</param>
		/// <param name="kategorie">Kategorie-Filter</param>
		private int ErweitereNode(Node root, BegriffsTyp typ, int mindestanzahlBilder, string person, string schlagwort, string ort,
			string kategorie)
		{
			// Fetches the terms of type typ that match the four filters and the date range, with
			// at least mindestanzahlBilder pictures each. If there are more than 50, the user is
			// asked first; 50 passes silently and 51 prompts. The count of fetched terms is
			// returned, or 0 if the user declines. That count includes terms whose node already
			// existed, because CreateNode returns null for those and they are simply not linked.
			using (LogManager.GetTracer(Logger))
			{
				// Persons are linked one by one straight to root, while the other types are
				// collected and handed to ConnectListOfNodes together.
				if (typ == BegriffsTyp.Person)
				{
					var personen = Mivenia32.GetZugehoerigeBegriffe(BegriffsTyp.Person, _datumVon, _datumBis, mindestanzahlBilder, person, schlagwort, ort, kategorie);
					var anzahlPersonen = CountEnumerable(personen);
					if (anzahlPersonen > 50)
					{
						// ReSharper disable once LocalizableElement
						if (MessageBox.Show(this, @"Mit der aktuellen Einstellung von mindestens " + mindestanzahlBilder
												  + "Bildern pro Begriff im Zeitraum von " + _datumVon + " bis " + _datumBis + " würden " +
												  "mehr als 50 Personen zur Ansicht hinzugefügt." + Environment.NewLine
												  + "Derart große Grafiken sind unhandlich und haben eine lange Ladezeit."
												  + Environment.NewLine + "Soll die Grafik um so viele Objekte (" + anzahlPersonen
												  + ") erweitert werden?" + Environment.NewLine
												  + "Klicken Sie nein, um die Ergänzung um Personen abzubrechen",
							// ReSharper disable once LocalizableElement
							@"Sehr große Grafik", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
							== DialogResult.No)
						{
							return 0;
						}
					}
					// A null newNode means a person node with this caption is already on the
					// canvas, so no second link is drawn.
					foreach (var p in personen)
					{
						var newNode = CreateNode(BegriffsTyp.Person, p.Begriff, p.AnzahlBilder);
						if (newNode != null)
						{
							LinkNodes(newNode, root, "");
						}
					}
					// Returns the number of fetched persons, not the number of nodes actually
					// added.
					return anzahlPersonen;
				}

				var kategorienSchlagworteOrte =
					Mivenia32.GetZugehoerigeBegriffe(typ, _datumVon, _datumBis, mindestanzahlBilder, person, schlagwort, ort, kategorie);
				var anzahlBegriffe = CountEnumerable(kategorienSchlagworteOrte);
				if (anzahlBegriffe > 50)
				{
					// ReSharper disable once LocalizableElement
					if (MessageBox.Show(this, @"Mit der aktuellen Einstellung von mindestens " + mindestanzahlBilder
											  + "Bildern pro Begriff im Zeitraum von " + _datumVon + " bis " + _datumBis + " würden " +
											  "mehr als 50 " + typ + " zur Ansicht hinzugefügt." + Environment.NewLine
											  + "Derart große Grafiken sind unhandlich und haben eine lange Ladezeit." + Environment
																										.NewLine
											  + "Soll die Grafik um so viele Objekte (" + anzahlBegriffe + ") erweitert werden?" +
											  Environment.NewLine + "Klicken Sie nein, um die Ergänzung um Personen abzubrechen",
						// ReSharper disable once LocalizableElement
						@"Sehr große Grafik", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
						== DialogResult.No)
					{
						return 0;
					}
				}
				// Collects only the newly created nodes, so ConnectListOfNodes never receives the
				// duplicates that CreateNode rejects.
				var nodes = new List<Node>();

				foreach (var kategorieSchlagwortOrt in kategorienSchlagworteOrte)
				{
					var newNode = CreateNode(typ, kategorieSchlagwortOrt.Begriff, kategorieSchlagwortOrt.AnzahlBilder);
					if (newNode != null)
					{
						nodes.Add(newNode);
					}
				}

				ConnectListOfNodes(root, nodes, typ);
				return anzahlBegriffe;
			}
		}

		/// <summary>
		/// Expands an existing node in place. It derives the filters from the node itself, then
		/// calls ErweitereNode for each enabled type in the fixed order keywords, places,
		/// categories, persons. The counts are discarded. Unlike ShowTopBegriff, there is no clear,
		/// layout or zoom afterwards.
		/// </summary>
		private void ExpandNode(MiveniaNode n)
		{
			using (LogManager.GetTracer(Logger))
			{
				string person = "";
				string ort = "";
				string schlagwort = "";
				string kategorie = "";
				// The first-level minimum comes from the track bar here, whereas ShowTopBegriff
				// uses the _mindestAnzahlBilder field.
				var anzahlMindestbilder = _trackBarStufeN.Value;
				// This overload takes ort before schlagwort, the reverse of the out-overload used
				// in ShowTopBegriff, so keep the argument order when editing either call.
				BelegeBegriffe(n, ref person, ref ort, ref schlagwort, ref kategorie);

				if (_showSchlagworte)
				{
					// ReSharper disable once UnusedVariable
					var anzahl = ErweitereNode(n, BegriffsTyp.Schlagwort, anzahlMindestbilder, person, schlagwort, ort,
						kategorie);
				}
				if (_showOrte)
				{
					// ReSharper disable once UnusedVariable
					var anzahl = ErweitereNode(n, BegriffsTyp.Ort, anzahlMindestbilder, person, schlagwort, ort, kategorie);
				}

				if (_showKategorien)
				{
					// ReSharper disable once UnusedVariable
					var anzahl = ErweitereNode(n, BegriffsTyp.Kategorie, anzahlMindestbilder, person, schlagwort, ort,
						kategorie);
				}
				if (_showPersonen)
				{
					// ReSharper disable once UnusedVariable
					var anzahl = ErweitereNode(n, BegriffsTyp.Person, anzahlMindestbilder, person, schlagwort, ort,
						kategorie);
				}
				// Refreshes the node counter once, after all types have been added.
				ShowAnzahlNodes();
			}
		}

		/// <summary>
		/// A node counts as consistent unless a child of the same runtime node type shows more
		/// pictures than the node itself. For example, a parent with Count 10 and a same-type child
		/// with Count 12 returns false and logs a warning. Children of another node type are
		/// skipped, as are link targets that are not MiveniaNode. A node with no out-links is
		/// consistent.
		/// </summary>
		private bool IsKonsistent(MiveniaNode n)
		{
			using (LogManager.GetTracer(Logger))
			{
				foreach (Link link in n.OutLinks)
				{
					var childNode = link.Dst as MiveniaNode;
					if (childNode != null && childNode.GetType() != n.GetType())
					{
						continue;
					}
					// ReSharper disable once PossibleNullReferenceException
					if (childNode != null && n.Count < childNode.Count)
					{
						Logger.Warn("Der Knoten " + n + " zeigt, dass der " + n.BType + "-Baum reorganisiert werden sollte.");
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Checks every node rather than stopping at the first problem, so that every inconsistent
		/// node gets its Error flag. Flags are only set to true here and never cleared. The return
		/// value is true if at least one node failed.
		/// </summary>
		private bool ShowProblemNodes()
		{
			using (LogManager.GetTracer(Logger))
			{
				var ret = false;
				foreach (MiveniaNode n in MiveniaNodes)
				{
					if (!IsKonsistent(n))
					{
						// Chained assignment: it marks the node and records that at least one
						// problem exists.
						ret = n.Error = true;
					}
				}
				return ret;
			}
		}

		/// <summary>
		/// Erzeugt die Grafikobjekte zu dem Begriff (Schlagwort, Ort, Kategorie, Person) der in _anzeigeParameter (inDaten+schlagworte.begriff) gespeichert ist
		/// </summary>
		private void ShowTopBegriff(bool force)
		{
			// An empty topBegriff makes the overload fall back to the term stored in
			// _anzeigeParameter.
			ShowTopBegriff("", force);
		}

		/// <summary>
		/// Erzeugt die Grafikobjekte zu dem Begriff (Schlagwort, Ort, Kategorie, Person) der in _anzeigeParameter (inDaten+schlagworte.begriff) gespeichert ist
		/// </summary>
		private void ShowTopBegriff(string topBegriff, bool force)
		{
			// Rebuilds the whole diagram for one start term unless the parameters are unchanged,
			// force is false and nodes are still present. The new parameters are stored before the
			// database is queried, so they are replaced even when the term has no pictures. On
			// zero pictures, a message label is shown and no node, layout or zoom follows.
			using (LogManager.GetTracer(Logger))
			{
				// An explicit topBegriff wins; otherwise the current parameters supply the term,
				// and with neither the method does nothing.
				var bezeichnung = String.IsNullOrEmpty(topBegriff) ? _anzeigeParameter.Begriff : topBegriff;
				if (String.IsNullOrEmpty(bezeichnung))
				{
					return;
				}
				var parameter = new AnzeigeParameter(_begriffsTyp, bezeichnung, _datumVon, _datumBis,
					_mindestAnzahlBilder, _showPersonen, _showSchlagworte, _showOrte, _showKategorien);

				// Wenn Parameter identisch und noch Knoten da sind, nicht neu erzeugen
				if (AnzeigeParameter.AreSame(_anzeigeParameter,parameter) && !force && CountNodes > 0)
				{
					return;
				}

				_anzeigeParameter = parameter;

				Logger.Info("Grafikaufbau zum Startobjekt " + _begriffsTyp + " : " + bezeichnung +
							" Datum von " + _datumVon + " bis " + _datumBis +
							". Es werden Objekte angezeigt, zu denen es mindestens " + _mindestAnzahlBilder +
							" Bilder in der Datenbank gibt.");
				Logger.Info("Anzeige von Personen: " + _showPersonen + ", Schlagworten: " + _showSchlagworte + ", Orten: " + _showOrte +
							", Kategorien: " + _showKategorien);
				// Clearing and rebuilding happen while the form is suspended behind the wait
				// cursor, which is released when the using block ends.
				using (Suspender.ShowSandTimerAndSuspend(this))
				{
					ClearCanvas();

					var anzahl = Mivenia32.GetAnzahlBilderZuBegriff(_begriffsTyp, _anzeigeParameter.Begriff, _datumVon,
						_datumBis);
					Logger.Info("Zum Objekt " + _anzeigeParameter.Begriff + " gibt es " + anzahl + " Bilder");
					// With zero pictures the label text depends on the range: a single year when
					// both bounds are equal, no period for the pair 1000 to 3000, otherwise the
					// explicit range. Commas in the term are shown as spaces.
					if (anzahl == 0)
					{
						if (_datumVon == _datumBis)
						{
							_lblMessageNoItems.Text = "Im Jahr " + _datumVon + " gibt es keine Bilder zu " +
													  _anzeigeParameter.Begriff.Replace(',', ' ');
						}
						else
						{
							if (_datumVon == "1000" && _datumBis == "3000")
							{
								_lblMessageNoItems.Text = "Es gibt keine Bilder zu " + _anzeigeParameter.Begriff.Replace(',', ' ');
							}
							else
							{
								_lblMessageNoItems.Text = "Im Zeitraum von " + _datumVon + " bis " + _datumBis +
														  " gibt es keine Bilder zu " + _anzeigeParameter.Begriff.Replace(',', ' ');
							}
						}
						_lblMessageNoItems.Text += Environment.NewLine + @"Verändern Sie das Datum oder wählen Sie die Option 'ohne Begrenzung'";
						_lblMessageNoItems.Visible = true;
						Logger.Info(_lblMessageNoItems.Text);
						return;
					}

					// The main node is created with the total picture count of the start term,
					// which also sets its width through CreateNode.
					Node mainNode = CreateNode(_begriffsTyp, _anzeigeParameter.Begriff, anzahl);

					string person;
					string ort;
					string schlagwort;
					string kategorie;
					var result = 0;
					// Derives the four filter strings from the start term's type and name, so
					// every expansion below is limited to pictures related to that term.
					BelegeBegriffe(_begriffsTyp, _anzeigeParameter.Begriff, out person, out schlagwort, out ort, out kategorie);
					if (_showSchlagworte)
					{
						var anzahlSchlagworte = ErweitereNode(mainNode, BegriffsTyp.Schlagwort, _mindestAnzahlBilder, person,
							schlagwort, ort, kategorie);
						Logger.Info("Zum Objekt " + _anzeigeParameter.Begriff + " gibt es " + anzahlSchlagworte + " Schlagworte");
						result += anzahlSchlagworte;
					}

					if (_showOrte)
					{
						var anzahlOrte = ErweitereNode(mainNode, BegriffsTyp.Ort, _mindestAnzahlBilder, person, schlagwort, ort,
							kategorie);
						Logger.Info("Zum Objekt " + _anzeigeParameter.Begriff + " gibt es " + anzahlOrte + " Orte");
						result += anzahlOrte;
					}

					if (_showKategorien)
					{
						var anzahlKategorien = ErweitereNode(mainNode, BegriffsTyp.Kategorie, _mindestAnzahlBilder, person, schlagwort, ort, kategorie);
						Logger.Info("Zum Objekt " + _anzeigeParameter.Begriff + " gibt es " + anzahlKategorien + " Kategorien");
						result += anzahlKategorien;
					}

					if (_showPersonen)
					{
						var anzahlPersonen = ErweitereNode(mainNode, BegriffsTyp.Person, _mindestAnzahlBilder, person, schlagwort, ort, kategorie);
						Logger.Info("Zum Objekt " + _anzeigeParameter.Begriff + " gibt es " + anzahlPersonen + " Personen");
						result += anzahlPersonen;
					}

					// result is the sum of the counts returned by ErweitereNode. It is 0 when no
					// type is enabled, when none has matches, or when the user declined every
					// large expansion.
					if (result == 0)
					{
						// ReSharper disable once LocalizableElement
						var msg = "Zum aktuellen Ausgangspunkt (" + _anzeigeParameter.Begriff + ") gibt es " + anzahl +
								  " Bilder in der Datenbank. " + Environment.NewLine +
								  "Dennoch konnten keine Schlagworte, Orte, Kategorien " +
								  "oder Personen ergänzt werden." + Environment.NewLine +
								  "Verringern Sie die Mindestanzahl Bilder in 1. Stufe und versuchen es erneut.";
						// ReSharper disable once LocalizableElement
						MessageBox.Show(msg, @"Keine Erweiterungen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					ShowAnzahlNodes();
					// Layout comes before ZoomAll because ZoomAll reads _canvas.Extent, which has
					// to reflect the laid-out node positions.
					TreeLayout(_drawingStyle, MapOrientierung);
					ZoomAll();
					EnableToolbarButtons();
					// Runs last, so the consistency check sees the complete, laid-out graph.
					ShowReorgWarning();
				}
			}
		}

		private void ShowReorgWarning()
		{
			using (LogManager.GetTracer(Logger))
			{
				// ShowProblemNodes stands first in the condition, so the nodes get their red Error
				// marking even after the user has turned the warning off.
				if (ShowProblemNodes() && _showReorgWarning)
				{
					// The help text depends on whether the current user has the right to
					// reorganise the database.
					string help;
					if (Mivenia32.CurrentUserMayReorgDB)
					{
						help = @"Die Reorganisation der betreffenden Bäume kann automatisch "
								 + "direkt nach dem Beenden von mivenia Query durchgeführt "
								 + "werden. Alternativ kann diese Funktion auch in mivenia "
								 + "über das Menü 'Datenbank-Administration-Bäume aktualisieren' zu einem späteren "
								 + "Zeitpunkt erfolgen.";
					}
					else
					{
						help = @"Zur Reorganisation der betreffenden Bäume fehlen Ihnen "
								 + "die nötigen Rechte. Wenden Sie sich bitte an Ihren Administrator, "
								 + "um die Funktion im mivenia Menü 'Datenbank-Administration-Bäume aktualisieren' ausführen zu lassen.";
					}
					// ReSharper disable once LocalizableElement
					var msg = "Mindestens ein Begriffsbaum (Orte,Kategorien,Schlagworte) erfordert eine Reorganisation." + Environment.NewLine + Environment.NewLine + "Problematische Knoten erkennen Sie an der roten Färbung, " + "der Tooltip der Knoten gibt weitere Informationen." +
							  Environment.NewLine + Environment.NewLine + help + Environment.NewLine + Environment.NewLine + "Soll diese Warnung weiterhin angezeigt werden?";

					// ReSharper disable once LocalizableElement
					if (MessageBox.Show(msg, @"Reorganisation erforderlich", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
						== DialogResult.No)
					{
						// Answering No suppresses this prompt for all later rebuilds of this form
						// instance.
						_showReorgWarning = false;
					}
				}
			}
		}


		/// <summary>
		/// Adds the specified node to the Overview diagram and stores it in a dictionary for later access.
		/// </summary>
		/// <param name="dictionary">The dictionary to store the node. The key is the node's text.</param>
		/// <param name="node">The node to add.</param>
		private Node AddNode(IDictionary<string, Node> dictionary, Node node)
		{
			// Returns null and leaves the canvas untouched when the dictionary already has a node
			// with the same Text. Callers use that null to skip linking, so each type shows a
			// caption only once. Because each type has its own dictionary, the same caption can
			// still appear once as a place and once as a keyword.
			using (LogManager.GetTracer(Logger))
			{
				if (dictionary.ContainsKey(node.Text))
					return null;
				// the node might already been part of the graph
				// will be ignored if already contained
				_canvas.Nodes.Add(node);
				// The dictionary entry is written only after the node is on the canvas, so the
				// dictionary and the canvas nodes stay in step for each caption.
				dictionary[node.Text] = node;
				return node;
			}
		}

		/// <summary>
		/// Creates a new node and stores it in the dictionary appropriate for the specified type.
		/// </summary>
		/// <param name="type">The type of the node's caption.</param>
		/// <param name="caption">The caption of the new node to create.</param>
		/// <param name="count">Amount contained photos.</param>
		/// <returns>The newly created (if caption did not already exist) node.</returns>
		private Node CreateNode(BegriffsTyp type, string caption, int count)
		{
			// Node width grows with the logarithm of the picture count: count 1 gives log10 0 and
			// width 1, and count 100 gives 2 * _nodeFaktor + 1. count must be positive for a
			// finite width. The result is null for a duplicate caption or an unknown type.
			using (LogManager.GetTracer(Logger))
			{
				var scale = Math.Log10(count);
				var width = (float)scale * _nodeFaktor + 1;

				Node result = null;
				switch (type)
				{
					case BegriffsTyp.Schlagwort:
						result = AddNode(_mapSchlagworte, new SchlagwortNode(caption, count, width));
						break;
					case BegriffsTyp.Kategorie:
						result = AddNode(_mapKategorien, new KategorieNode(caption, count, width));
						break;
					case BegriffsTyp.Ort:
						result = AddNode(_mapOrte, new OrtNode(caption, count, width));
						break;
					case BegriffsTyp.Person:
						result = AddNode(_mapPersonen, new PersonNode(caption, count, width));
						break;
					// An unknown type is only logged; the caller gets null and must cope with a
					// missing node.
					default:
						// ReSharper disable once LocalizableElement
						Logger.Error(@"Unbekannter Typ: " + type);
						break;
				}
				return result;
			}
		}

		private void TreeLayout(DrawingStyle ds, Orientierung orientierung)
		{
			// Lays out the whole canvas as a tree, with spacing taken from the largest node, so
			// even the biggest nodes do not overlap. Spacing and direction come from
			// _lastTreeOrientation, read after MapOrientierung has been assigned. If the tree
			// layout throws a TFlowException, the hierarchical layout is used instead.
			using (LogManager.GetTracer(Logger))
			{
				if (_canvas.Nodes.Count == 0)
				{
					return;
				}
				MapOrientierung = orientierung;
				_canvas.BeginAction(1005);
				float maxWidth = 0;
				float maxHeight = 0;

				// Uses the maximum width and height over all nodes, not an average, so spacing
				// scales with the largest node.
				foreach (Node node in _canvas.Nodes)
				{
					maxWidth = Math.Max(maxWidth, node.Size.Width);
					maxHeight = Math.Max(maxHeight, node.Size.Height);
				}

				TFlow tFlow = new TFlow {DrawingStyle = ds};
				// ReSharper disable once PossibleNullReferenceException
				if (tFlow.DrawingStyle == DrawingStyle.Radial)
				{
					// A radial layout uses only the ring distance, scaled by _radialFaktor, and
					// keeps no orientation.
					tFlow.LayerDistance = _radialFaktor * maxHeight;
				}
				else
				{
					// For a vertical tree with a largest node of 80x40, LayerDistance is 40 and
					// VertexDistance is 40. For a horizontal tree the roles swap, giving
					// LayerDistance 80 and VertexDistance 20.
					if (_lastTreeOrientation == Orientation.DownFromTop || _lastTreeOrientation == Orientation.DownFromBottom)
					{
						tFlow.LayerDistance = maxHeight;
						tFlow.VertexDistance = maxWidth / 2;
					}
					else
					{
						tFlow.LayerDistance = maxWidth;
						tFlow.VertexDistance = maxHeight / 2;
					}

					tFlow.Orientation = _lastTreeOrientation;
				}
				try
				{
					tFlow.Layout(_canvas);
				}
				catch (TFlowException ex)
				{
					Logger.Info("Treelayout nicht möglich: " + ex.Message);
					// Falls back when the graph cannot be laid out as a tree; the fallback uses
					// its own fixed spacings.
					HierarchicLayout(orientierung);
				}
				_canvas.EndAction();
			}
		}

		private void HierarchicLayout(Orientierung orientierung)
		{
			// Uses fixed spacings of 50 and a margin of 48 regardless of node sizes, and takes its
			// direction from _lastHorizontalOrientation.
			using (LogManager.GetTracer(Logger))
			{
				if (_canvas.Nodes.Count == 0)
					return;

				MapOrientierung = orientierung;
				HFlow hierarchischerLayoutAlgorithmus = new HFlow();
				_canvas.BeginAction(1004);
				hierarchischerLayoutAlgorithmus.MarginSize = new SizeF(48, 48);
				hierarchischerLayoutAlgorithmus.Orientation = _lastHorizontalOrientation;
				hierarchischerLayoutAlgorithmus.VertexDistance = 50;
				hierarchischerLayoutAlgorithmus.LayerDistance = 50;
				hierarchischerLayoutAlgorithmus.LayerWidth = 50;
				// The layout action is performed on the diagram's NodeCollection and
				//	will effect it's contained Link objects, too
				hierarchischerLayoutAlgorithmus.Layout(_canvas);
				_canvas.EndAction();
			}
		}


		/// <summary>
		/// Each step multiplies the current zoom by 1.3. The factors of ZoomIn and ZoomOut are not
		/// inverses: one step in and one out leaves 1.3 * 0.7 = 0.91.
		/// </summary>
		private void ZoomIn()
		{
			using (LogManager.GetTracer(Logger))
			{
				// Rückgängig machen der Stellung bei alles sichtbar
				_isZoomAll = false;
				// Skalierung und Ursprung des Diagrammes verändern
				_canvas.Zoom = new Zoom(_canvas.Zoom.X * 1.3f, _canvas.Zoom.Y * 1.3f);
			}
		}

		/// <summary>
		/// Each step multiplies the current zoom by 0.7 on both axes.
		/// </summary>
		private void ZoomOut()
		{
			using (LogManager.GetTracer(Logger))
			{
				// Rückgängig machen der Stellung bei alles sichtbar
				_isZoomAll = false;

				// Skalierung und Ursprung des Diagrammes verändern
				_canvas.Zoom = new Zoom(_canvas.Zoom.X * .7f, _canvas.Zoom.Y * .7f);
			}
		}

		/// <summary>
		/// Resets both axes to scale 1 and clears the fit-to-window state.
		/// </summary>
		private void ZoomOrig()
		{
			using (LogManager.GetTracer(Logger))
			{
				// Rückgängig machen der Stellung bei alles sichtbar
				_isZoomAll = false;

				// Skalierung des Diagrammes zuruecksetzen
				_canvas.Zoom = new Zoom(1, 1);
			}
		}

		/// <summary>
		/// Sets _isZoomAll, which the three manual zoom methods clear. The fit rectangle spans from
		/// the origin to _canvas.Extent.
		/// </summary>
		private void ZoomAll()
		{
			using (LogManager.GetTracer(Logger))
			{
				_isZoomAll = true;

				// Zoombereich
				var viewbox = new RectangleF(new PointF(0, 0), _canvas.Extent);
				// Zoom des gesamten Diagrammes
				_canvas.ZoomRectangle(viewbox, ZoomType.OriginalViewDimension);
			}
		}
		#endregion

		#endregion

		#region Private methods
		#region Toolbar Button events
		private void ToolStripButtonZoomInClick(object sender, EventArgs e)
		{
			ZoomIn();
		}

		private void ToolStripButtonZoomOutClick(object sender, EventArgs e)
		{
			ZoomOut();
		}

		private void ToolStripButtonZoomAllClick(object sender, EventArgs e)
		{
			ZoomAll();
		}

		private void ToolStripButtonZoomOrigClick(object sender, EventArgs e)
		{
			ZoomOrig();
		}

		/// <summary>
		/// The tree buttons lay out the canvas first and then store the style and orientation, so
		/// later rebuilds in ShowTopBegriff reuse them. Edge tracking is disabled for every
		/// non-radial tree.
		/// </summary>
		private void ToolStripButtonTreeNorthClick1(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				TreeLayout(DrawingStyle.DownFromTop, Orientierung.Nord);
				MapOrientierung = Orientierung.Nord;
				_drawingStyle = DrawingStyle.DownFromTop;
				_trackKanten.Enabled = false;
			}
		}

		private void ToolStripButtonTreeWestClick1(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				TreeLayout(DrawingStyle.DownFromTop, Orientierung.West);
				MapOrientierung = Orientierung.West;
				_drawingStyle = DrawingStyle.DownFromTop;
				_trackKanten.Enabled = false;
			}
		}

		private void ToolStripButtonTreeEastClick1(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				TreeLayout(DrawingStyle.DownFromTop, Orientierung.Ost);
				MapOrientierung = Orientierung.Ost;
				_drawingStyle = DrawingStyle.DownFromTop;
				_trackKanten.Enabled = false;
			}
		}

		private void ToolStripButtonTreeSouthClick1(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				TreeLayout(DrawingStyle.DownFromTop, Orientierung.Sued);
				MapOrientierung = Orientierung.Sued;
				_drawingStyle = DrawingStyle.DownFromTop;
				_trackKanten.Enabled = false;
			}
		}

		/// <summary>
		/// The radial layout keeps the current MapOrientierung and is the only layout that enables
		/// _trackKanten.
		/// </summary>
		private void ToolStripButtonTreeRadialClick1(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				TreeLayout(DrawingStyle.Radial, MapOrientierung);
				_drawingStyle = DrawingStyle.Radial;
				_trackKanten.Enabled = true;
			}
		}

		/// <summary>
		/// Passing false and an empty term makes BelegeTopPersonen select the first person in the
		/// list.
		/// </summary>
		private void PersonenToolStripMenuItemPersonenClick1(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				BelegeTopPersonen(false, "");
			}
		}


		/// <param name="begriff">zuerst anzuzeigenden Begriff in den Toolbar. Wird in der ComboBox geloest, der entsprechende Begriff zum Ausgangspunkt des Baumes</param>
		private bool BelegeTopPersonen(bool clear, string begriff)
		{
			using (LogManager.GetTracer(Logger))
			{
				var selectedIndex = 0;
				var count = 0;
				toolStripComboBoxFavoriten.Items.Clear();
				_begriffsTyp = BegriffsTyp.Person;
				var begriffe = Mivenia32.GetTopBegriffe(BegriffsTyp.Person, MaximaleAnzahlTopBegriffe);
				toolStripComboBoxFavoriten.Items.Add("");
				foreach (var wertung in begriffe)
				{
					count++;
					if (begriff.Equals(wertung.Begriff))
					{
						selectedIndex = count;
					}

					// Each entry shows the term and its picture count separated by " | ". The
					// count is also cached in _mapBegriffAnzahl, where later lists overwrite
					// earlier values for the same term.
					toolStripComboBoxFavoriten.Items.Add(wertung.Begriff + " " + '|' + " " + wertung.AnzahlBilder);
					_mapBegriffAnzahl[wertung.Begriff] = wertung.AnzahlBilder;
				}
				toolStripDropDownButtonBegriffe.Image = personenToolStripMenuItemPersonen.Image;
				if (clear)
				{
					toolStripComboBoxFavoriten.SelectedIndex = selectedIndex > 0 ? selectedIndex : 0;
				}
				else
				{
					// Without clear, the first real entry is selected, or the empty entry if no
					// terms came back.
					toolStripComboBoxFavoriten.SelectedIndex = toolStripComboBoxFavoriten.Items.Count > 1 ? 1 : 0;
				}
				return selectedIndex > 0;
			}
		}

		/// <summary>
		/// Passing false and an empty term makes BelegeTopKategorien select the first category in
		/// the list.
		/// </summary>
		private void KategorienToolStripMenuItemKategorienClick1(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				BelegeTopKategorien(false, "");
			}
		}

		/// <summary>
		/// Same scheme as BelegeTopPersonen, for categories. It switches _begriffsTyp to Kategorie,
		/// puts an empty entry at index 0, and returns whether begriff matched an entry.
		/// </summary>
		private bool BelegeTopKategorien(bool clear, string begriff)
		{
			using (LogManager.GetTracer(Logger))
			{
				var index = 0;
				var count = 0;
				toolStripComboBoxFavoriten.Items.Clear();
				_begriffsTyp = BegriffsTyp.Kategorie;
				var begriffe = Mivenia32.GetTopBegriffe(BegriffsTyp.Kategorie, MaximaleAnzahlTopBegriffe);
				toolStripComboBoxFavoriten.Items.Add("");
				foreach (var wertung in begriffe)
				{
					count++;
					if (begriff.Equals(wertung.Begriff))
					{
						index = count;
					}
					toolStripComboBoxFavoriten.Items.Add(wertung.Begriff + " " + '|' + " " + wertung.AnzahlBilder);
					_mapBegriffAnzahl[wertung.Begriff] = wertung.AnzahlBilder;
				}
				toolStripDropDownButtonBegriffe.Image = kategorienToolStripMenuItemKategorien.Image;
				if (clear)
				{
					toolStripComboBoxFavoriten.SelectedIndex = index > 0 ? index : 0;
				}
				else
				{
					toolStripComboBoxFavoriten.SelectedIndex = toolStripComboBoxFavoriten.Items.Count > 1 ? 1 : 0;
				}
				return index > 0;
			}
		}

		/// <summary>
		/// Passing false and an empty term asks for the top keywords with the first entry selected.
		/// </summary>
		private void SchlagworteToolStripMenuItemSchlagworteClick1(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				BelegeTopSchlagworte(false, "");
			}
		}
		#endregion
		#endregion
	}
}
