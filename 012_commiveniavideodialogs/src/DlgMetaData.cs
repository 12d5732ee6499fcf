/*
 * Resizable window of 600 by 500 pixels, centred on its parent, that shows the given text
 * read-only in a monospaced box without word wrap and with both scroll bars, so column-aligned
 * report lines stay aligned.
 */
using System.Drawing;
using System.Windows.Forms;

namespace com.mivenia.video.dialogs
{
    /// <summary>
    /// Shows the metadata text of a film (MediaInfo's report).
    /// </summary>
    public class DlgMetaData : Form
    {
        private readonly TextBox _txtMetaData;

        public DlgMetaData(string metaData)
        {
            Text = "Metadaten zum Film";
            Size = new Size(600, 500);
            StartPosition = FormStartPosition.CenterParent;
            _txtMetaData = new TextBox
            {
                Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill,
                Font = new Font(FontFamily.GenericMonospace, 9), Text = metaData
            };
            Controls.Add(_txtMetaData);
        }
    }
}
