/*
 * Shows font metadata entries in a read-only three-column grid. The constructor wires up keyboard
 * handling, builds the designer controls, sets up the grid columns and then turns each supplied
 * string into one row by splitting it at '#'. Escape or the close button closes the form. F1 opens
 * a help page through the main dialog. The mouse wheel scrolls the grid by the system's wheel line
 * count.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;

namespace com.mivenia.gfx.dialogs
{
    /// <summary>
    /// Dialog für die Anzeige der Font-Metadaten
    /// </summary>
    public class DlgFontMetaData : Form 
    {
        /// <summary>
        /// Each entry is expected in the form "font#tag#value". It is kept as passed in and
        /// enumerated only when FillGrid runs.
        /// </summary>
        private readonly IEnumerable<string> _metaData;

        #region Designercode

        private System.ComponentModel.IContainer components;
        private Button btnOK;
        private DataGridView _grid;

        #endregion

        private static readonly ILog Logger = LogManager.GetLogger(typeof(DlgFontMetaData));

        #region Konstruktoren

        public DlgFontMetaData(IEnumerable<string> metaData) {
            using (LogManager.GetTracer(Logger))
            {
                // The handler is attached before InitializeComponent. InitializeComponent sets
                // KeyPreview to true, so the form sees Escape and F1 even while the grid has
                // focus.
                KeyDown += DlgKeyDown;
                // Designer-Stuff
                InitializeComponent();
                ApplyToolTips();
                // InitGrid needs the _grid instance that InitializeComponent creates, and it must
                // run before FillGrid, because adding a string array as a row needs the three
                // columns to exist.
                InitGrid();
                // Assigned right before FillGrid, which is the only reader of this field.
                _metaData = metaData;
                FillGrid();
            }
        }
        #endregion

        #region Init

        private void InitGrid() {
            DataGridViewCellStyle style6 = new DataGridViewCellStyle {
                BackColor = Color.WhiteSmoke
            };
            _grid.AllowUserToAddRows = false;
            _grid.AllowUserToDeleteRows = false;
            _grid.AllowUserToResizeColumns = true;
            _grid.AllowUserToResizeRows = false;
            _grid.AlternatingRowsDefaultCellStyle = style6;
            _grid.AutoGenerateColumns = false;
            _grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            _grid.BackgroundColor = SystemColors.Window;
            _grid.BorderStyle = BorderStyle.None;
            _grid.CausesValidation = false;
            _grid.CellBorderStyle = DataGridViewCellBorderStyle.None;
            _grid.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            _grid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            _grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            // Columns
            _grid.MouseWheel += GridMouseWheel;
            // The column order matches the order of the parts in each entry: part 0 goes to Font,
            // part 1 to Tag and part 2 to Wert.
            _grid.Columns.Add("Font","Font");
            _grid.Columns.Add("Tag", "Tag");
            _grid.Columns.Add("Wert", "Wert");
            _grid.Columns[0].Width = 100;
            _grid.Columns[1].Width = 120;

        }

        /// <summary>
        /// Moves the first visible row by the system wheel line count on each event, whatever the
        /// size of Delta, and clamps the result to the valid range. With 3 lines and first row 2,
        /// scrolling up gives Max(0, -1) = 0. With 10 rows and first row 8, scrolling down gives
        /// Min(9, 11) = 9.
        /// </summary>
        private void GridMouseWheel(object sender, MouseEventArgs e)
        {
            // With no rows there is no row index that could be set as the first displayed one.
            if (_grid.RowCount == 0) return;
            int firstScrollingRow = _grid.FirstDisplayedScrollingRowIndex;
            int linesToScroll = SystemInformation.MouseWheelScrollLines;
            if (e.Delta > 0)
            {
                _grid.FirstDisplayedScrollingRowIndex = Math.Max(0, firstScrollingRow - linesToScroll);
            } else if (e.Delta < 0)
            {
                _grid.FirstDisplayedScrollingRowIndex = Math.Min(_grid.RowCount - 1, firstScrollingRow + linesToScroll);
            }
        }


        /// <summary>
        /// Zeigt die Tooltips immer an.
        /// Behebt den leidigen Zustand, dass die ToolTips in den Hintergrund wandern
        /// </summary>
        private void ApplyToolTips()
        {
            using (LogManager.GetTracer(Logger))
            {
                ToolTip toolTip = new ToolTip();
                toolTip.ShowAlways = true;
            }
        }

        #endregion

        #region (Button-)Events

        /// <summary>
        /// Füllt das Grid mit den Metadaten
        /// </summary>
        private void FillGrid() {
            _grid.Rows.Clear();
            foreach (string oneEntry in _metaData)
            {
                // Only entries that split into exactly three parts become rows. Others are dropped
                // without notice: "Arial#Name#Bold" gives a row, while "Arial#Name" and "a#b#c#d"
                // are skipped, so a value that itself contains '#' never appears.
                string[] columnsFromEntry = oneEntry.Split('#');
                if (columnsFromEntry.Length == 3)
                {
                    _grid.Rows.Add(columnsFromEntry);
                }
            }
        }
        private void BtnOkClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger))
            {
                Close();
            }
        }

        private void DlgKeyDown(object sender, KeyEventArgs e) {
            using (LogManager.GetTracer(Logger))
            {
                if (e.KeyCode == Keys.Escape) Close();
                // Help is opened through a static method of the main dialog, so this dialog does
                // not need a reference to the main dialog instance.
                if (e.KeyCode == Keys.F1) DlgGfxMain.ShowOnlineHelp("gfx.htm");
            }
        }

       
        #endregion

        #region Designer-Code

        /// <summary>
        /// Disposes the designer component container, if one was created, before the base form
        /// releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgFontMetaData));
            this.btnOK = new Button();
            _grid = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(_grid)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(581, 347);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "Schließen";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += BtnOkClick;
            // 
            // _grid
            // 
            _grid.AllowUserToAddRows = false;
            _grid.AllowUserToDeleteRows = false;
            _grid.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right)));
            _grid.BorderStyle = BorderStyle.None;
            _grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _grid.EditMode = DataGridViewEditMode.EditProgrammatically;
            _grid.Location = new Point(8, 8);
            _grid.Name = "_grid";
            _grid.RowHeadersVisible = false;
            _grid.ScrollBars = ScrollBars.Vertical;
            _grid.ShowCellErrors = false;
            _grid.ShowEditingIcon = false;
            _grid.ShowRowErrors = false;
            _grid.Size = new Size(648, 333);
            _grid.TabIndex = 4;
            // 
            // DlgFontMetaData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(668, 382);
            this.Controls.Add(_grid);
            this.Controls.Add(this.btnOK);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgFontMetaData";
            this.Text = "Metadaten-Kodierung";
            ((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
