using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.mivenia.query.dialogs
{
    /// <summary>
    /// ComboBox, die vor dem Wechsel der Auswahl SelectedIndexChanging meldet; ein Handler kann den
    /// Wechsel mit Cancel verwerfen, dann bleibt die bisherige Auswahl stehen. Dass keine Auswahl
    /// mehr besteht (Eintrag entfernt, Liste geleert), meldet sie nicht.
    /// </summary>
    public class ComboBoxCommitable : ComboBox
    {
        private int _committedIndex = -1;
        private bool _reverting;

        public event CancelEventHandler SelectedIndexChanging;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (_reverting) return;
            if (SelectedIndex < 0)
            {
                _committedIndex = -1;
                return;
            }
            if (SelectedIndex != _committedIndex && SelectedIndexChanging != null)
            {
                var args = new CancelEventArgs();
                SelectedIndexChanging(this, args);
                if (args.Cancel)
                {
                    _reverting = true;
                    SelectedIndex = _committedIndex < Items.Count ? _committedIndex : -1;
                    _reverting = false;
                    return;
                }
            }
            _committedIndex = SelectedIndex;
            base.OnSelectedIndexChanged(e);
        }
    }
}
