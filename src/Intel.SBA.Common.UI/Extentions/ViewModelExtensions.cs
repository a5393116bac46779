using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Reflection;
using System;

namespace Intel.SBA.Common.UI.Extentions
{
    public static class ViewModelExtensions
    {
        public static BitmapImage SetBitmap(
            this Assembly assembly, string resourcePath)
        {
            // Builds a pack-style relative URI. For example, "Images/a.png" becomes "/<assembly
            // short name>;component/Images/a.png".
            string FilePath = string.Format("/{0};component/{1}", assembly.GetName().Name, resourcePath);
            return new BitmapImage(new Uri(FilePath, UriKind.Relative));
        }
    }
}
