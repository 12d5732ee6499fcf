/*
 * Support routines for the overview dialog, which draws persons, places, keywords and categories
 * as a graph on a Lassalle Flow canvas and builds search strings from it. Setup runs once:
 * tooltips, canvas event handlers and default node and link styles. Whether the canvas holds nodes
 * decides which toolbar buttons and context menu items are enabled. The tree helpers search the
 * hierarchies in the three TreeViews by node text, and ConnectListOfNodes uses them to hang new
 * graph nodes under their nearest shown parent or under the root. The two term collectors then
 * follow incoming links back toward the root to build comma lists, with persons joined by
 * semicolons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Lassalle.Flow;
using Lassalle.Flow.Layout;
using Lassalle.Flow.Layout.Hierarchic;
using Lassalle.Flow.Layout.Tree;
using Lassalle.PrnFlow;
using com.mivenia.framework.common.logging;
using com.mivenia.query.core;

namespace com.mivenia.query.dialogs {
	public partial class DlgOverview : Form {
		#region support methods
		private void ApplyToolTips() {
			using (LogManager.GetTracer(Logger)) {
				// One ToolTip instance serves all the ordinary controls, with delays in
				// milliseconds. Tool strip items don't use it and get their text through their own
				// ToolTipText property.
				var toolTip = new ToolTip {
					AutoPopDelay = 5000,
					InitialDelay = 1500,
					ReshowDelay = 500,
					ShowAlways = true
				};
				toolStripButtonZoomOut.ToolTipText = "Auszoomen";
				toolStripButtonZoomIn.ToolTipText = "Einzoomen";
				toolStripButtonZoomAll.ToolTipText = "Alle Elemente anzeigen";
				toolStripButtonZoomOrig.ToolTipText = "Originalzoom einstellen";
				toolStripButtonTreeEast.ToolTipText = "Layout Baum mit Wurzel rechts";
				toolStripButtonTreeNorth.ToolTipText = "Layout Baum mit Wurzel oben";
				toolStripButtonTreeSouth.ToolTipText = "Layout Baum mit Wurzel unten";
				toolStripButtonTreeWest.ToolTipText = "Layout Baum mit Wurzel links";
				toolStripButtonTreeRadial.ToolTipText = "Layout sternförmig";
				toolStripButtonRefresh.ToolTipText = "Grafik neu anzeigen" + Environment.NewLine + "Dabei werden die manuell vorgenommenen Erweiterungen verworfen.";
				string tooltipTopbegriffe = "Damit werden die x wichtigsten Schlagworte, Orte, Kategorien und Personen" + Environment.NewLine
					+ "zur Auswahl sortiert nach Anztahl Vorkommen angezeigt." + Environment.NewLine
					+ "Diese Objekte können als Ausgangspunkt der Grafik gewählt werden." + Environment.NewLine
					+ "Die Anzahl der in der Klappliste angezeigten Top-Begriffe wird festgelegt durch die Einstellung Top-Begriffe.";
				toolStripDropDownButtonBegriffe.ToolTipText = tooltipTopbegriffe;
				personenToolStripMenuItemPersonen.ToolTipText = "Beliebige Person als Ausgangspunkt der Grafik auswählen";
				kategorienToolStripMenuItemKategorien.ToolTipText = "Beliebige Kategorie als Ausgangspunkt der Grafik auswählen";
				schlagworteToolStripMenuItemSchlagworte.ToolTipText = "Beliebiges Schlagwort als Ausgangspunkt der Grafik auswählen";
				orteToolStripMenuItemOrte.ToolTipText = "Beliebigen Ort als Ausgangspunkt der Grafik auswählen";
				// A later SetToolTip call on the same control replaces the earlier text, so the
				// three find boxes end up showing the texts set at the end of this method.
				toolTip.SetToolTip(_trackKnoten, "Verändert die Größe der Darstellung der Knoten");
				toolTip.SetToolTip(_trackKanten, "Verändert die Länge Kanten");
				toolTip.SetToolTip(_trackStufe1, "Legt die Mindestanzahl Bilder fest, die zu einem Begriff existieren müssen" + Environment.NewLine
					+ "damit der Begriff zum Startobjekt angezeigt wird (siehe Hilfe).");
				toolTip.SetToolTip(_trackBarStufeN, "Legt die Mindestanzahl Bilder fest, die zu einem erweiterten Begriff existieren müssen" + Environment.NewLine
					+ "damit der Begriff zum gewählten Begriff angezeigt wird (siehe Hilfe).");
				toolTip.SetToolTip(_chkKategorien, "Sofern deaktiviert, werden in der Grafik keine Kategorien angezeigt.");
				toolTip.SetToolTip(_chkOrte, "Sofern deaktiviert, werden in der Grafik keine Orte angezeigt.");
				toolTip.SetToolTip(_chkSchlagworte, "Sofern deaktiviert, werden in der Grafik keine Schlagworte angezeigt.");
				toolTip.SetToolTip(_chkPersonen, "Sofern deaktiviert, werden in der Grafik keine Personen angezeigt.");
				toolTip.SetToolTip(_mindestAnzahl, "Erst wenn es mindestens so viele Bilder zu einem Knoten gibt, wird dieser angezeigt.");
				toolTip.SetToolTip(_txtDatumJahr, "Legt das Jahr fest, in dem es die Mindestanzahl von Bildern zu einem Konten geben muss.");
				toolTip.SetToolTip(_radioDatumJahr, "Legt das Jahr fest, in dem es die Mindestanzahl von Bildern zu einem Konten geben muss.");
				toolTip.SetToolTip(_radioDatumOhneBegrenzung, "Legt fest, dass die Mindestanzahl von Bildern auf kein Jahr beschränkt ist.");
				toolTip.SetToolTip(_txtAnzahlTopBegriffe, tooltipTopbegriffe);
				toolTip.SetToolTip(txtFindOrt, "Sucht den hier angegebenen Ort im Ortbaum");
				toolTip.SetToolTip(txtFindWort, "Sucht das hier angegebene Schlagwort im Schlagwortbaum");
				toolTip.SetToolTip(txtFindKategorie, "Sucht die hier angegebene Kategorie im Kategorienbaum");
				toolTip.SetToolTip(txtFindWort, "Geben Sie hier den Begriff ein, den Sie im Wortbaum finden möchten.");
				toolTip.SetToolTip(txtFindOrt, "Geben Sie hier den Begriff ein, den Sie im Ortbaum finden möchten.");
				toolTip.SetToolTip(txtFindKategorie, "Geben Sie hier den Begriff ein, den Sie im Kategoriebaum finden möchten.");
			}
		}
		private void InitLassalleCanvas() {
			using (LogManager.GetTracer(Logger)) {
				// Mouse and wheel events are routed to the dialog's own handlers. The properties
				// that follow lock the canvas into a view-only mode: single selection, no new
				// nodes or links, and no label editing. Links can still be stretched.
				_canvas.MouseDown += CanvasMouseDown;
				_canvas.MouseUp += CanvasMouseUp;
				_canvas.MouseHover += CanvasMouseHover;
				_canvas.DoubleClick += CanvasDoubleClick;
				_canvas.MouseWheel += CanvasMouseWheel;

				_canvas.MouseAction = MouseAction.ToggleItemSelection;
				_canvas.AllowDrop = false;
				_canvas.AutoScroll = true;
				_canvas.MultiSel = false;
				_canvas.CanDrawNode = false;
				_canvas.CanDrawLink = false;
				_canvas.CanLabelEdit = false;
				_canvas.CanStretchLink = true;
				_canvas.DisplayHandles = false;
				_canvas.CycleMode = CycleMode.None;
				_canvas.CursorSetting = CursorSetting.GlobalCursors;
				_canvas.SelectionHandleSize = HandleSize.Medium;
				_canvas.ScrollbarsDisplayMode = ScrollbarsDisplayMode.WhenNecessary;
				_canvas.LinkHandleSize = HandleSize.Small;
				// AutoSize ImageToNode fits a node's image to the node size, so ResizeNodes
				// controls how large images appear.
				_canvas.DefNodeProp.AutoSize = Lassalle.Flow.AutoSize.ImageToNode;
				_canvas.DefNodeProp.Shape = new Shape(ShapeStyle.RoundedRectangle, ShapeOrientation.Vertical);
				_canvas.DefNodeProp.Alignment = Alignment.MiddleCenter;
				// Setting Style here overrides the RoundedRectangle passed to the Shape
				// constructor above, so new nodes are drawn as ellipses.
				_canvas.DefNodeProp.Shape.Style = ShapeStyle.Ellipse;
				_canvas.DefNodeProp.Font = new Font(new FontFamily("Arial"), 4, FontStyle.Regular, GraphicsUnit.Pixel);
				// Both ends default to ArrowStyle.None. LinkNodes later sets its own style on each
				// link it creates.
				_canvas.DefLinkProp.ArrowOrg = new Arrow(ArrowStyle.None, ArrowSize.Small, ArrowAngle.Closed, true);
				_canvas.DefLinkProp.ArrowDst = new Arrow(ArrowStyle.None, ArrowSize.Small, ArrowAngle.Closed, true);
				_canvas.DefLinkProp.Rigid = false;
				_canvas.DefLinkProp.Selectable = true;
				_canvas.DefLinkProp.Stretchable = true;
				_canvas.Grid.Style = GridStyle.Line;
				_canvas.Grid.Color = Color.Silver;
				_canvas.Grid.Size = new Size(20, 20);
				// The page grid marks page boundaries in canvas units, which helps when laying a
				// graph out for printing.
				_canvas.PageGrid.Size = new Size(451, 696);
				_canvas.PageGrid.Style = GridStyle.Line;
				_canvas.PageGrid.Color = Color.Chocolate;
			}
		}
		private void ClearCanvas() {
			using (LogManager.GetTracer(Logger)) {
				_lblMessageNoItems.Visible = false;
				// The four term maps are cleared together with the nodes so that they never refer
				// to nodes that have left the canvas.
				_canvas.Nodes.Clear();
				_mapSchlagworte.Clear();
				_mapOrte.Clear();
				_mapPersonen.Clear();
				_mapKategorien.Clear();
				// This runs after the clear, so the node count is zero and only the Add buttons
				// end up enabled.
				EnableToolbarButtons();
			}
		}
		private void ShowAnzahlNodes() {
			using (LogManager.GetTracer(Logger)) {
				// Invariant culture keeps the displayed counts independent of the user's locale.
				_lblCountPersonen.Text = CountNodesPerson.ToString(CultureInfo.InvariantCulture);
				_lblCountOrte.Text = CountNodesOrte.ToString(CultureInfo.InvariantCulture);
				_lblCountSchlagworte.Text = CountNodesSchlagworte.ToString(CultureInfo.InvariantCulture);
				_lblCountKategorien.Text = CountNodesKategorie.ToString(CultureInfo.InvariantCulture);
			}
		}
		private void ResizeNodes(float factor) {
			using (LogManager.GetTracer(Logger)) {
				foreach (Node node in _canvas.Nodes) {
					// Only the width is scaled and then used for both dimensions, so every node
					// becomes square. For example, a width of 40 with factor 1.1 gives a 44 by 44
					// node whatever its height was.
					float width = node.Size.Width * factor;
					node.Size = new SizeF(width, width);
				}
			}
		}
		private void EnableToolbarButtons() {
			using (LogManager.GetTracer(Logger)) {
				// Layout, zoom, print, export, refresh and clear work only on a non-empty graph.
				// The Add buttons are the inverse, so a start term can be placed only on an empty
				// canvas.
				bool resLayout = _canvas.Nodes.Count > 0;
				toolStripButtonTreeNorth.Enabled = resLayout;
				toolStripButtonTreeWest.Enabled = resLayout;
				toolStripButtonTreeEast.Enabled = resLayout;
				toolStripButtonTreeSouth.Enabled = resLayout;
				toolStripButtonTreeRadial.Enabled = resLayout;

				toolStripButtonPrintPreview.Enabled = resLayout;
				toolStripButtonPrint.Enabled = resLayout;
				toolStripButtonExportImage.Enabled = resLayout;
				toolStripButtonExportVektor.Enabled = resLayout;
				toolStripButtonZoomIn.Enabled = resLayout;
				toolStripButtonZoomOut.Enabled = resLayout;
				toolStripButtonZoomAll.Enabled = resLayout;
				toolStripButtonZoomOrig.Enabled = resLayout;
				toolStripButtonRefresh.Enabled = resLayout;
				toolStripButtonClear.Enabled = resLayout;

				toolStripButtonAddKategorie.Enabled = !resLayout;
				toolStripButtonAddOrt.Enabled = !resLayout;
				toolStripButtonAddPerson.Enabled = !resLayout;
				toolStripButtonAddSchlagwort.Enabled = !resLayout;
			}
		}
		private void EnableDatumBereiche() {
			using (LogManager.GetTracer(Logger)) {
				if (_radioDatumJahr.Checked) {
					_txtDatumJahr.Enabled = true;
					// With a single year selected, both bounds hold the same year text, for
					// example "2005" to "2005". Otherwise the fixed range 1000 to 3000 acts as no
					// year limit.
					_datumVon = _datumBis = _txtDatumJahr.Text;
				}
				else {
					_txtDatumJahr.Enabled = false;
					_datumVon = "1000";
					_datumBis = "3000";
				}
				// Called after _datumVon and _datumBis are assigned, so anything it reads from
				// them sees the new range.
				ShowTopBegriff(false);
			}
		}
		private static string GetNodePath(TreeNode node) {
			using (LogManager.GetTracer(Logger)) {
				// Recurses up to the tree root and joins the texts from the root down. A node
				// Berlin under Deutschland under Europa gives "Europa - Deutschland - Berlin".
				return node.Parent != null
					? GetNodePath(node.Parent) + " - " + node.Text
					: node.Text;
			}
		}
		private static void GetSearchParams(MiveniaNode node, ref string personen, ref string orte, ref string worte, ref string kategorien) {
			using (LogManager.GetTracer(Logger)) {
				// The node's own term is appended first and its ancestors afterwards, so the lists
				// run from leaf toward root. Each call adds its term after a separator only if the
				// list already has content.
				switch (node.BType) {
					case BegriffsTyp.Schlagwort:
						worte = string.IsNullOrEmpty(worte) ? node.InternalText : worte + "," + node.InternalText;
						break;
					case BegriffsTyp.Ort:
						orte = string.IsNullOrEmpty(orte) ? node.InternalText : orte + "," + node.InternalText;
						break;
					case BegriffsTyp.Kategorie:
						kategorien = string.IsNullOrEmpty(kategorien) ? node.InternalText : kategorien + "," + node.InternalText;
						break;
					case BegriffsTyp.Person:
						// Persons are separated by semicolons while the other three term types use
						// commas.
						personen = string.IsNullOrEmpty(personen) ? node.InternalText : personen +";" + node.InternalText;
						break;
					default:
						Logger.Error("Unbekannter Typ: " + node.BType);
						break;
				}
				// Links created by LinkNodes have their origin on the side nearer the root, so
				// following InLinks climbs toward the start node. A node with several incoming
				// links visits every branch.
				if (node.InLinks.Count > 0) {
					foreach (Link t in node.InLinks) GetSearchParams(t.Org as MiveniaNode, ref personen, ref orte, ref worte, ref kategorien);
				}
			}
		}
		private void ShowContextMenuOnItem(MouseEventArgs e, Item item) {
			using (LogManager.GetTracer(Logger)) {
				// Only the right button opens a menu. The click position is reused as the menu
				// location relative to the canvas.
				if (e.Button != MouseButtons.Right) return;
				var p = new Point(e.X, e.Y);
				if (item != null) {
					// Items that are not nodes, such as links, open no menu.
					if (item is Node) {
						bool userHasPermission = false;
						if (item is SchlagwortNode) userHasPermission = Mivenia32.CurrentUserMayChangeSchlagwortbaum;
						else if (item is OrtNode) userHasPermission = Mivenia32.CurrentUserMayChangeOrtbaum;
						else if (item is KategorieNode) userHasPermission = Mivenia32.CurrentUserMayChangeKategoriebaum;
						// Missing rights only log a warning and disable the move item. The menu
						// still opens.
						if (!userHasPermission) {
							Logger.Warn("Der aktuelle Benutzer verfügt nicht über das Recht, den Baum zu verändern.");
						}
						// Persons have no tree, so neither showing in a tree nor moving applies to
						// them, whatever the user's rights are.
						imBaumAnzeigenToolStripMenuItem.Enabled = !(item is PersonNode);
						verschiebenToolStripMenuItem1.Enabled = item is PersonNode ? false : userHasPermission;
						contextMenuNode.Show(_canvas, p);
					}
				}
				else { // richtige Maustaste im Grafikhintergrund
					// On the background, entering a start term is allowed only on an empty graph
					// and deleting only on a non-empty one, matching EnableToolbarButtons.
					bool nichtsInGrafik = _canvas.Nodes.Count == 0;
					personEingebenToolStripMenuItem.Enabled = nichtsInGrafik;
					ortEingebenToolStripMenuItem.Enabled = nichtsInGrafik;
					schlagwortEingebenToolStripMenuItem.Enabled = nichtsInGrafik;
					kategorieEingebenToolStripMenuItem.Enabled = nichtsInGrafik;
					grafikLöschenToolStripMenuItem.Enabled = !nichtsInGrafik;
					contextMenuCanvas.Show(_canvas, p);
				}
			}
		}
		private static void GetList(TreeView tree, ref List<string> lst) {
			// Collects every node text of the tree depth-first, each parent before its children,
			// into the list passed in, which keeps its earlier entries.
			foreach (TreeNode node in tree.Nodes) {
				GetList(node, ref lst);
			}
		}
		private static void GetList(TreeNode node, ref List<string> lst) {
			lst.Add(node.Text);
			foreach (TreeNode n in node.Nodes) {
				GetList(n, ref lst);
			}
		}
		private static TreeNode FindNode(TreeNode nStart, string text, bool prefix) {
			// With prefix set, the match uses StartsWith, which is culture-sensitive and
			// case-sensitive. Otherwise == compares the texts exactly. The search goes
			// depth-first, parent before children, and stops at the first match, so duplicate
			// texts in different branches resolve to the earliest one.
			if (prefix) {
				if (nStart.Text.StartsWith(text)) return nStart;
			}
			else if (nStart.Text == text) return nStart;
			foreach (TreeNode n in nStart.Nodes) {
				TreeNode nr = FindNode(n, text, prefix);
				if (nr != null) return nr;
			}
			return null;
		}
		private static TreeNode FindNodeInTree(string text, TreeView tree) {
			using (LogManager.GetTracer(Logger)) {
				// The short form always matches the whole text exactly.
				return FindNodeInTree(text, tree, false);
			}
		}
		private static TreeNode FindNodeInTree(string text, TreeView tree, bool prefix) {
			using (LogManager.GetTracer(Logger)) {
				// The top-level nodes are searched in order, and the first subtree that yields a
				// match wins.
				foreach (TreeNode n in tree.Nodes) {
					TreeNode nr = FindNode(n, text, prefix);
					if (nr != null) return nr;
				}
				return null;
			}
		}
		private void ConnectListOfNodes(Node root, ICollection<Node> nodes, BegriffsTyp typ) {
			using (LogManager.GetTracer(Logger)) {
				TreeView tv;
				// Persons have no hierarchy, so only keyword, place and category nodes are
				// connected here. Any other type returns without linking anything.
				switch (typ) {
					case BegriffsTyp.Schlagwort: tv = _tvWorte; break;
					case BegriffsTyp.Ort: tv = _tvOrte; break;
					case BegriffsTyp.Kategorie: tv = _tvKategorien; break;
					default: return;
				}
				var lstDirectlyConnected = new List<Node>();
				var lstCanditates = new List<Node>();
				var lstToRemove = new List<Node>();
				// Each node falls into one class. Nodes missing from the tree are logged and
				// skipped, and they stay in the collection. A leaf, or a node none of whose tree
				// children are shown, is directly connected. A node with shown children that is
				// not an ancestor of root is a candidate. An ancestor of root with shown children
				// is removed.
				foreach (Node node in nodes) {
					TreeNode n = FindNodeInTree(node.Text, tv);
					if (n == null) {
						Logger.Error("Das Element " + node.Text + " wurde im mivenia Baum nicht gefunden.");
						continue;
					}
					if (n.Nodes.Count == 0 || NoNodeIsRegarded(n, nodes)) {
						lstDirectlyConnected.Add(node);
						continue;
					}
					// The argument order asks whether this node is an ancestor of root, not the
					// reverse.
					if (!IsParent(node.Text, root.Text, tv, false)) {
						lstCanditates.Add(node);
						continue;
					}
					lstToRemove.Add(node);
				}
				var lstRemoverHelper = new List<Node>();
				var lstRemoveHelper2 = new List<Node>();
				// Each round links every directly connected node under each candidate that is its
				// immediate tree parent, and then promotes those parents to the next round. A node
				// with no candidate parent goes under root. For example, with Hund a leaf and Tier
				// its shown parent, the first round links Tier to Hund and the second links root
				// to Tier.
				do {
					lstRemoverHelper.Clear();
					lstRemoveHelper2.Clear();
					foreach (Node canditate in lstDirectlyConnected) {
						bool isParentLinked = false;
						foreach (Node node in lstCanditates) {
							if (IsParent(node.Text, canditate.Text, tv, true)) {
								LinkNodes(canditate, node, "");
								lstRemoverHelper.Add(canditate);
								lstRemoveHelper2.Add(node);
								isParentLinked = true;
							}
						}
						if (isParentLinked) continue;
						LinkNodes(canditate, root, "");
						lstRemoverHelper.Add(canditate);
					}
					// Removal and promotion happen after the loop because the list being
					// enumerated can't be changed inside it.
					foreach (Node node in lstRemoverHelper) {
						lstDirectlyConnected.Remove(node);
					}
					foreach (Node node in lstRemoveHelper2) {
						lstDirectlyConnected.Add(node);
					}
				} while (lstDirectlyConnected.Count > 0);
				// Removed nodes leave both the caller's collection and the canvas, so the final
				// pass doesn't attach them to root.
				foreach (Node node in lstToRemove) {
					if (nodes.Contains(node)) {
						nodes.Remove(node);
					}
					_canvas.Nodes.Remove(node);
				}
				// This catches every remaining node that got no parent, including nodes that were
				// missing from the tree, and hangs it directly under root.
				foreach (Node node in nodes) {
					if (node.InLinks.Count == 0) LinkNodes(node, root, "");
				}
			}
		}
		/// <summary>
		/// Returns true when no direct child of treeNode is shown in the graph, and also when the
		/// collection is null. Nodes are compared by InternalText, so every entry must be a
		/// MiveniaNode or the cast throws.
		/// </summary>
		private static bool NoNodeIsRegarded(TreeNode treeNode, IEnumerable<Node> collectionOfNodes) {
			using (LogManager.GetTracer(Logger)) {
				foreach (TreeNode child in treeNode.Nodes) {
					if (collectionOfNodes == null) continue;
					foreach (Node n in collectionOfNodes) {
						if (child.Text.Equals(((MiveniaNode)n).InternalText)) {
							return false;
						}
					}
				}
				return true;
			}
		}
		private static bool IsParent(string parent, string child, TreeView tv, bool directCheck) {
			using (LogManager.GetTracer(Logger)) {
				// Both ends are looked up by exact text, and either one missing gives false. With
				// directCheck only the immediate parent counts. Otherwise the whole ancestor chain
				// is walked, and a node is never its own parent.
				TreeNode nParent = FindNodeInTree(parent, tv);
				TreeNode nChild = FindNodeInTree(child, tv);
				if (nParent == null || nChild == null) return false;
				if (directCheck) return nChild.Parent == nParent;
				for (TreeNode iter = nChild.Parent; iter != null; iter = iter.Parent) {
					if (iter == nParent) return true;
				}
				return false;
			}
		}
		private static void LinkNodes(Node source, Node destination, string beschreibung) {
			using (LogManager.GetTracer(Logger)) {
				if (source == destination) return;//Verbindung mit sich selber ist Schwachsinn
				foreach (Link l in source.OutLinks) {//mivenia hat nur n-1 oder n-n Verbindungen, also prüfungsmäßig total ausreichend
					if (l.Dst == destination) return;
				}
				// An existing link in the opposite direction also blocks a new one, so two nodes
				// are joined by at most one link created here.
				foreach (Link l in destination.OutLinks) {

					if (l.Dst == source) return;
				}
				// The link is added to destination's OutLinks and points at source, so destination
				// becomes the origin. This is the direction GetSearchParams and BelegeBegriffe
				// follow through InLinks.
				Link link = destination.OutLinks.Add(source);
				link.Line.Style = LineStyle.Simple;
				link.Jump = Jump.NoJump;
				link.DrawWidth = 1;
				link.Rigid = false;
				// The link is a dotted line one unit wide. The destination arrow is filled, but
				// its style is left at the canvas default set in InitLassalleCanvas.
				link.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
				link.ArrowOrg.Style = ArrowStyle.None;
				link.ArrowDst.Filled = true;
				link.Selectable = true;
				link.Stretchable = true;
				link.OwnerDraw = true;
				link.Tooltip = beschreibung;
			}
		}
		private void BelegeBegriffe(MiveniaNode n, ref string person, ref string ort, ref string schlagwort, ref string kategorie) {
			using (LogManager.GetTracer(Logger)) {
				// The recursion runs before the node's own term is appended, so ancestors come
				// first. For root person A, then place B, then keyword C, a call on C gives person
				// "A", ort "B" and schlagwort "C". This is the reverse order of GetSearchParams.
				foreach (Link l in n.InLinks) {
					// A link origin that is not a MiveniaNode gives null here, and the recursive
					// call would then fail on n.InLinks.
					var datNode = l.Org as MiveniaNode;
					BelegeBegriffe(datNode, ref person, ref ort, ref schlagwort, ref kategorie);
				}
				switch (n.BType) {
					case BegriffsTyp.Person:
						person = string.IsNullOrEmpty(person) ? n.InternalText : person + ";" + n.InternalText;
						break;
					case BegriffsTyp.Ort:
						ort = string.IsNullOrEmpty(ort) ? n.InternalText : ort + "," + n.InternalText;
						break;
					case BegriffsTyp.Schlagwort:
						schlagwort = string.IsNullOrEmpty(schlagwort) ? n.InternalText : schlagwort + "," + n.InternalText;
						break;
					case BegriffsTyp.Kategorie:
						kategorie = string.IsNullOrEmpty(kategorie) ? n.InternalText : kategorie + "," + n.InternalText;
						break;
					default:
						Logger.Error("Unbekannter Begriffstyp: " + n.BType);
						break;
				}
			}
		}
		private void BelegeBegriffe(BegriffsTyp typ, string begriff, out string person, out string wort, out string ort, out string kategorie) {
			using (LogManager.GetTracer(Logger)) {
				// All four outputs are cleared first, so an unknown type still returns them
				// assigned and empty. At most one of them receives the term.
				person = "";
				wort = "";
				ort = "";
				kategorie = "";
				switch (typ) {
					case BegriffsTyp.Person:
						person = begriff;
						break;
					case BegriffsTyp.Schlagwort:
						wort = begriff;
						break;
					case BegriffsTyp.Ort:
						ort = begriff;
						break;
					case BegriffsTyp.Kategorie:
						kategorie = begriff;
						break;
					default:
						Logger.Error("Unbekannter Begriffstyp: " + typ);
						return;
				}
			}
		}
		#endregion
	}
}
