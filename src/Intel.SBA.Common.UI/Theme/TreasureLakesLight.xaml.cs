/*
 * Supplies the light theme's accent color to XAML in the same way as the dark theme. Each channel
 * extension sets a static byte: first its default (8, 96, 168), then the saved accent channel when
 * running inside the named executable with a settings load that reports no reset. The two color
 * extensions build an opaque color and a 153-alpha color from those statics. They return zeros for
 * any channel not yet resolved.
 */
namespace Intel.SBA.Common.UI.Theme
{
    using System.Windows;
    using Intel.SBA.Common.UI.Contracts;

    [Theme]
    internal partial class TreasureLakesLight : ResourceDictionary
    {
        public TreasureLakesLight()
        {
            InitializeComponent();
        }
    }

    public class LightRExtension : System.Windows.Markup.MarkupExtension
    {
        /// <summary>
        /// Shared with LightColorExtension and LightColorAlphaExtension. It holds whatever the most
        /// recent ProvideValue call stored.
        /// </summary>
        public static byte R { get; set; }

        public override object ProvideValue(System.IServiceProvider serviceProvider)
        {
            // The default is written first, so every failure path below still returns it.
            R = 8;
            try
            {
                // Only this host process consults saved settings, and the comparison ignores case.
                // Other processes always get 8.
                if (System.Windows.Forms.Application.ExecutablePath.EndsWith("intelsmallbusinessadvantage.exe", System.StringComparison.OrdinalIgnoreCase))
                {
                    var data =
                        Intel.SBA.Common.Configuration.UiSettingsData.Load(out var reset);
                    // The saved red channel replaces the default only when the load did not reset
                    // and an accent color exists.
                    if (!reset && data.AccentColor != null)
                    {
                        R = data.AccentColor.R;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The error is logged and the default returned; the static is not left
                // half-updated.
                Intel.SBA.Utils.SbaLogger.Instance.Error(ex);
            }

            return R;
        }
    }
    public class LightGExtension : System.Windows.Markup.MarkupExtension
    {
        public static byte G { get; set; }

        public override object ProvideValue(System.IServiceProvider serviceProvider)
        {
            // Same sequence as LightRExtension; green falls back to 96.
            G = 96;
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
    public class LightBExtension : System.Windows.Markup.MarkupExtension
    {
        public static byte B { get; set; }
        
        public override object ProvideValue(System.IServiceProvider serviceProvider)
        {
            // Same sequence as LightRExtension; blue falls back to 168.
            B = 168;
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

    public class LightColorExtension : System.Windows.Markup.MarkupExtension
    {
        public override object ProvideValue(System.IServiceProvider serviceProvider)
        {
            // Opaque color from the three statics, e.g. (255, 8, 96, 168) when no saved accent
            // applies.
            return new System.Windows.Media.Color
            {
                A = 255,
                R = LightRExtension.R,
                G = LightGExtension.G,
                B = LightBExtension.B
            };
        }
    }
    public class LightColorAlphaExtension : System.Windows.Markup.MarkupExtension
    {
        public override object ProvideValue(System.IServiceProvider serviceProvider)
        {
            // Same channels at alpha 153, i.e. 153/255 = 60% opacity.
            return new System.Windows.Media.Color
            {
                A = 153,
                R = LightRExtension.R,
                G = LightGExtension.G,
                B = LightBExtension.B
            };
        }
    }
}
