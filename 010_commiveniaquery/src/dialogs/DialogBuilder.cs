/*
 * Lays out a fixed dialog on a 30-pixel row grid. Init sizes the client area from the row count,
 * AddRow puts a label and an input on one row, and AddButton anchors buttons to the bottom right.
 * AddButton reads ClientSize, so Init must run first.
 */
using System.Drawing;
using System.Windows.Forms;

namespace com.mivenia.query.dialogs
{
    /// <summary>
    /// Baut die kleinen Eingabedialoge (Anmeldung, Filter, Suche, Veröffentlichen) einheitlich auf:
    /// Zeilen aus Beschriftung und Eingabefeld, darunter die Schaltflächen.
    /// </summary>
    internal static class DialogBuilder
    {
        public static void Init(Form form, string title, int rows)
        {
            form.Text = title;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            // For 2 rows the height is 20 + 2·30 + 45 = 125 pixels.
            form.ClientSize = new Size(420, 20 + rows * 30 + 45);
        }

        public static T AddRow<T>(Form form, int row, string label, T input) where T : Control
        {
            form.Controls.Add(new Label { Text = label, Location = new Point(12, 15 + row * 30), Size = new Size(120, 20) });
            input.Location = new Point(135, 12 + row * 30);
            input.Size = new Size(270, 20);
            form.Controls.Add(input);
            return input;
        }

        public static Button AddButton(Form form, int index, string text, DialogResult result)
        {
            var button = new Button { Text = text, DialogResult = result, Size = new Size(95, 25) };
            // Index 0 is the rightmost button. In a 420×125 dialog it lands at (308, 90) and index
            // 1 at (208, 90).
            button.Location = new Point(form.ClientSize.Width - 12 - (index + 1) * 100, form.ClientSize.Height - 35);
            form.Controls.Add(button);
            return button;
        }
    }
}
