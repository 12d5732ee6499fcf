using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;

namespace com.mivenia.video.tools
{
    /// <summary>
    /// Meant to be used in a using block. Construction shows the wait cursor and disables every
    /// enabled control of the form, and Dispose undoes both.
    /// </summary>
    public class Suspender : IDisposable
    {
        /// <summary>
        /// Only controls that were enabled at suspend time are recorded. Controls that were already
        /// disabled therefore stay disabled after Dispose.
        /// </summary>
        private readonly List<Control> _enabledControlsOfForm =
            new List<Control>();

        private readonly Cursor _cursorBefore;
        private static readonly ILog Logger = LogManager.GetLogger(typeof(Suspender));

        /// <summary>
        /// Enable the form that was disabled by the ctor.
        /// </summary>
        private void EnableForm()
        {
            using (LogManager.GetTracer(Logger))
                foreach (var cl in _enabledControlsOfForm)
                    EnableControl(cl, true);
        }

        /// <summary>
        /// Enable/disable a control.
        /// </summary>
        /// <param name="c">Control</param>
        /// <param name="b">Flag if enabled.</param>
        private delegate void EnableControlDelegate(Control c, bool b);
        private static void EnableControl(Control c, bool b)
        {
            using (LogManager.GetTracer(Logger))
            {
                // When called from another thread, the change is posted to the control's UI thread
                // with BeginInvoke, so it may not be applied yet when this returns.
                if (c.InvokeRequired)
                    c.BeginInvoke(new EnableControlDelegate(
                        EnableControl), c, b);
                else
                    c.Enabled = b;
            }
        }

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="form">WinForms form to be disabled.</param>
        /// <returns>Object.</returns>
        public static Suspender ShowSandTimerAndSuspend(Form form)
        {
            using (LogManager.GetTracer(Logger))
            {
                return new Suspender(form);
            }
        }

        private void RecallEnabledControls(Control c)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The recursion continues into children even when the parent is already disabled,
                // so enabled children of a disabled container are still recorded.
                if (c.Enabled)
                {
                    _enabledControlsOfForm.Add(c);
                    EnableControl(c, false);
                }

                // ReSharper disable once LoopCanBeConvertedToQuery
                foreach (Control subc in c.Controls)
                    RecallEnabledControls(subc);
            }
        }

        /// <summary>
        /// Note that form.Enabled = false will not suffice to
        /// be able to see the timer cursor. We remember which
        /// controls were enabled when we disabled the form via
        /// Suspender, and restore this state when execution continues.
        /// </summary>
        /// <param name="form">WinForms form.</param>
        private Suspender(Form form)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The cursor saved here is put back in Dispose before UseWaitCursor is cleared.
                Application.UseWaitCursor = true;
                _cursorBefore = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;

                // ReSharper disable once LoopCanBeConvertedToQuery
                foreach (Control c in form.Controls)
                    RecallEnabledControls(c);
            }
        }

        /// <summary>
        /// Dispose resources.
        /// </summary>
        public void Dispose()
        {
            using (LogManager.GetTracer(Logger))
            {
                EnableForm();
                Cursor.Current = _cursorBefore;
                Application.UseWaitCursor = false;
            }
        }
    }
}
