using System;
using System.Windows;

namespace Intel.SBA.Common.UI.Controls
{
    /// <summary>
    /// Shows a progress bar while work runs on the UI thread: once the dialog is drawn, the work is
    /// called with the target window, and then the dialog closes.
    /// </summary>
    public partial class ProgressBarDialogView : Window
    {
        private readonly Action<Window> _work;
        private readonly Window _target;

        public ProgressBarDialogView(Action<Window> work, Window target)
        {
            InitializeComponent();
            _work = work;
            _target = target;
        }

        private void OnContentRendered(object sender, EventArgs e)
        {
            // Queued, so the first frame of the dialog is on screen before the work blocks the
            // thread.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                _work(_target);
                Close();
            }));
        }
    }
}
