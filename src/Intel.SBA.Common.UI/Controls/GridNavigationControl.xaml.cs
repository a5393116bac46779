/*
 * Pages through NumElements items, nine to a page, with a zero-based CurrentPageNumber dependency
 * property. Button handlers only set or step CurrentPageNumber, and its coerce callback clamps
 * each value into 0..LastPageValue, so stepping past either end leaves the page where it is. When
 * either dependency property changes, one shared callback re-clamps the page if the count changed.
 * It then raises PropertyChanged for the derived read-only properties, which are plain getters
 * that bindings would not otherwise re-read. Numbered buttons show pages in groups of three, with
 * one-based labels.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;


namespace Intel.SBA.Common.UI.Controls
{
    /// <summary>
    /// Interaction logic for GridNavigationControl.xaml
    /// </summary>
    public partial class GridNavigationControl : UserControl, INotifyPropertyChanged
    {
        #region Private Data Members
        #endregion

        #region Public Data Members
        /// <summary>
        /// Items per page; only LastPageValue uses it, and the numbered buttons group pages by
        /// three whatever this value is.
        /// </summary>
        private static int NUM_PER_PAGE = 9;
        #endregion

        #region Constructors, Destructors
        public GridNavigationControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Event Handlers

        private void NextButtonClick(Object sender, RoutedEventArgs e)
        {
            // No bound check here: CoercePageValue caps the result at LastPageValue, so Next on
            // the last page changes nothing.
            ++CurrentPageNumber;

        }

        private void StartButtonClick(Object sender, RoutedEventArgs e)
        {
            CurrentPageNumber = 0;
        }

        private void EndButtonClick(Object sender, RoutedEventArgs e)
        {
            // LastPageValue is computed from NumElements at the moment of the click.
            CurrentPageNumber = LastPageValue;
        }

        private void PrevButtonClick(Object sender, RoutedEventArgs e)
        {
            // A result of -1 is coerced back to 0.
            --CurrentPageNumber;
        }

        #endregion

        #region Private Methods
        #endregion

        #region Properties
        public bool IsNotLastPage
        {
            get
            {
                return (CurrentPageNumber != LastPageValue);
            }
        }

        public bool IsNotFirstPage
        {
            get
            {
                return (CurrentPageNumber != 0);
            }
        }

        public int LastPageValue
        {
            get
            {
                // Integer division gives the last zero-based page: 20 items gives 19 / 9 = 2, so
                // pages 0..2, and 9 items gives 0. With 0 items, C# truncates -1 / 9 toward zero,
                // so the result is still 0.
                return (NumElements - 1) / NUM_PER_PAGE;
            }
        }

        public Object ConvertButtonEnabled(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            return (CurrentPageNumber != LastPageValue);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        public static readonly DependencyProperty CurrentPageNumberProperty =
           DependencyProperty.Register("CurrentPageNumber", typeof(int), typeof(GridNavigationControl),
           new PropertyMetadata(0, PropAffectingNavStatusChanged, CoercePageValue));
        /// <summary>
        /// Runs on every set of CurrentPageNumber and on each CoerceValue call; with 20 items, 5
        /// becomes 2 and -1 becomes 0.
        /// </summary>
        private static Object CoercePageValue(DependencyObject d, Object basevalue)
        {
            int val = (int)basevalue;
            if (val < 0)
                return 0;
            GridNavigationControl page = (GridNavigationControl)d;
            if (val > page.LastPageValue)
                return page.LastPageValue;
            else
                return val;
        }

        public int CurrentPageNumber
        {
            get { return (int)GetValue(CurrentPageNumberProperty); }
            set { SetValue(CurrentPageNumberProperty, value); }
        }

        public static readonly DependencyProperty NumElementsProperty =
            DependencyProperty.Register("NumElements", typeof(int), typeof(GridNavigationControl),
            new PropertyMetadata(0, PropAffectingNavStatusChanged));

        public int NumElements
        {
            get { return (int)GetValue(NumElementsProperty); }
            set { SetValue(NumElementsProperty, value); }
        }

        private static void PropAffectingNavStatusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridNavigationControl _this = d as GridNavigationControl;
            if (_this != null)
            {
                // A new element count moves the last page, so the current page is clamped again.
                if (e.Property == NumElementsProperty)
                    _this.CoerceValue(CurrentPageNumberProperty);
                // These names are announced by hand because the derived properties are not
                // dependency properties; a new derived property needs its name added to this list.
                if (_this.PropertyChanged != null)
                {
                    _this.PropertyChanged(_this, new PropertyChangedEventArgs("IsNotLastPage"));
                    _this.PropertyChanged(_this, new PropertyChangedEventArgs("IsNotFirstPage"));
                    _this.PropertyChanged(_this, new PropertyChangedEventArgs("FirstButtonNum"));
                    _this.PropertyChanged(_this, new PropertyChangedEventArgs("SecondButtonNum"));
                    _this.PropertyChanged(_this, new PropertyChangedEventArgs("ThirdButtonNum"));
                    _this.PropertyChanged(_this, new PropertyChangedEventArgs("CanNavFirst"));
                    _this.PropertyChanged(_this, new PropertyChangedEventArgs("CanNavSecond"));
                    _this.PropertyChanged(_this, new PropertyChangedEventArgs("CanNavThird"));
                }
            }
        }
        [DefaultValue("1")]
        public String FirstButtonNum
        {
            get
            {
                // Rounds the page down to a multiple of three and adds one for a one-based label:
                // page 4 gives 4 / 3 * 3 + 1 = 4, so the buttons read 4, 5 and 6.
                return  ((CurrentPageNumber / 3) * 3 + 1).ToString();
            }
        }

        [DefaultValue("2")]
        public String SecondButtonNum
        {
            get
            {
                return ((CurrentPageNumber / 3) * 3 + 2).ToString();
            }
        }

        [DefaultValue("3")]
        public String ThirdButtonNum
        {
            get
            {
                return ((CurrentPageNumber / 3) * 3 + 3).ToString();
            }
        }

        private Boolean CanButtonNav(string buttonText)
        {
            // Turns a one-based label back into a page index; int.Parse throws on text that is not
            // a number. Label 6 with LastPageValue 4 gives 5 <= 4, false.
            int button_num = int.Parse(buttonText) - 1;
            return (button_num <= LastPageValue);
        }
        public Boolean CanNavFirst
        {
            get { return CanButtonNav(FirstButtonNum); }
        }
        public Boolean CanNavSecond
        {
            get { return CanButtonNav(SecondButtonNum); }
        }
        public Boolean CanNavThird
        {
            get { return CanButtonNav(ThirdButtonNum); }
        }

        private void NumNavButtonClick(Object sender, RoutedEventArgs e)
        {
            // A sender that is not a Button, or Content that is not a string, falls back to label
            // "1", which is page 0.
            Button button = sender as Button;
            string buttonText = null;
            if(button == null)
                buttonText = "1";
            else
                buttonText = button.Content as string;
            if (buttonText == null)
                buttonText = "1";
            int buttonNum = int.Parse(buttonText);

            // Labels are one-based and pages zero-based; an index past the last page is clamped by
            // CoercePageValue.
            CurrentPageNumber = buttonNum - 1;

        }


    }
}
