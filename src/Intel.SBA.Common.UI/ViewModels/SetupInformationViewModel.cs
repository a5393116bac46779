/*
 * Holds setup instruction text for binding and raises a change notification whenever the text is
 * replaced.
 */
using System;


namespace Intel.SBA.Common.UI.ViewModels
{
    public class SetupInformationViewModel : ViewModelBase
    {
        private String _instructions;
        public String Instructions
        {
            get
            {
                return _instructions;
            }
            set
            {
                _instructions = value;
                NotifyPropertyChanged("Instructions");
            }
        }
    }
}
