/*
 * Borderless white window of 360 by 110 pixels, centred on the screen and kept out of the taskbar,
 * whose only content is a label filling it with a centred two-line start message; nothing here
 * closes it, so the code that shows it must.
 */
using System.Drawing;
using System.Windows.Forms;

namespace com.mivenia.query.dialogs
{
    /// <summary>
    /// Startbild, solange DlgQuery lädt.
    /// </summary>
    public class DlgSplash : Form
    {
        public DlgSplash()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 110);
            BackColor = Color.White;
            Controls.Add(new Label
            {
                Text = "mivenia Query" + System.Environment.NewLine + "wird gestartet ...",
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font(FontFamily.GenericSansSerif, 14F)
            });
        }
    }
}
