// Stand-in for IWshRuntimeLibrary, the Windows Script Host object model (COM), for its shortcuts:
// a shortcut file here holds its target path as plain text, not the binary Shell Link format.
using System.IO;

namespace IWshRuntimeLibrary
{
  public interface IWshShortcut
  {
    string TargetPath { get; set; }

    void Save();
  }

  public class WshShellClass
  {
    /// <summary>
    /// Opens the shortcut at pathLink, with its target read when the file exists. Nothing is
    /// written until Save.
    /// </summary>
    public object CreateShortcut(string pathLink)
    {
      return new WshShortcut(pathLink);
    }

    private class WshShortcut : IWshShortcut
    {
      private readonly string _pathLink;

      public WshShortcut(string pathLink)
      {
        _pathLink = pathLink;
        TargetPath = File.Exists(pathLink) ? File.ReadAllText(pathLink) : "";
      }

      public string TargetPath { get; set; }

      public void Save()
      {
        File.WriteAllText(_pathLink, TargetPath);
      }
    }
  }
}
