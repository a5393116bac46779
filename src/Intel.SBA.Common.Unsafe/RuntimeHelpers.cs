namespace Intel.SBA.Common.Unsafe
{
  using Framework = System.Runtime.CompilerServices.RuntimeHelpers;

  /// <summary>
  /// Runs the work and then its cleanup, as the framework's RuntimeHelpers does on .NET.
  /// Mono's RuntimeHelpers.ExecuteCodeWithGuaranteedCleanup runs neither delegate; this type,
  /// declared in the callers' own namespace, is the one their calls bind to.
  /// </summary>
  internal static class RuntimeHelpers
  {
    public static void ExecuteCodeWithGuaranteedCleanup(
      Framework.TryCode code, Framework.CleanupCode backoutCode, object userData)
    {
      bool exceptionThrown = true;
      try
      {
        code(userData);
        exceptionThrown = false;
      }
      finally
      {
        backoutCode(userData, exceptionThrown);
      }
    }
  }
}
