/*
 * A TextBox whose typed characters are kept in the SecureString Password, while Text only ever
 * holds one PasswordSymbol per character. Each edit to Text runs through OnCoerceText, which uses
 * the selection last recorded by OnSelectionChanged to replay the edit on Password, pushes it to
 * any binding, and returns the masked string. Foreground, Background and FontFamily are coerced to
 * transparent brushes and a fixed font, with the requested values kept in fields. The base box
 * therefore draws nothing visible, and OnRender paints the masked text itself. Copying is
 * cancelled.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Data;
using System.Security;
using System.Resources;

namespace Intel.SBA.Common.UI.CustomControls
{
    public class SecurePasswordBox : TextBox
    {
        /// <summary>
        /// Per-instance lock that OnCoerceText holds while it edits Password.
        /// </summary>
        private object toLock = new object();
        /// <summary>
        /// These three fields hold the values callers set, which coercion swaps out of the real
        /// properties. They start from the base properties' defaults and are read only by OnRender.
        /// </summary>
        private Brush textForeground = (Brush)ForegroundProperty.DefaultMetadata.DefaultValue;
        private Brush background = (Brush)BackgroundProperty.DefaultMetadata.DefaultValue;
        private FontFamily textFont =
            (FontFamily)FontFamilyProperty.DefaultMetadata.DefaultValue;
        /// <summary>
        /// The font the base TextBox actually lays out its invisible text in; OnRender scales the
        /// visible text to its width.
        /// </summary>
        private static FontFamily defaultFont =
            new FontFamily("Courier New");

        /// <summary>
        /// Recorded on every selection change; OnCoerceText treats them as the span an edit
        /// replaced and the position where new characters go.
        /// </summary>
        private int selectionIndex, selectionLength;

        /// <summary>
        /// Updates to the source are Explicit, so the source changes only through the UpdateSource
        /// calls in OnCoerceText. There is no shared default: each box gets its own SecureString in
        /// its constructor.
        /// </summary>
        public static readonly DependencyProperty PasswordProperty =
            DependencyProperty.Register("Password", typeof(SecureString),
            typeof(SecurePasswordBox),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
            { PropertyChangedCallback = OnPasswordChanged, DefaultUpdateSourceTrigger = UpdateSourceTrigger.Explicit });

        /// <summary>
        /// No change callback, so a new symbol only shows after the next edit or Password change.
        /// </summary>
        public static readonly DependencyProperty PasswordSymbolProperty =
            DependencyProperty.Register("PasswordSymbol", typeof(char),
            typeof(SecurePasswordBox),
            new PropertyMetadata('\u25CF'));

        static SecurePasswordBox()
        {
            // Coercing Text is how input reaches Password.
            TextProperty.OverrideMetadata(typeof(SecurePasswordBox),
                new FrameworkPropertyMetadata
                {
                    CoerceValueCallback = OnCoerceText,
                    AffectsRender = true
                });
            // Transparent foreground and background hide the base rendering so that OnRender can
            // draw instead.
            ForegroundProperty.OverrideMetadata(typeof(SecurePasswordBox),
                new FrameworkPropertyMetadata
                {
                    DefaultValue = Brushes.Transparent,
                    CoerceValueCallback = OnCoerceForeground,
                    AffectsRender = true
                });
            BackgroundProperty.OverrideMetadata(typeof(SecurePasswordBox),
                new FrameworkPropertyMetadata
                {
                    DefaultValue = Brushes.Transparent,
                    CoerceValueCallback = OnCoerceBackground,
                    AffectsRender = true
                });
            FontFamilyProperty.OverrideMetadata(typeof(SecurePasswordBox),
                new FrameworkPropertyMetadata
                {
                    DefaultValue = defaultFont,
                    CoerceValueCallback = OnCoerceFont,
                    AffectsRender = true
                });
        }

        public SecurePasswordBox()
        {
            // Each box gets its own SecureString. Setting it runs OnPasswordChanged, which masks
            // Text to its length.
            Password = new SecureString();
            // The copying handler also fires for cut and drag, so none of these can carry the
            // masked text out.
            DataObject.AddCopyingHandler(this, OnCancelCommand);
        }

        private static void OnPasswordChanged(
        DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SecurePasswordBox protectedPasswordBox = d as SecurePasswordBox;
            SecureString newPassword = e.NewValue as SecureString;
            if (protectedPasswordBox != null && newPassword != null)
            {
                // Assigning Text re-enters OnCoerceText with a string of the same length, so
                // nothing is inserted there.
                protectedPasswordBox.Text = new string(protectedPasswordBox.PasswordSymbol, newPassword.Length);
            }
        }

        public SecureString Password
        {
            get
            {
                return (SecureString)GetValue(PasswordProperty);
            }
            set
            {
                SetValue(PasswordProperty, value);
            }
        }

        public char PasswordSymbol
        {
            get
            {
                return (char)GetValue(PasswordSymbolProperty);
            }
            set
            {
                SetValue(PasswordSymbolProperty, value);
            }
        }

        private void OnCancelCommand(
             object sender, DataObjectEventArgs e)
        {
            //  Cancel copy and cut commands since they are not secure.
            e.CancelCommand();
        }

        /// <summary>
        /// Worked example: Password "abcd" with "bc" selected (index 1, length 2) and 'x' typed
        /// gives a proposed "●x●". Removing the selection leaves "ad". insertCount is 3-2=1, so
        /// inputValue[1]='x' goes in at 1, giving "axd", and "●●●" is returned. Only the characters
        /// at selectionIndex onward are read from the input, since the rest are symbols.
        /// </summary>
        private static object OnCoerceText(
             DependencyObject sender, object originalValue)
        {
            SecurePasswordBox protectedPasswordBox = sender as SecurePasswordBox;
            // With no Password to update, the text passes through unmasked.
            if (protectedPasswordBox == null || protectedPasswordBox.Password == null)
            {
                return originalValue;
            }
            string inputValue = originalValue as string;
            lock (protectedPasswordBox.toLock)
            {
                BindingExpression bindingExpression =
                    protectedPasswordBox.GetBindingExpression(PasswordProperty);
                // Measured before Password changes. A same-length edit, such as typing over one
                // selected character, coerces to the same masked string, so WPF would raise no
                // Text change; the manual callback at the end covers that.
                bool lengthIsUnchanged = inputValue != null && inputValue.Length == protectedPasswordBox.Password.Length;
                // The guard stops removal once the selection runs past the end of Password.
                for (int i = 0; i < protectedPasswordBox.selectionLength; i++)
                {
                    if (protectedPasswordBox.Password.Length > protectedPasswordBox.selectionIndex)
                    {
                        protectedPasswordBox.Password.RemoveAt(protectedPasswordBox.selectionIndex);
                    }
                }
                if (string.IsNullOrEmpty(inputValue))
                {
                    // Empty input clears the whole Password.
                    protectedPasswordBox.Password.Clear();
                    if (bindingExpression != null)
                    {
                        // The binding is Explicit, so the source only sees the change through this
                        // call.
                        bindingExpression.UpdateSource();
                    }
                    return originalValue;
                }
                // Any further surplus is removed at the caret, as after Backspace or Delete with
                // no selection; with the caret at the end, from the end.
                while (protectedPasswordBox.Password.Length > inputValue.Length)
                {
                    if (protectedPasswordBox.Password.Length > protectedPasswordBox.CaretIndex)
                    {
                        protectedPasswordBox.Password.RemoveAt(protectedPasswordBox.CaretIndex);
                    }
                    else
                    {
                        protectedPasswordBox.Password.RemoveAt(protectedPasswordBox.Password.Length - 1);
                    }
                }
                int insertCount = inputValue.Length - protectedPasswordBox.Password.Length;
                for (int i = 0; i < insertCount; i++)
                {
                    // Keeps each InsertAt index within 0..Length.
                    if (protectedPasswordBox.Password.Length >= protectedPasswordBox.selectionIndex + i)
                    {
                        protectedPasswordBox.Password.InsertAt(protectedPasswordBox.selectionIndex + i, inputValue[protectedPasswordBox.selectionIndex + i]);
                    }
                }
                if (lengthIsUnchanged)
                {
                    // Invokes the base Text change handling directly, because the coerced value
                    // equals the current one.
                    TextProperty.GetMetadata(protectedPasswordBox).PropertyChangedCallback(
                        protectedPasswordBox,
                        new DependencyPropertyChangedEventArgs(
                            TextProperty, null,
                            new string(protectedPasswordBox.PasswordSymbol,
                                       inputValue.Length)));
                }
                if (bindingExpression != null)
                {
                    bindingExpression.UpdateSource();
                }
            }
            // If nothing remains, the caret is reset and Text is left empty.
            if (protectedPasswordBox.Password.Length == 0) {
                protectedPasswordBox.CaretIndex = 0;
                return "";
            }
            // The input's real characters never stay in Text; only symbols are stored.
            return new string(protectedPasswordBox.PasswordSymbol, inputValue.Length);
        }

        /// <summary>
        /// A null or non-Brush value is passed through. Any other brush is remembered for OnRender
        /// and replaced by Transparent.
        /// </summary>
        private static object OnCoerceForeground(
             DependencyObject sender, object originalValue)
        {
            SecurePasswordBox protectedPasswordBox = sender as SecurePasswordBox;
            Brush brush = originalValue as Brush;
            if (protectedPasswordBox == null || brush == null)
            {
                return originalValue;
            }
            protectedPasswordBox.textForeground = brush;
            return Brushes.Transparent;
        }

        private static object OnCoerceBackground(
             DependencyObject sender, object originalValue)
        {
            SecurePasswordBox protectedPasswordBox = sender as SecurePasswordBox;
            Brush brush = originalValue as Brush;
            if (protectedPasswordBox == null || brush == null)
            {
                return originalValue;
            }
            protectedPasswordBox.background = brush;
            return Brushes.Transparent;
        }

        /// <summary>
        /// Keeps the requested font for OnRender and forces defaultFont, so the base layout and
        /// caret always use one font.
        /// </summary>
        private static object OnCoerceFont(
             DependencyObject sender, object originalValue)
        {
            SecurePasswordBox protectedPasswordBox = sender as SecurePasswordBox;
            FontFamily font = originalValue as FontFamily;
            if (protectedPasswordBox == null || font == null)
            {
                return originalValue;
            }
            protectedPasswordBox.textFont = font;
            return SecurePasswordBox.defaultFont;
        }

        protected override void OnSelectionChanged(
                RoutedEventArgs e)
        {
            base.OnSelectionChanged(e);
            // Read after the base handler runs, so these hold the current selection when the next
            // edit is coerced.
            selectionIndex = SelectionStart;
            selectionLength = SelectionLength;
        }

        /// <summary>
        /// Paints the background and the masked Text in the stored brush and font.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            Typeface defaultTypeface = new Typeface(
                    SecurePasswordBox.defaultFont, this.FontStyle,
                    this.FontWeight, this.FontStretch);
            Typeface textTypeface = new Typeface(
                    textFont, this.FontStyle,
                    this.FontWeight, this.FontStretch);
            FormattedText formattedText =
                new FormattedText(Text,
                    System.Globalization.CultureInfo.CurrentCulture,
                    this.FlowDirection, textTypeface, this.FontSize,
                    textForeground);
            FormattedText defaultFormattedSymbol =
                new FormattedText(Text,
                    System.Globalization.CultureInfo.CurrentCulture,
                    this.FlowDirection, defaultTypeface, this.FontSize,
                    textForeground);

            // Scales the font size so the visible string is as wide as the invisible defaultFont
            // string the caret follows. For example, with size 12, symbols 60 wide in textFont and
            // 48 wide in defaultFont give 12*48/60 = 9.6. Empty text is skipped to avoid dividing
            // by zero.
            if (formattedText.WidthIncludingTrailingWhitespace > 0)
            {
                formattedText.SetFontSize(
                    this.FontSize * defaultFormattedSymbol.WidthIncludingTrailingWhitespace
                        / formattedText.WidthIncludingTrailingWhitespace);
            }
            // Shifts the drawn text so its baseline lines up with that of the invisible text.
            double yOffset = defaultFormattedSymbol.Baseline -
                    formattedText.Baseline;
            // The stored background is painted here, because the real Background is coerced to
            // Transparent.
            drawingContext.DrawRectangle(background, null,
                new Rect(this.RenderSize));
            Point renderPoint =
                new Point(this.Padding.Left + this.BorderThickness.Left + 2,
                          this.Padding.Top + this.BorderThickness.Top + yOffset);
            // Clipping keeps long text from drawing outside the control.
            drawingContext.PushClip(new RectangleGeometry(new Rect(this.RenderSize)));
            drawingContext.DrawText(formattedText, renderPoint);
            drawingContext.Pop();
        }
    }
}
