/*
 * Shows the hint across the top row and, below it, a sorted, auto-completing combo box of the
 * existing terms. With nurVorhandene, the DropDownList style blocks free typing; otherwise any
 * text may be entered. Suchbegriff reads or presets the box's text.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace com.mivenia.query.dialogs
{
    /// <summary>
    /// Fragt einen Begriff ab; die vorhandenen Begriffe stehen zur Auswahl. Mit nurVorhandene
    /// lässt sich nur einer von ihnen wählen.
    /// </summary>
    public class DlgNew : Form
    {
        private readonly ComboBox _cbBegriff;

        public DlgNew(List<string> begriffe, string titel, string hinweis, bool nurVorhandene)
        {
            DialogBuilder.Init(this, titel, 2);
            // The hint fills row 0 across the full width, which is why the combo box goes to row
            // 1.
            Controls.Add(new Label { Text = hinweis, Location = new System.Drawing.Point(12, 15), Size = new System.Drawing.Size(395, 20) });
            _cbBegriff = DialogBuilder.AddRow(this, 1, titel + ":", new ComboBox
            {
                DropDownStyle = nurVorhandene ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown,
                AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                AutoCompleteSource = AutoCompleteSource.ListItems,
                Sorted = true
            });
            // Sorted is already set, so the terms appear in alphabetical order whatever their
            // order in the list. begriffe must not be null.
            _cbBegriff.Items.AddRange(begriffe.ToArray());
            AcceptButton = DialogBuilder.AddButton(this, 1, "OK", DialogResult.OK);
            CancelButton = DialogBuilder.AddButton(this, 0, "Abbrechen", DialogResult.Cancel);
        }

        public string Suchbegriff { get { return _cbBegriff.Text; } set { _cbBegriff.Text = value; } }
    }
}
