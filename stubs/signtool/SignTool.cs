// Stand-in for signtool.exe of the Windows SDK, in its form `sign /t URL /sha1 THUMBPRINT "file"`:
// the certificate is found by thumbprint in the current user's store and the file is signed for
// real by Debian's osslsigncode. The timestamp server (/t) can't be reached here, so it is skipped.
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace SignTool
{
  internal static class Program
  {
    private static int Main(string[] args)
    {
      int sha1 = Array.IndexOf(args, "/sha1");
      if (args.Length < 4 || args[0] != "sign" || sha1 < 0 || sha1 + 2 >= args.Length)
      {
        Console.Error.WriteLine("Usage: signtool sign [/t URL] /sha1 THUMBPRINT file");
        return 1;
      }
      string file = args[args.Length - 1];
      if (!File.Exists(file))
      {
        Console.Error.WriteLine("SignTool Error: File not found: " + file);
        return 1;
      }
      X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
      store.Open(OpenFlags.ReadOnly);
      X509Certificate2Collection found = store.Certificates.Find(X509FindType.FindByThumbprint, args[sha1 + 1], false);
      store.Close();
      if (found.Count == 0 || !found[0].HasPrivateKey)
      {
        Console.Error.WriteLine("SignTool Error: No certificate with a private key was found in the current user's store for thumbprint " + args[sha1 + 1]);
        return 1;
      }

      // osslsigncode reads the key from a PKCS#12 file, which lives only while signing.
      string password = Guid.NewGuid().ToString("N");
      string pfx = Path.Combine(Path.GetTempPath(), password + ".pfx");
      string signedFile = Path.Combine(Path.GetTempPath(), password + ".signed");
      try
      {
        File.WriteAllBytes(pfx, found[0].Export(X509ContentType.Pkcs12, password));
        ProcessStartInfo start = new ProcessStartInfo("osslsigncode",
          "sign -pkcs12 \"" + pfx + "\" -pass " + password + " -in \"" + file + "\" -out \"" + signedFile + "\"") { UseShellExecute = false };
        using (Process osslsigncode = Process.Start(start))
        {
          osslsigncode.WaitForExit();
          if (osslsigncode.ExitCode != 0)
          {
            Console.Error.WriteLine("SignTool Error: osslsigncode failed with exit code " + osslsigncode.ExitCode);
            return osslsigncode.ExitCode;
          }
        }
        File.Copy(signedFile, file, true);
        Console.WriteLine("Successfully signed: " + file);
        return 0;
      }
      finally
      {
        File.Delete(pfx);
        File.Delete(signedFile);
      }
    }
  }
}
