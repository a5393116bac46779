// Stand-in for the ProcessPrivileges library (not served by NuGet): enabling a Windows
// token privilege has no counterpart here, so PrivilegeEnabler only marks the scope.
namespace ProcessPrivileges
{
  using System;
  using System.Diagnostics;

  public enum Privilege
  {
    TakeOwnership
  }

  public sealed class PrivilegeEnabler : IDisposable
  {
    public PrivilegeEnabler(Process process, params Privilege[] privileges)
    {
    }

    public void Dispose()
    {
    }
  }
}
