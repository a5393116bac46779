// Stand-in for Microsoft.Deployment.Compression and Microsoft.Deployment.Compression.Cab (the WiX
// cabinet library, which calls Windows' cabinet.dll): CabInfo packs, checks and unpacks a real
// cabinet by running Debian's gcab.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Microsoft.Deployment.Compression
{
  public enum CompressionLevel
  {
    Normal
  }
}

namespace Microsoft.Deployment.Compression.Cab
{
  public class CabInfo
  {
    private readonly FileInfo _file;

    public CabInfo(string path)
    {
      _file = new FileInfo(path);
    }

    /// <summary>
    /// Stores each file of the folder (and of its subfolders when asked) under its path
    /// relative to the folder, which gcab writes with backslashes (Install\setup.exe).
    /// Normal is MSZIP compression. No progress is reported.
    /// </summary>
    public void Pack(string sourceDirectory, bool includeSubdirectories, CompressionLevel compLevel, EventHandler progressHandler)
    {
      string root = Path.GetFullPath(sourceDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
      var names = Directory.GetFiles(root, "*", includeSubdirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
        .Select(file => "\"" + file.Substring(root.Length) + "\"");
      Gcab(root, "-c -z \"" + _file.FullName + "\" " + string.Join(" ", names));
    }

    public void Refresh()
    {
      _file.Refresh();
    }

    public bool IsValid()
    {
      try
      {
        Gcab(null, "-t \"" + _file.FullName + "\"");
        return true;
      }
      catch (IOException)
      {
        return false;
      }
    }

    public void Unpack(string destDirectory)
    {
      Gcab(null, "-x -C \"" + destDirectory + "\" \"" + _file.FullName + "\"");
    }

    private static void Gcab(string workingDirectory, string arguments)
    {
      ProcessStartInfo start = new ProcessStartInfo("gcab", arguments)
      {
        UseShellExecute = false,
        RedirectStandardOutput = true,
        RedirectStandardError = true,
        WorkingDirectory = workingDirectory ?? ""
      };
      using (Process gcab = Process.Start(start))
      {
        gcab.StandardOutput.ReadToEnd();
        string error = gcab.StandardError.ReadToEnd();
        gcab.WaitForExit();
        if (gcab.ExitCode != 0)
        {
          throw new IOException("gcab " + arguments + " failed: " + error);
        }
      }
    }
  }
}
