/*
 * Supplies the dark theme's accent color to XAML. Three extensions each resolve one channel byte
 * and store it in a static property. Each starts from a built-in default and swaps in the saved
 * accent color's channel only inside the named executable, and only when settings load without a
 * reset. Two further extensions combine the stored channels into an opaque color and a 60% opaque
 * one. They read whatever the statics hold, so the channel extensions must be evaluated first.
 */
namespace Intel.SBA.Common.UI.Theme
{
    using System.Windows;
    using Intel.SBA.Common.UI.Contracts;

    [Theme]
    internal partial class TreasureLakesDark : ResourceDictionary
    {
        public TreasureLakesDark()
        {
            InitializeComponent();
        }
    }

    public class DarkRExtension : System.Windows.Markup.MarkupExtension
    {
        /// <summary>
        /// Read by DarkColorExtension and DarkColorAlphaExtension. Every ProvideValue call
        /// overwrites it, so the latest evaluation wins.
        /// </summary>
        public static byte R { get; set; }

        public override object ProvideValue(System.IServiceProvider serviceProvider)
        {
            // Reset on every call, so a skipped or failed lookup never keeps an earlier accent
            // value.
            R = 245;
            try
            {
                // Case-insensitive suffix match on the host process path. In any other process the
                // default stays.
                if (System.Windows.Forms.Application.ExecutablePath.EndsWith("intelsmallbusinessadvantage.exe", System.StringComparison.OrdinalIgnoreCase))
                {
                    var data =
                        Intel.SBA.Common.Configuration.UiSettingsData.Load(out var reset);
                    // A reset load or a null accent color keeps the default. Settings are loaded
                    // again on each call.
                    if (!reset && data.AccentColor != null)
                    {
                        R = data.AccentColor.R;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any failure keeps the default, because the assignment is the last step in the
                // try block.
                Intel.SBA.Utils.SbaLogger.Instance.Error(ex);
            }

            return R;
        }
    }
    public class DarkGExtension : System.Windows.Markup.MarkupExtension
    {
        public static byte G { get; set; }

        /// <summary>
        /// Same lookup as DarkRExtension, for the green channel with a default of 191.
        /// </summary>
        public override object ProvideValue(System.IServiceProvider serviceProvider)
        {
            G = 191;
            try
            {
                if (System.Windows.Forms.Application.ExecutablePath.EndsWith("intelsmallbusinessadvantage.exe", System.StringComparison.OrdinalIgnoreCase))
                {
                    var data =
                        Intel.SBA.Common.Configuration.UiSettingsData.Load(out var reset);
                    if (!reset && data.AccentColor != null)
                    {
                        G = data.AccentColor.G;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Intel.SBA.Utils.SbaLogger.Instance.Error(ex);
            }

            return G;
        }
    }
    public class DarkBExtension : System.Windows.Markup.MarkupExtension
    {
        public static byte B { get; set; }

        /// <summary>
        /// Same lookup as DarkRExtension, for the blue channel with a default of 39.
        /// </summary>
        public override object ProvideValue(System.IServiceProvider serviceProvider)
        {
            B = 39;
            try
            {
                if (System.Windows.Forms.Application.ExecutablePath.EndsWith("intelsmallbusinessadvantage.exe", System.StringComparison.OrdinalIgnoreCase))
                {
                    var data =
                        Intel.SBA.Common.Configuration.UiSettingsData.Load(out var reset);
                    if (!reset && data.AccentColor != null)
                    {
                        B = data.AccentColor.B;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Intel.SBA.Utils.SbaLogger.Instance.Error(ex);
            }

            return B;
        }
    }
    public class DarkColorExtension : System.Windows.Markup.MarkupExtension
    {
        public override object ProvideValue(System.IServiceProvider serviceProvider)
        {
            // Uses the statics as they stand. If no channel extension has run and nothing has set
            // them, each holds 0 and this gives opaque black.
            return new System.Windows.Media.Color
            {
                A = 255,
                R = DarkRExtension.R,
                G = DarkGExtension.G,
                B = DarkBExtension.B
            };
        }
    }
    public class DarkColorAlphaExtension : System.Windows.Markup.MarkupExtension
    {
        public override object ProvideValue(System.IServiceProvider serviceProvider)
        {
            // Alpha 153 of 255 is 60% opacity, with the same channels as DarkColorExtension.
            return new System.Windows.Media.Color
            {
                A = 153,
                R = DarkRExtension.R,
                G = DarkGExtension.G,
                B = DarkBExtension.B
            };
        }
    }
}
