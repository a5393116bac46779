/*
 * Runs an unattended customization install: verifies Install.cab from the application's startup
 * folder and unpacks it into a GUID-named temp folder, installs the product silently if its
 * Windows service is absent, stops the service and client processes, copies theme and image files
 * into the product's ProgramData folders, imports registry files and root certificates, then
 * restarts the service and the minimized desktop client. Install drives these steps in a fixed
 * order and reports each one through ProgressUpdate. The temp-folder fields are filled by
 * CreateTempFolder and ExtractInstallFiles and read by the later steps, so those two must run
 * first. Any exception stops the sequence, is reported as Error messages and ends in
 * CompletedWithError instead of CompletedSuccessful, and the temp folder is deleted in either
 * case. Image files and newly created image folders are recorded under an uninstall registry key
 * so they can be removed later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.ServiceProcess;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Ionic.Zip;
using Microsoft.Win32;
using Intel.SBA.Utils;
using System.Globalization;
using Intel.Cyrator.SignatureValidation;
using System.Security;
using Microsoft.Deployment.Compression;
using Microsoft.Deployment.Compression.Cab;
using Intel.SBA.UI.ConfigurationWizard.ViewModels.SetupComplete;

namespace SbaCustomized
{
   internal class SbaInstall
   {
      /// <summary>
      /// Exactly one of these two events is raised at the end of each Install call, after the temp
      /// folder has been deleted; a null handler is simply skipped.
      /// </summary>
      public event EventHandler CompletedSuccessful;
      public event EventHandler CompletedWithError;

      /// <summary>
      /// Raised synchronously on the calling thread for every step and verbose detail, so handlers
      /// run inside Install; an exception from a handler inside the main try block is treated as an
      /// install failure.
      /// </summary>
      public event EventHandler<ProgressUpdateArgs> ProgressUpdate;

      /// <summary>
      /// Builds a fresh args object per report. PercentComplete is assigned last and throws for
      /// values outside 0–100, so every caller passes a value in that range; verbose and warning
      /// details pass 0 rather than the current step's percentage.
      /// </summary>
      private void fire_ProgressUpdate(int PercentComplete, ProgressMessageType MessageType, String Message)
      {
         if (ProgressUpdate != null)
         {
            ProgressUpdateArgs e = new ProgressUpdateArgs();
            e.MessageType = MessageType;
            e.Message = Message;
            e.PercentComplete = PercentComplete;
            ProgressUpdate(this, e);
         }
         return;
      }

      /// <summary>
      /// Puts the log under Intel\Logs at the root of the drive holding the desktop folder, so a
      /// desktop on drive C gives C:\Intel\Logs\IntelSBA_Customize.log. Any exception yields an
      /// empty string instead.
      /// </summary>
      public static String GetLogFilePath()
      {
         try
         {
            String DesktopFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            DirectoryInfo dirInfo = new DirectoryInfo(DesktopFolder);
            return dirInfo.Root + @"Intel\Logs\IntelSBA_Customize.log";
         }
         catch (Exception)
         {
            return "";
         }
      }

      /// <summary>
      /// Service name used both to probe whether the product is installed and to stop and start it.
      /// </summary>
      private string Win32SBAServiceName = "Intel(R) Small Business Advantage";

      /// <summary>
      /// Fixed paths on drive C that end in a separator; the data folder receives the theme files
      /// and the images folder receives the optional image files.
      /// </summary>
      String SBADataFolder = @"C:" + Path.DirectorySeparatorChar + "ProgramData" + Path.DirectorySeparatorChar + @"Intel" + Path.DirectorySeparatorChar + @"Intel(R) Small Business Advantage" + Path.DirectorySeparatorChar;
      String SBAImagesFolder = @"C:" + Path.DirectorySeparatorChar + "ProgramData" + Path.DirectorySeparatorChar + @"Intel" + Path.DirectorySeparatorChar + @"IntelSBAImages" + Path.DirectorySeparatorChar;


      /// <summary>
      /// These stay empty until CreateTempFolder sets TempFolder and ExtractInstallFiles sets the
      /// rest; the Images and ResellerId entries hold expected locations that may not exist.
      /// </summary>
      String TempFolder = "";
      String TempFolderInstall = "";
      String TempFolderTheme = "";
      String TempFolderCertificates = "";
      String TempFolderImages = "";
      String TempFolderResellerId = "";

      /// <summary>
      /// Step order matters: the service is stopped before its data files are overwritten, the
      /// registry files and certificates come from the unpacked Theme and Certificates folders, and
      /// the service is started only after all files are in place.
      /// </summary>
      public void Install()
      {
         Boolean bSuccess = false;
         fire_ProgressUpdate(0, ProgressMessageType.Info, "Starting Up");
         try
         {
            TempFolder = CreateTempFolder();
            fire_ProgressUpdate(0, ProgressMessageType.Verbose, "Using Folder: " + TempFolder);

            fire_ProgressUpdate(5, ProgressMessageType.Info, "Checking Installation Files Signature");
            CheckInstallFilesSignature();

            fire_ProgressUpdate(10, ProgressMessageType.Info, "Uncompressing Installation Files");
            ExtractInstallFiles();

            fire_ProgressUpdate(20, ProgressMessageType.Info, "Installing SBA");
            InstallSBASilent();

            fire_ProgressUpdate(30, ProgressMessageType.Info, "Stopping SBA Services");
            StopRunningSBA();

            fire_ProgressUpdate(35, ProgressMessageType.Info, "Setting File Permissions");
            FileSystemAccessControl.ClearFolderAcls(SBADataFolder); // Allow us to write files temporarily

            fire_ProgressUpdate(40, ProgressMessageType.Info, "Copying Customization Files");
            CopyFilesWithOverWrite(TempFolderTheme, SBADataFolder, false);

            // The images folder is optional in the package. When it is present, each copied file
            // is recorded for uninstall, and the images folder itself is recorded only if this run
            // created it.
            if (Directory.Exists(TempFolderImages))
            {
               DirectoryInfo dirInfo = new DirectoryInfo(SBAImagesFolder);
               if (!dirInfo.Exists)
               {
                  dirInfo.Create();
                  SetFolderForUninstall(dirInfo.FullName);
               }
               CopyFilesWithOverWrite(TempFolderImages, SBAImagesFolder, true);

               // Remove our permissive access on the image directory
               FileSystemAccessControl.ClearFolderAcls(SBAImagesFolder);
            }
            // Remove our permissive access on the SBA folder
            FileSystemAccessControl.ClearFolderAcls(SBADataFolder);


            fire_ProgressUpdate(50, ProgressMessageType.Info, "Updating Shortcuts");
            SetupCompleteViewModel.CreateShortcuts(true); // Refresh the shortcuts

            fire_ProgressUpdate(50, ProgressMessageType.Info, "Checking for Taiwan OS");

            UpdateRunRegKeyForTaiwan();

            fire_ProgressUpdate(55, ProgressMessageType.Info, "Updating Help Files for Taiwan OS");
            UpdateHelpForTaiwanOS();

            fire_ProgressUpdate(60, ProgressMessageType.Info, "Updating Program Features / Uninstall Info");
            UpdateAppUninstallName();

            fire_ProgressUpdate(70, ProgressMessageType.Info, "Installing Custom Certificate Chains");
            InstallCertificates();

            fire_ProgressUpdate(80, ProgressMessageType.Info, "Starting SBA Services");
            StartRunningSBA(1);

            // Runs only when ResellerId\ResellerId.txt was in the package; the file's whole text
            // is passed through as the reseller id.
            if (System.IO.File.Exists(TempFolderResellerId))
            {
               fire_ProgressUpdate(85, ProgressMessageType.Info, "Create Reseller WmiNamespace");
               CreateResellerWmiNamespace();
            }

            fire_ProgressUpdate(90, ProgressMessageType.Info, "Cleanup");
            DeleteTempFolder();

            fire_ProgressUpdate(100, ProgressMessageType.Info, "Installation Complete");
            bSuccess = true;
         }
         catch (Exception ex)
         {
            // The exception is reported rather than rethrown, so callers learn of the failure only
            // through the Error messages and CompletedWithError.
            bSuccess = false;
            fire_ProgressUpdate(100, ProgressMessageType.Error, "Error: " + ex.Message);
            fire_ProgressUpdate(100, ProgressMessageType.Error, "Trace: " + ex.StackTrace);
            fire_ProgressUpdate(100, ProgressMessageType.Error, "Source: " + ex.Source);
         }
         finally
         {
            // Runs on both success and failure; after the successful path has already deleted the
            // folder, DeleteRecursive finds nothing and returns.
            DeleteTempFolder();
         }
         if (bSuccess)
         {
            if (CompletedSuccessful != null)
               CompletedSuccessful(this, new EventArgs());
         }
         else
         {
            if (CompletedWithError != null)
               CompletedWithError(this, new EventArgs());
         }
      }


      private void CreateResellerWmiNamespace()
      {
         String strResellerId = System.IO.File.ReadAllText(TempFolderResellerId);
         SetupCompleteViewModel.CreateResellerWmiNamespace(strResellerId, false);
      }
   

      /// <summary>
      /// Appends one MultiString value named File&lt;n&gt; under the uninstall key, with n taken
      /// from GetNextUninstallFileID. If the key is missing nothing is recorded, and write failures
      /// are ignored.
      /// </summary>
      public void SetFileForUninstall(string filename)
      {
         RegistryKey SbaUninstallKey = null;

         SbaUninstallKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Intel\SBA\Uninstall", true);
         if (SbaUninstallKey != null)
         {
            int FileId = GetNextUninstallFileID(SbaUninstallKey);
            try
            {
               SbaUninstallKey.SetValue("File" + FileId.ToString(), new string[] { "path=" + filename, "usequence=500", "group=UI" }, RegistryValueKind.MultiString);
            }
            catch (Exception)
            {
               // just ignore failures here, if pc can't write the reg key then it probably can't write the file either.
            }

            SbaUninstallKey.Close();
         }
      }

      /// <summary>
      /// Works like SetFileForUninstall but writes a Folder&lt;n&gt; value, which carries an extra
      /// delete_if_not_empty entry and a different group tag.
      /// </summary>
      public void SetFolderForUninstall(string foldername)
      {
         RegistryKey SbaUninstallKey = null;

         SbaUninstallKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Intel\SBA\Uninstall", true);
         if (SbaUninstallKey != null)
         {
            int FolderId = GetNextUninstallFolderID(SbaUninstallKey);
            try
            {
               SbaUninstallKey.SetValue("Folder" + FolderId.ToString(), new string[] { "path=" + foldername, "usequence=500", "delete_if_not_empty=", "group=IUM" }, RegistryValueKind.MultiString);
            }
            catch (Exception)
            {
               // just ignore failures here, if pc can't write the reg key then it probably can't write the file either.
            }

            SbaUninstallKey.Close();
         }
      }



      /// <summary>
      /// Returns one more than the highest numeric suffix among values whose names start with File,
      /// or 0 if there are none, so File0 and File3 give 4. A name such as FileX makes int.Parse
      /// throw FormatException, which propagates to the caller.
      /// </summary>
      private int GetNextUninstallFileID(RegistryKey key)
      {
         int maxId = 0;

         foreach (String keyName in key.GetValueNames())
         {
            if (keyName.StartsWith("File"))
            {
               int fileId = int.Parse(keyName.Substring(4));
               if (fileId >= maxId)
               {
                  maxId = fileId + 1;
               }
            }
         }

         return maxId;
      }

      /// <summary>
      /// Applies the same rule to Folder values: Folder2 alone gives 3, and a key with no Folder
      /// values gives 0.
      /// </summary>
      private int GetNextUninstallFolderID(RegistryKey key)
      {
         int maxId = 0;

         foreach (String keyName in key.GetValueNames())
         {
            if (keyName.StartsWith("Folder"))
            {
               int folderId = int.Parse(keyName.Substring(6)); // Skip "Folder"
               if (folderId >= maxId)
               {
                  maxId = folderId + 1;
               }
            }
         }

         return maxId;
      }


      private void DeleteTempFolder()
      {
         DeleteRecursive(TempFolder);
      }
      
      /// <summary>
      /// Searches depth-first: shortcuts in the current folder are checked before any subfolder,
      /// and the folder of the first .lnk whose target path contains
      /// IntelSmallBusinessAdvantage.exe is returned. Unreadable shortcuts are skipped, and an
      /// empty string means no match anywhere below searchPath.
      /// </summary>
      public String FindSBAMenuItemPath(String searchPath)
      {
         foreach (string filePath in Directory.GetFiles(searchPath, "*.lnk"))
         {
            try
            {
               IWshRuntimeLibrary.WshShellClass wsh = new IWshRuntimeLibrary.WshShellClass();
               IWshRuntimeLibrary.IWshShortcut shortcut = wsh.CreateShortcut(filePath) as IWshRuntimeLibrary.IWshShortcut;
               if (shortcut.TargetPath.Contains("IntelSmallBusinessAdvantage.exe"))
               {
                  FileInfo fileInfo = new FileInfo(filePath);
                  return fileInfo.DirectoryName;
               }
            }
            catch (Exception) { }
         }

         foreach (string nextDir in Directory.GetDirectories(searchPath))
         {
            String result = FindSBAMenuItemPath(nextDir);
            if (result.Length > 0)
               return result;
         }

         return "";
      }


      /// <summary>
      /// Copies the zh-HK documentation over the en-US documentation in the installed UI folder;
      /// because IsTaiwanOS returns false, this copy does not take place.
      /// </summary>
      public void UpdateHelpForTaiwanOS()
      {
         if (IsTaiwanOS())
         {
            FileInfo fi = new FileInfo(GetSBADesktopAppPath());
            String sourcePath = fi.DirectoryName + System.IO.Path.DirectorySeparatorChar + @"Documentation" + System.IO.Path.DirectorySeparatorChar + @"zh-HK" + System.IO.Path.DirectorySeparatorChar;
            String destPath = fi.DirectoryName + System.IO.Path.DirectorySeparatorChar + @"Documentation" + System.IO.Path.DirectorySeparatorChar + @"en-US" + System.IO.Path.DirectorySeparatorChar;
            CopyFilesWithOverWrite(sourcePath, destPath, false);
         }
      }

      /// <summary>
      /// Checks the 32-bit Program Files location before the native one. It throws
      /// SbaNotFoundException when the executable is in neither, which aborts Install when reached
      /// from StartRunningSBA.
      /// </summary>
      public String GetSBADesktopAppPath()
      {
         String appPath = @"C:\Program Files (x86)" + System.IO.Path.DirectorySeparatorChar + "Intel" + System.IO.Path.DirectorySeparatorChar + @"Intel(R) Small Business Advantage" + System.IO.Path.DirectorySeparatorChar + @"UI" + System.IO.Path.DirectorySeparatorChar + @"IntelSmallBusinessAdvantage.exe";
         if (System.IO.File.Exists(appPath))
            return appPath;

         appPath = @"C:\Program Files" + System.IO.Path.DirectorySeparatorChar + "Intel" + System.IO.Path.DirectorySeparatorChar + @"Intel(R) Small Business Advantage" + System.IO.Path.DirectorySeparatorChar + @"UI" + System.IO.Path.DirectorySeparatorChar + @"IntelSmallBusinessAdvantage.exe";
         if (System.IO.File.Exists(appPath))
            return appPath;

         throw new SbaNotFoundException("Could not find IntelSmallBusinessAdvantage.exe file");
      }


      //  Install all the certificates from the Certificates folder of the package into the Trusted Root Certificates Store
      private void InstallCertificates()
      {
         // Load the destination store (store is automatically created if it does not exist)
         X509Store store = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
         // Open it for while with write permissions
         store.Open(OpenFlags.ReadWrite);

         // Load all the certs... drop the cer's into the Certificates folder
         DirectoryInfo dirInfo = new DirectoryInfo(TempFolderCertificates);
         // Only files directly in the Certificates folder are scanned, not subfolders. The
         // extension test ignores case, so a.CER and a.cer both qualify, and a file that is not a
         // valid certificate makes the constructor throw and aborts Install.
         foreach (FileInfo fileInfo in dirInfo.GetFiles())
         {
            if (fileInfo.Extension.ToUpper(CultureInfo.CurrentCulture) == ".CER")
            {
               X509Certificate2 certToAdd = new X509Certificate2(fileInfo.FullName);
               fire_ProgressUpdate(0, ProgressMessageType.Verbose, "Installed Cert: " + certToAdd.Subject);
               store.Add(certToAdd);
            }
         }
      }

      /// <summary>
      /// Returns false unconditionally, so every Taiwan-specific branch in this class takes its
      /// default path.
      /// </summary>
      private static bool IsTaiwanOS()
      {
         return false;
      }


      /// <summary>
      /// Adds a language switch to the IntelSBA startup entry in both the native and the
      /// Wow6432Node Run keys, leaving alone any entry that already contains -lang in any letter
      /// case.
      /// </summary>
      private void UpdateRunRegKeyForTaiwan()
      {
         if (IsTaiwanOS())
         {
            RegistryKey hklmRunKey = null;
            hklmRunKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
            if (hklmRunKey != null)
            {
               if (hklmRunKey.GetValue("IntelSBA") != null)
               {
                  string runPath = hklmRunKey.GetValue("IntelSBA").ToString();
                  if ( !runPath.ToUpper(CultureInfo.CurrentCulture).Contains("-LANG"))
                  {
                     fire_ProgressUpdate(0, ProgressMessageType.Verbose, "Setting RunKey to zh-HK language");
                     // 31 is the length of IntelSmallBusinessAdvantage.exe, so the switch lands
                     // right after the executable name: C:\X\IntelSmallBusinessAdvantage.exe
                     // -minimized becomes C:\X\IntelSmallBusinessAdvantage.exe -lang zh-HK
                     // -minimized. A name found at index 0 is left unchanged.
                     if (runPath.LastIndexOf("IntelSmallBusinessAdvantage.exe") > 0 )
                        runPath = runPath.Insert(runPath.LastIndexOf("IntelSmallBusinessAdvantage.exe") + 31, " -lang zh-HK ");
                  }
                  // The value is written back even when it is unchanged.
                  hklmRunKey.SetValue("IntelSBA", runPath, RegistryValueKind.String);
                  hklmRunKey.Close();
               }
            }
            hklmRunKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Run", true);
            if (hklmRunKey != null)
            {
               if (hklmRunKey.GetValue("IntelSBA") != null)
               {
                  string runPath = hklmRunKey.GetValue("IntelSBA").ToString();
                  if (!runPath.ToUpper(CultureInfo.CurrentCulture).Contains("-LANG"))
                  {
                     fire_ProgressUpdate(0, ProgressMessageType.Verbose, "Setting RunKey to zh-HK language");
                     if (runPath.LastIndexOf("IntelSmallBusinessAdvantage.exe") > 0)
                        runPath = runPath.Insert(runPath.LastIndexOf("IntelSmallBusinessAdvantage.exe") + 31, " -lang zh-HK ");
                  }
                  hklmRunKey.SetValue("IntelSBA", runPath, RegistryValueKind.String);
                  hklmRunKey.Close();
               }
            }
         }
      }

      /// <summary>
      /// Imports each of the two optional .reg files from the Theme folder silently through an
      /// elevated regedit, waiting for each import to finish; a missing file is skipped.
      /// </summary>
      private void UpdateAppUninstallName()
      {
         FileInfo RegFileInstallInfo = new FileInfo(TempFolderTheme + System.IO.Path.DirectorySeparatorChar + "ProgramFeatures.reg");
         if (RegFileInstallInfo.Exists)
         {
            ExecuteProcessAsAdmin("regedit.exe", "/s \"" + RegFileInstallInfo.FullName + "\"");
         }

         RegFileInstallInfo = new FileInfo(TempFolderTheme + System.IO.Path.DirectorySeparatorChar + "ProgramFeatures64.reg");
         if (RegFileInstallInfo.Exists)
         {
            ExecuteProcessAsAdmin("regedit.exe", "/s \"" + RegFileInstallInfo.FullName + "\"");
         }
      }

      /// <summary>
      /// Reading Status throws InvalidOperationException when no service with this name exists, and
      /// that is read as not installed; any other exception propagates.
      /// </summary>
      public Boolean isSBAInstalled()
      {
         Boolean bInstalled = false;
         ServiceController sbaService = null;
         try
         {
            sbaService = new ServiceController(Win32SBAServiceName);
            // Only way to tell if this is really installed is to attempt to read the status of the service
            ServiceControllerStatus statusTest = sbaService.Status;  
            bInstalled = true;
         }
         catch (InvalidOperationException) {
            bInstalled = false;
         }
         finally
         {
            if (sbaService != null)
               sbaService.Dispose();
         }
         return bInstalled;
      }

      /// <summary>
      /// Does nothing when the service is absent; if the stop wait times out, it throws and aborts
      /// Install.
      /// </summary>
      public void StopRunningSBA()
      {
         if (isSBAInstalled())
         {
            ServiceController sbaService = new ServiceController(Win32SBAServiceName);
            if (sbaService.Status != ServiceControllerStatus.Stopped)
            {
               fire_ProgressUpdate(0, ProgressMessageType.Verbose, "Stopping SBA Service");
               // Waits up to a minute for the Stopped state, so the data files are no longer in
               // use when they are overwritten.
               sbaService.Stop();
               sbaService.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMinutes(1));
            }

            // Every process with this name is killed, whether or not the service had been running.
            Process[] processes = Process.GetProcessesByName("IntelSmallBusinessAdvantage");
            foreach (Process proc in processes)
            {
               fire_ProgressUpdate(0, ProgressMessageType.Verbose, "Ending SBA Client Process: PID " + proc.Id.ToString(CultureInfo.CurrentCulture));
               proc.Kill();
            }

         }
      }

      /// <summary>
      /// Errors from Start are swallowed, and the outcome is judged only by the wait, which throws
      /// if Running is not reached within timeoutInMinutes; Install passes 1. The desktop client is
      /// then launched minimized, without waiting for it to exit.
      /// </summary>
      public void StartRunningSBA(int timeoutInMinutes)
      {
         ServiceController sbaService = new ServiceController(Win32SBAServiceName);
         if (sbaService.Status != ServiceControllerStatus.Running &&
             sbaService.Status != ServiceControllerStatus.StartPending)
         {
            fire_ProgressUpdate(0, ProgressMessageType.Verbose, "Starting SBA Service");
            try { sbaService.Start(); }
            catch { }
            sbaService.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMinutes(timeoutInMinutes));
         }

         String sbaDesktopPath = GetSBADesktopAppPath();

         Process procSBAMinimized = new Process();
         // start minimized
         if (IsTaiwanOS())
            procSBAMinimized.StartInfo = new ProcessStartInfo(sbaDesktopPath, "-minimized -lang zh-HK");
         else
            procSBAMinimized.StartInfo = new ProcessStartInfo(sbaDesktopPath, "-minimized");
         
         procSBAMinimized.StartInfo.UseShellExecute = true;
         procSBAMinimized.Start();
      }

      /// <summary>
      /// Runs setup.exe -s from the unpacked Install folder, elevated, and waits for it to exit,
      /// but only when the service is not found, so an existing installation is never reinstalled
      /// here. It throws when neither the service nor setup.exe is present.
      /// </summary>
      private void InstallSBASilent()
      {
         if (!isSBAInstalled())
         {
            if (System.IO.File.Exists(TempFolderInstall + System.IO.Path.DirectorySeparatorChar + "setup.exe"))
            {
               fire_ProgressUpdate(0, ProgressMessageType.Verbose, "Starting SBA Install");
               ExecuteProcessAsAdmin(TempFolderInstall + System.IO.Path.DirectorySeparatorChar + "setup.exe", "-s");
               fire_ProgressUpdate(0, ProgressMessageType.Verbose, "SBA Install Complete");
            }
            else
            {
               fire_ProgressUpdate(0, ProgressMessageType.Verbose, "SBA Not Installed, and installer not found. Aborting.");
               throw new SbaNotFoundException("SBA Not Installed, and installer not found. Aborting.");
            }
         }
         else
         {
            fire_ProgressUpdate(0, ProgressMessageType.Verbose, "SBA already installed, skipping installation");
         }
      }

      /// <summary>
      /// A new GUID for each call gives a unique folder under the user's temp path; the existence
      /// check after Create throws DirectoryNotFoundException if the folder is still absent.
      /// </summary>
      public static String CreateTempFolder()
      {
         DirectoryInfo AppTempPath = new DirectoryInfo(System.IO.Path.GetTempPath() + System.IO.Path.DirectorySeparatorChar + Guid.NewGuid());

         AppTempPath.Create();

         if (!Directory.Exists(AppTempPath.FullName))
            throw new DirectoryNotFoundException("Temp Folder Not Found: " + AppTempPath.FullName);

         return AppTempPath.FullName;
      }

      /// <summary>
      /// A runtime setting can skip the check entirely, leaving only a Warning in the progress
      /// stream.
      /// </summary>
      public void CheckInstallFilesSignature()
      {
         if (Program.GetRunTimeSettings().IgnoreCabSignature)
         {
            fire_ProgressUpdate(0, ProgressMessageType.Warning, "!! NOT CHECKING Install.cab signature !!");
            return;
         }

         // TrustCheck is awaited synchronously through Result. Anything but Success aborts the
         // whole install via SecurityException.
         if (SignatureValidationManager.TrustCheck(Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "install.cab").Result != SignatureValidationResultType.Success)
         {
            throw new SecurityException("Install.cab failed signature check");   // Throw a security exception if the file failed authenticode signature
         }
         else
         {
            fire_ProgressUpdate(0, ProgressMessageType.Verbose, "Install.cab signature validated!");
         }
      }

      /// <summary>
      /// Unpacks the whole cab into TempFolder, which must already be set; a missing cab throws
      /// FileNotFoundException and an invalid one throws InvalidCabException. The Install, Theme
      /// and Certificates folders are required at the top level, and the first one missing throws
      /// DirectoryNotFoundException. The IntelSBAImages and ResellerId paths are recorded without
      /// checking, since Install tests them before use.
      /// </summary>
      private void ExtractInstallFiles()
      {
         String CabPackagePath = Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "Install.cab";

         if (System.IO.File.Exists(CabPackagePath))
         {
            CabInfo cab = new CabInfo(CabPackagePath);
            if (cab.IsValid())
            {
               cab.Unpack(TempFolder);
            }
            else
            {
               throw new InvalidCabException();
            }
         }
         else
         {
            throw new FileNotFoundException(CabPackagePath);
         }

         DirectoryInfo fInfo = null;
         fInfo = new DirectoryInfo(TempFolder + System.IO.Path.DirectorySeparatorChar + "Install");
         if (!fInfo.Exists)
            throw new DirectoryNotFoundException(fInfo.FullName);

         TempFolderInstall = fInfo.FullName;

         fInfo = new DirectoryInfo(TempFolder + System.IO.Path.DirectorySeparatorChar + "Theme");
         if (!fInfo.Exists)
            throw new DirectoryNotFoundException(fInfo.FullName);

         TempFolderTheme = fInfo.FullName;

         fInfo = new DirectoryInfo(TempFolder + System.IO.Path.DirectorySeparatorChar + "Certificates");
         if (!fInfo.Exists)
            throw new DirectoryNotFoundException(fInfo.FullName);

         TempFolderCertificates = fInfo.FullName;

         fInfo = new DirectoryInfo(TempFolder + System.IO.Path.DirectorySeparatorChar + "IntelSBAImages");
         TempFolderImages = fInfo.FullName;

         fInfo = new DirectoryInfo(TempFolder + System.IO.Path.DirectorySeparatorChar + "ResellerId");
         TempFolderResellerId = fInfo.FullName + System.IO.Path.DirectorySeparatorChar + "ResellerId.txt";
      }
      
      /// <summary>
      /// The runas verb asks Windows to start the process elevated and needs UseShellExecute set to
      /// true; the call blocks until the process exits.
      /// </summary>
      private static void ExecuteProcessAsAdmin(String processName, String processArgs)
      {
         Process procAsAdmin = new Process();
         procAsAdmin.StartInfo = new ProcessStartInfo(processName, processArgs);
         procAsAdmin.StartInfo.UseShellExecute = true;
         procAsAdmin.StartInfo.Verb = "runas";
         procAsAdmin.Start();
         procAsAdmin.WaitForExit();
      }



      /// <summary>
      /// Mirrors sourceFolder into DestFolder recursively, creating missing folders and overwriting
      /// existing files. The attributes of an existing target are reset to Normal first so that a
      /// read-only file can be overwritten. A failed file produces a Warning and the copy
      /// continues, while a missing sourceFolder makes Directory.GetFiles throw.
      /// </summary>
      public void CopyFilesWithOverWrite(String sourceFolder, String DestFolder, Boolean MarkDestFileForUninstall)
      {
         //Create dest folder if it doesn't exist
         DirectoryInfo destFolderInfo = new DirectoryInfo(DestFolder);
         if (!destFolderInfo.Exists)
         {
            destFolderInfo.Create();
         }

         //Copy any files in this directory to the SBA data folder
         foreach (string sourcePath in Directory.GetFiles(sourceFolder))
         {
            FileInfo fileInfo = new FileInfo(sourcePath);
            try
            {
               FileInfo destFileInfo = new FileInfo(DestFolder + System.IO.Path.DirectorySeparatorChar + fileInfo.Name);
               if (destFileInfo.Exists)
               {
                  destFileInfo.Attributes = FileAttributes.Normal;
               }
               fileInfo.CopyTo(DestFolder + System.IO.Path.DirectorySeparatorChar + fileInfo.Name, true);
               // When marking is on, each successfully copied file gets its own File<n> uninstall
               // entry; folders created during recursion are not recorded.
               if (MarkDestFileForUninstall)
               {
                  SetFileForUninstall(DestFolder + System.IO.Path.DirectorySeparatorChar + fileInfo.Name);
               }
               fire_ProgressUpdate(0, ProgressMessageType.Verbose, "Successfully Copied: " + sourcePath);
            }
            catch (Exception ex)
            {
               fire_ProgressUpdate(0, ProgressMessageType.Warning, "Failed to copy file: " + fileInfo.FullName + " " + ex.Message);
            }
         }
         //Recurse folders
         foreach (String sourceFolderPath in Directory.GetDirectories(sourceFolder))
         {
            DirectoryInfo sourceFolderInfo = new DirectoryInfo(sourceFolderPath);
            CopyFilesWithOverWrite(sourceFolderPath, DestFolder + System.IO.Path.DirectorySeparatorChar + sourceFolderInfo.Name, MarkDestFileForUninstall);
         }
      }

      /// <summary>
      /// Clears the attributes on each file first so read-only files do not stop Delete(true), and
      /// handles subfolders the same way before the final recursive delete. A folder that does not
      /// exist is left alone.
      /// </summary>
      public void DeleteRecursive(String folder)
      {
         DirectoryInfo tempInfo = new DirectoryInfo(folder);
         if (tempInfo.Exists)
         {
            foreach (FileInfo fInfo in tempInfo.GetFiles())
            {
               fInfo.Attributes = FileAttributes.Normal;
            }
            foreach (DirectoryInfo subDir in tempInfo.GetDirectories())
            {
               DeleteRecursive(subDir.FullName);
            }

            tempInfo.Delete(true);
         }
      }
   }
}
