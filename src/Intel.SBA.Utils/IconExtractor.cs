/*
 * Loads an executable or DLL as a data file and picks its largest icon resource, returning it as a
 * System.Drawing Icon or a WPF BitmapImage. The constructor loads the module and enumerates every
 * RT_ICON resource name into a list through the HandleEnum callback. GetBestResIcon later walks
 * that list, finds and sizes each resource against the still-loaded module, keeps the biggest and
 * caches it. The module handle stays open until Dispose frees it, so icon lookup has to happen
 * before Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Media.Imaging;

namespace Intel.SBA.Utils
{
    public class IconExtractor : IDisposable
    {
        //Dll loading constants (copied from winbase.h)
        const uint DONT_RESOLVE_DLL_REFERENCES = 0x00000001;
        const uint LOAD_IGNORE_CODE_AUTHZ_LEVEL = 0x00000010;
        const uint LOAD_LIBRARY_AS_DATAFILE = 0x00000002;
        const uint LOAD_LIBRARY_AS_DATAFILE_EXCLUSIVE = 0x00000040;
        const uint LOAD_LIBRARY_AS_IMAGE_RESOURCE = 0x00000020;
        const uint LOAD_WITH_ALTERED_SEARCH_PATH = 0x00000008;
        //Resource type IDs from winuser.h
        const uint RT_CURSOR = 0x00000001;
        const uint RT_BITMAP = 0x00000002;
        const uint RT_ICON = 0x00000003; //from winuser.h
        const uint RT_MENU = 0x00000004;
        const uint RT_DIALOG = 0x00000005;
        const uint RT_STRING = 0x00000006;
        const uint RT_FONTDIR = 0x00000007;
        const uint RT_FONT = 0x00000008;
        const uint RT_ACCELERATOR = 0x00000009;
        const uint RT_RCDATA = 0x0000000A;
        const uint RT_MESSAGETABLE = 0x0000000B;
        const uint LR_DEFAULTCOLOR = 0x00000000;
        const uint LR_DEFAULTSIZE = 0x00000040;
        const uint LR_MONOCHROME = 0x00000001;
        const uint LR_SHARED = 0x00008000;

        //Delegate declaration for EnumResourceNames.
        private delegate bool EnumResNameProcDelegate(IntPtr hModule, IntPtr lpszType, IntPtr lpszName, IntPtr lParam);

        /// <summary>
        /// Dll imports from the windows api.  These are declared seperately so that EnumResourceNames may accept
        /// an integer for a resource ID or a string.
        /// </summary>
        /// 
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hFile, uint dwFlags);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool FreeLibrary(IntPtr hModule);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr FindResource(IntPtr hModule, IntPtr lpName, IntPtr lpType);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr FindResource(IntPtr hModule, int lpName, int lpType);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr FindResource(IntPtr hModule, int lpName, string lpType);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr FindResource(IntPtr hModule, string lpName, int lpType);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr FindResource(IntPtr hModule, string lpName, string lpType);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr LoadResource(IntPtr hModule, IntPtr hResInfo);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr LockResource(IntPtr hResData);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool EnumResourceNames(IntPtr hModule, string lpszType,
           EnumResNameProcDelegate lpEnumFunc, IntPtr lParam);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool EnumResourceNames(IntPtr hModule, int dwID,
           EnumResNameProcDelegate lpEnumFunc, IntPtr lParam);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "EnumResourceNamesW", SetLastError = true)]
        static extern bool EnumResourceNamesWithID(IntPtr hModule, uint lpszType,
           EnumResNameProcDelegate lpEnumFunc, IntPtr lParam);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern uint SizeofResource(IntPtr hModule, IntPtr hResInfo);

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr CreateIconFromResource(byte[] presbits, uint
           dwResSize, bool fIcon, uint dwVer);

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr CreateIconFromResourceEx(byte[] pbIconBits,
           uint cbIconBits, bool fIcon, uint dwVersion, int
           cxDesired, int cyDesired, uint uFlags);

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool DestroyIcon(IntPtr hIcon);

        private string fileName = "";
        /// <summary>
        /// Handle from LoadLibraryEx; FindResource, SizeofResource and LoadResource in
        /// GetBestResIcon all read through it.
        /// </summary>
        private IntPtr moduleHandle;
        private bool enumResult;
        /// <summary>
        /// Filled by HandleEnum during the constructor's enumeration, in the order Windows reports
        /// the names.
        /// </summary>
        private List<IntPtr> resourceNamesList = new List<IntPtr>();
        /// <summary>
        /// Cached result of GetBestResIcon, null until a first icon is built.
        /// </summary>
        private Icon bestResIcon;

        public IconExtractor(string filePath)
        {
            fileName = filePath;
            // LOAD_LIBRARY_AS_DATAFILE maps the file for reading resources without running its
            // code. The enumeration that follows runs synchronously, so resourceNamesList is
            // complete when the constructor returns.
            moduleHandle = LoadLibraryEx(fileName, IntPtr.Zero, LOAD_LIBRARY_AS_DATAFILE); //load the dll.
            //get all icons
            enumResult = EnumResourceNamesWithID(moduleHandle, RT_ICON,
               new EnumResNameProcDelegate(this.HandleEnum), IntPtr.Zero);
            bestResIcon = null;
        }

        //This method tries to find the high res icon
        public Icon GetBestResIcon()
        {
            // Once an icon is cached, every later call returns it without touching the resources
            // again.
            if (bestResIcon != null)
            {
                return bestResIcon;
            }

            // Because this starts at 0, a resource must have a nonzero size to be picked.
            uint max_size = 0;
            foreach (IntPtr tempName in resourceNamesList)
            {
                // Names are treated as positive integer IDs. The first name that is not positive
                // makes the whole call return null, and a later call then returns whatever icon
                // was cached before that point, if any.
                if (tempName.ToInt32() > 0)
                {
                    IntPtr hResource = FindResource(moduleHandle, tempName, (IntPtr)RT_ICON); //find the resource

                    uint tempSize = SizeofResource(moduleHandle, hResource); //get the size of the resource
                    // Example: sizes 1000, 500 and 4000, in that order, build an icon from the
                    // first and skip the second. The third then builds a new icon and destroys the
                    // first icon's handle.
                    if (tempSize > max_size) //if the resource is the biggest found to date, then store it.
                    {
                        max_size = tempSize;
                        IntPtr loadedResource = LoadResource(moduleHandle, hResource); //load the resource
                        IntPtr pLockedResource = LockResource(loadedResource);
                        byte[] resourceData = new byte[tempSize];
                        // Copies the locked resource bytes into a managed array, since
                        // CreateIconFromResourceEx takes a byte array together with its length.
                        Marshal.Copy(pLockedResource, resourceData, 0, (int)tempSize);
                        // The requested size is assembled from bytes 4 to 7 of the resource data,
                        // capped at 256 just below, and passed as both width and height.
                        int reqWidth = resourceData[4] | resourceData[5] << 16 | resourceData[6] << 8 | resourceData[7];
                        //16, 20, 24 or 32 or PNG for vista.  else resize the PNG.
                        if (reqWidth > 256)
                        {
                            //trim the requested size to 256 - icons over 256px are PNG encoded.
                            reqWidth = 256;
                        }

                        //create the icon with the size
                        IntPtr iconFromResource = CreateIconFromResourceEx(resourceData, tempSize, true, 0x00030000, reqWidth, reqWidth, LR_DEFAULTCOLOR);
                        // FromHandle does not own its handle, so a smaller icon found before is
                        // destroyed here.
                        if (bestResIcon != null)
                        {
                            DestroyIcon(bestResIcon.Handle);
                        }
                        bestResIcon = Icon.FromHandle(iconFromResource);

                    }
                }
                else
                {
                    return null; //fail - the icon is an app's internal ID num.
                }
            }

            return bestResIcon;
        }

        /// <summary>
        /// Enumeration callback: records each resource name and returns true so EnumResourceNames
        /// goes on through all of them.
        /// </summary>
        public bool HandleEnum(IntPtr hModule, IntPtr lpszType, IntPtr lpszName, IntPtr lParam)
        {
            resourceNamesList.Add(lpszName);
            return true;
        }

        //convert an icon to a BitmapImage
        public BitmapImage GetBestResIconImage()
        {
            // Reuses the cached icon, so repeated calls do not reload resources, but each call
            // creates a new BitmapImage.
            Icon icon = GetBestResIcon();
            if (icon == null)
            {
                return null;
            }

            // The temporary bitmap is disposed after conversion; the PNG copy made by
            // ConvertToBitmapImage does not depend on it.
            using (Bitmap bitmap = icon.ToBitmap())
            {
                return ConvertToBitmapImage(bitmap);
            }
        }

        public static BitmapImage ConvertToBitmapImage(Bitmap bitmap)
        {
            if (bitmap == null)
            {
                return null;
            }

            BitmapImage bitmapImage = new BitmapImage();

            using (MemoryStream memory = new MemoryStream())
            {
                // Round-trips through an in-memory PNG so WPF can decode the GDI+ bitmap.
                bitmap.Save(memory, ImageFormat.Png);
                memory.Position = 0;
                memory.Seek(0, System.IO.SeekOrigin.Begin);
                bitmapImage.BeginInit();
                // OnLoad makes EndInit read the whole stream into the image, which lets the
                // MemoryStream be disposed when the using block ends.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.UriSource = null;
                bitmapImage.StreamSource = memory;
                bitmapImage.EndInit();
            }

            return bitmapImage;
        }

        public string GetFileName()
        {
            return fileName;
        }

        /// <summary>
        /// Releases the module loaded by the constructor, after which resource lookups through
        /// moduleHandle no longer work.
        /// </summary>
        public void Dispose()
        {
            FreeLibrary(moduleHandle); //release handle to exe/dll
            GC.SuppressFinalize(this);
        }

        ~IconExtractor()
        {
        }
    }
}
