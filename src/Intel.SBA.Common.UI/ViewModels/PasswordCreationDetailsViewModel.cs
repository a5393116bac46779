/*
 * Supplies the text of the password creation notice, formatted with the product name. Its OK
 * command closes the window passed as the parameter with a positive dialog result.
 */
using Intel.SBA.Common.UI.Properties;
using System.Windows;
using System.Windows.Input;

namespace Intel.SBA.Common.UI.ViewModels
{
    class PasswordCreationDetailsViewModel : ViewModelBase
    {
        #region Public Members

        public string PasswordCreationDescription
        {
            get { return string.Format(Resources.PasswordCreationDetailsViewModel_PasswordCreationDescription, ProductName); }
        }


        public ICommand OkCommand
        {
            get
            {
                // Without a window parameter the command does nothing.
                return new RelayCommand<Window>(param =>
                {
                    if (param != null)
                    {
                        param.DialogResult = true;
                        param.Close();
                    }
                });
            }
        }

        #endregion Public Members
    }
}
