/*
 * Supplies the progress dialog's title, read from the localized Updating message on each access.
 */
using Intel.SBA.Utils;

namespace Intel.SBA.Common.UI.ViewModels
{
    class ProgressBarDialogViewModel : ViewModelBase
    {
        public string Title
        {
            get
            {
                return LocalizedMessages.GetMessage(MessagesId.Updating);
            }
        }
    }
}
