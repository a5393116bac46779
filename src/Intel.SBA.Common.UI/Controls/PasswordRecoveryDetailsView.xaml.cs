/*
 * Code-behind for a password-recovery form that copies the text of two password boxes into a
 * PasswordRecoveryDetailsViewModel taken from DataContext. It also toggles a caps-lock warning
 * beside each of five inputs, each with its own warning element. Every input has three handlers:
 * KeyDown and GotFocus set its warning Visible or Hidden from Console.CapsLock, and LostFocus
 * hides it. The handlers share no state and read the keyboard toggle afresh each time.
 */
using Intel.SBA.Common.UI.ViewModels;
using System.ComponentModel;
using System.Windows.Controls;
using System;
using System.Windows;
using System.Windows.Input;

namespace Intel.SBA.Common.UI.Controls
{
    [DesignTimeVisible(false)]
    public partial class PasswordRecoveryDetailsView : UserControl
    {

        #region Constructor

        public PasswordRecoveryDetailsView()
        {
            InitializeComponent();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// PasswordBox.Password is not a dependency property, so it cannot be bound and is copied
        /// into the view model by hand, after each change of the box's text.
        /// </summary>
        private void PasswordChanged(object sender, TextChangedEventArgs e)
        {
            // This is a direct cast, so a DataContext of another type throws InvalidCastException.
            // A null DataContext passes the cast and the check below skips the copy.
            PasswordRecoveryDetailsViewModel vm = (PasswordRecoveryDetailsViewModel)this.DataContext;
            if (vm != null)
            {
                vm.Password = Password.Password;
            }
        }
        /// <summary>
        /// Same copy as PasswordChanged, for the confirmation box into PasswordConfirm.
        /// </summary>
        private void PasswordConfirmChanged(object sender, TextChangedEventArgs e)
        {
            PasswordRecoveryDetailsViewModel vm = (PasswordRecoveryDetailsViewModel)this.DataContext;
            if (vm != null)
            {
                vm.PasswordConfirm = PasswordConfirm.Password;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Refreshes the caps-lock warning on every key press.
        /// </summary>
        private void Password_KeyDown(object sender, KeyEventArgs e)
        {
            // The toggle state is re-read on every key press rather than cached, so the warning
            // tracks changes made while typing.
            if (Console.CapsLock)
            {
                capslockOnPasswordtWarning.Visibility = Visibility.Visible;
            }
            else
            {
                // Hidden rather than Collapsed keeps the warning's layout space, so showing or
                // hiding it does not move the rest of the form.
                capslockOnPasswordtWarning.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// The check is repeated on focus because Caps Lock may have been switched while another
        /// control had focus, before any key reaches this box.
        /// </summary>
        private void Password_GotFocus(object sender, RoutedEventArgs e)
        {
            if (Console.CapsLock)
            {
                capslockOnPasswordtWarning.Visibility = Visibility.Visible;
            }
            else
            {
                capslockOnPasswordtWarning.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Leaving the box always hides its warning, whatever the Caps Lock state.
        /// </summary>
        private void Password_LostFocus(object sender, RoutedEventArgs e)
        {
            capslockOnPasswordtWarning.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Same pattern as the Password handlers, applied to capslockOnConfirmtWarning.
        /// </summary>
        private void PasswordConfirm_KeyDown(object sender, KeyEventArgs e)
        {
            if (Console.CapsLock)
            {
                capslockOnConfirmtWarning.Visibility = Visibility.Visible;
            }
            else
            {
                capslockOnConfirmtWarning.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Hides the confirmation warning when focus leaves, regardless of Caps Lock.
        /// </summary>
        private void PasswordConfirm_LostFocus(object sender, RoutedEventArgs e)
        {
            capslockOnConfirmtWarning.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Sets the initial warning state when the confirmation box gains focus.
        /// </summary>
        private void PasswordConfirm_GotFocus(object sender, RoutedEventArgs e)
        {
            if (Console.CapsLock)
            {
                capslockOnConfirmtWarning.Visibility = Visibility.Visible;
            }
            else
            {
                capslockOnConfirmtWarning.Visibility = Visibility.Hidden;
            }
        }
        #endregion

        /// <summary>
        /// Each remediation answer repeats the KeyDown, GotFocus and LostFocus trio with its own
        /// warning element; a new answer field needs all three handlers and its own warning.
        /// </summary>
        private void RemediationAnswerOne_KeyDown(object sender, KeyEventArgs e)
        {
            if (Console.CapsLock)
            {
                capslockOnAnswerOneWarning.Visibility = Visibility.Visible;
            }
            else
            {
                capslockOnAnswerOneWarning.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Sets the first answer's warning on entry.
        /// </summary>
        private void RemediationAnswerOne_GotFocus(object sender, RoutedEventArgs e)
        {
            if (Console.CapsLock)
            {
                capslockOnAnswerOneWarning.Visibility = Visibility.Visible;
            }
            else
            {
                capslockOnAnswerOneWarning.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Hides the first answer's warning on exit.
        /// </summary>
        private void RemediationAnswerOne_LostFocus(object sender, RoutedEventArgs e)
        {
            capslockOnAnswerOneWarning.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Same check for the second answer, using capslockOnAnswerTwoWarning.
        /// </summary>
        private void RemediationAnswerTwo_KeyDown(object sender, KeyEventArgs e)
        {
            if (Console.CapsLock)
            {
                capslockOnAnswerTwoWarning.Visibility = Visibility.Visible;
            }
            else
            {
                capslockOnAnswerTwoWarning.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Sets the second answer's warning on entry.
        /// </summary>
        private void RemediationAnswerTwo_GotFocus(object sender, RoutedEventArgs e)
        {
            if (Console.CapsLock)
            {
                capslockOnAnswerTwoWarning.Visibility = Visibility.Visible;
            }
            else
            {
                capslockOnAnswerTwoWarning.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Hides the second answer's warning on exit.
        /// </summary>
        private void RemediationAnswerTwo_LostFocus(object sender, RoutedEventArgs e)
        {
            capslockOnAnswerTwoWarning.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Hides the third answer's warning on exit.
        /// </summary>
        private void RemediationAnswerThree_LostFocus(object sender, RoutedEventArgs e)
        {
            capslockOnAnswerThreeWarning.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Sets the third answer's warning on entry.
        /// </summary>
        private void RemediationAnswerThree_GotFocus(object sender, RoutedEventArgs e)
        {
            if (Console.CapsLock)
            {
                capslockOnAnswerThreeWarning.Visibility = Visibility.Visible;
            }
            else
            {
                capslockOnAnswerThreeWarning.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Updates the third answer's warning on each key press.
        /// </summary>
        private void RemediationAnswerThree_KeyDown(object sender, KeyEventArgs e)
        {
            if (Console.CapsLock)
            {
                capslockOnAnswerThreeWarning.Visibility = Visibility.Visible;
            }
            else
            {
                capslockOnAnswerThreeWarning.Visibility = Visibility.Hidden;
            }
        }
    }
}
