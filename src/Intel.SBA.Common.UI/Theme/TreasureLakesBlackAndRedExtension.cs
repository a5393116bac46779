/*
 * XAML markup extensions for one colour. The R, G and B extensions each store a fixed byte in a
 * static property and return it. The two colour extensions build a Color from those statics but
 * never set them. So they give zero channels unless the three component extensions have already
 * run in the process.
 */
using System;
using System.Windows.Media;

namespace Intel.SBA.Common.UI.Theme
{
    public class BlackAndRedRExtension : System.Windows.Markup.MarkupExtension
    {
        public static byte R { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            R = 150;
            return R;
        }
    }

    public class BlackAndRedGExtension : System.Windows.Markup.MarkupExtension
    {
        public static byte G { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            G = 30;
            return G;
        }
    }

    public class BlackAndRedBExtension : System.Windows.Markup.MarkupExtension
    {
        public static byte B { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            B = 31;
            return B;
        }
    }

    public class BlackAndRedColorExtension : System.Windows.Markup.MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // An opaque colour. Once the three components have run, this is A 255, R 150, G 30, B
            // 31.
            return new Color { A = 255,
                               R = BlackAndRedRExtension.R,
                               G = BlackAndRedGExtension.G,
                               B = BlackAndRedBExtension.B };
        }
    }

    public class BlackAndRedColorAlphaExtension : System.Windows.Markup.MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Alpha 153 is 153/255 = 60% opacity over the same red, green and blue channels.
            return new Color
            {
                A = 153,
                R = BlackAndRedRExtension.R,
                G = BlackAndRedGExtension.G,
                B = BlackAndRedBExtension.B
            };
        }
    }
}
