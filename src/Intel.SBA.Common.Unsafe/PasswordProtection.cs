namespace Intel.SBA.Common.Unsafe
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Security;
  using System.Text.RegularExpressions;

  /// <summary>
  /// Provides password-related functions:
  /// - check password diversity score
  /// - check password complexity score
  /// - check password strength score
  /// </summary>
  public static class PasswordProtection
  {
    /// <summary>
    /// Times of cycling for different periods.
    /// </summary>
    private enum Times : long
    {
      Second = 1,
      Minute = Second * 60,
      Hour = Minute * 60,
      Day = Hour * 24,
      Week = Day * 7,
      Month = Day * 28,
      Year = Month * 12,
      Decade = Year * 10,
      Century = Year * 100,
      Millenium = Year * 1000
    }

    /// <summary>
    /// Array of the values of various time periods.
    /// </summary>
    private static readonly long[] BreakTime =
            {
              (long)Times.Hour,             // Weak
              (long)Times.Day * 2,          // Weak-Medium
              (long)Times.Month,            // Medium-Weak
              (long)Times.Year,             // Medium
              (long)Times.Decade,           // Medium-Strong
              (long)Times.Millenium         // Strong-Medium
            };

    /// <summary>
    /// Number of attempts per second to break CPU-based encryption regardless
    /// of the size of the password and whether it is brute-force or dictionary.
    /// </summary>
    private const int NoHwTrysPerSecond = 100000;

    /// <summary>
    /// Number of attempts per second to break password regardless of the size.
    /// </summary>
    private const int TrysPerSecond = 100000;

    /// <summary>
    /// Number of blank spaces diversity.
    /// </summary>
    private const int Spaces = 1;

    /// <summary>
    /// Number of decimal digits diversity.
    /// </summary>
    private const int Numerals = 10;

    /// <summary>
    /// Number of lowercase letters diversity.
    /// </summary>
    private const int Lowercase = 26;

    /// <summary>
    /// Number of uppercase letters diversity.
    /// </summary>
    private const int Uppercase = 26;

    /// <summary>
    /// Number of symbols diversity.
    /// </summary>
    private const int Symbols = 33;

    /// <summary>
    /// The password strength index in the range [0 - 6].
    /// </summary>
    private static int _passwordStrength = 0;
    /// <summary>
    /// Maps a password to a 0-6 scale: charset size N from the classes present, N^length guesses,
    /// divided by 100000 guesses per second, then placed against BreakTime. The result is also
    /// stored in _passwordStrength, which CheckRemediationAnswersStrength compares against, so it
    /// must be called first.
    /// </summary>
    public static PasswordStrengths CalculatePasswordStrength(
          SecureString password)
    {
      int diversity = CalculateDiversity(password);
      double complexity = CalculateComplexity(password.Length, diversity);
      double breakTime = CalculateBreakTime(complexity);
      _passwordStrength = CalculateStrengthScale(breakTime);
      return (PasswordStrengths)_passwordStrength;
    }

    /// <summary>
    /// Scores the three answers as one concatenated string and returns true only when that score is
    /// at least the one last stored by CalculatePasswordStrength. With no prior call the stored
    /// value is 0, so any answers pass.
    /// </summary>
    public static bool CheckRemediationAnswersStrength(string s1, string s2, string s3)
    {
      // A null part concatenates as empty, so a null answer only shortens the combined string.
      string test = s1 + s2 + s3;
      int diversity = CalculateDiversity(test);
      double complexity = CalculateComplexity(test.Length, diversity);
      double breakTime = CalculateBreakTime(complexity);
      int strength = CalculateStrengthScale(breakTime);
      // The comparison uses a static field shared by all callers, so a password scored on another
      // thread in between changes the bar.
      if (strength < _passwordStrength)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Determines the password diversity score by going through the characters
    /// of the password and accumulating a score based on what is found.
    /// </summary>
    /// <param name="passwordToCheck">The password to check</param>
    /// <returns>The password diversity score</returns>
    private static int CalculateDiversity(SecureString passwordToCheck)
    {
      if (passwordToCheck == null)
      {
        return 0;
      }

      IntPtr passPtr = IntPtr.Zero;

      int N = 0;

      // The cleanup delegate runs even if conversion or scanning throws, so the unmanaged
      // plaintext copy is always zeroed and freed once allocated.
      RuntimeHelpers.ExecuteCodeWithGuaranteedCleanup(
              delegate
              {
                passPtr = Marshal.SecureStringToBSTR(passwordToCheck);
                if (passPtr == IntPtr.Zero)
                {
                  N = 0;
                  return;
                }
                bool hasNum = false, hasSimb = false, hasBig = false,
                        hasSmall = false, hasSpace = false;
                int len = 0;
                unsafe
                {
                  // Walks the BSTR until a NUL character, so an embedded '\0' ends the scan early
                  // and later characters do not count toward diversity.
                  char* passChar = (char*)(passPtr.ToPointer());
                  for (; *passChar != 0; passChar++)
                  {
                    len++;
                    if (char.IsDigit(*passChar))
                    {
                      hasNum = true;
                    }
                    else if (char.IsUpper(*passChar))
                    {
                      hasBig = true;
                    }
                    else if (char.IsLower(*passChar))
                    {
                      hasSmall = true;
                    }
                    else if (*passChar == ' ')
                    {
                      hasSpace = true;
                    }
                    else if (".,;:<>{}[]`!@#$%^&*()-_=+-*/"
                            .IndexOf(*passChar) >= 0)
                    {
                      hasSimb = true;
                    }
                  }
                }
                // Each class adds its full size once however many of its characters appear: "aB1"
                // gives 26 + 26 + 10 = 62.
                if (hasBig)
                {
                  N += Uppercase;
                }
                if (hasSmall)
                {
                  N += Lowercase;
                }
                if (hasSpace)
                {
                  N += Spaces;
                }
                if (hasNum)
                {
                  N += Numerals;
                }
                if (hasSimb)
                {
                  N += Symbols;
                }
              },
              delegate
              {
                if (passPtr != IntPtr.Zero)
                {
                  Marshal.ZeroFreeBSTR(passPtr);
                }
              }, null);

      return N;
    }

    /// <summary>
    /// Counts password diversity based on string content.
    /// </summary>
    /// <param name="str">The string to check for password diversity.</param>
    /// <returns>The diversity of the string.</returns>
    ///
    private static int CalculateDiversity(string str)
    {
      int diversity = 0;
      // check for lower character set
      if (HasLowerLetter(str))
      {
        diversity += PasswordProtection.Lowercase;
      }
      // check for upper character set
      if (Regex.Match(str, @"[\p{Lu}]").Success)
      {
        diversity += PasswordProtection.Uppercase;
      }
      // check for space character
      if (Regex.Match(str, @"[\p{Zs}]").Success)
      {
        diversity += PasswordProtection.Spaces;
      }
      // check for number character set
      if (Regex.Match(str, @"[\p{Nd}\p{No}]").Success)
      {
        diversity += PasswordProtection.Numerals;
      }
      // check for symbol character set
      if (Regex.Match(str, @"[\p{P}\p{S}]").Success)
      {
        diversity += PasswordProtection.Symbols;
      }
      return diversity;
    }
    /// <summary>
    /// Checks if there are lowercase letters in a string.
    /// </summary>
    /// <param name="str">A string to check.</param>
    /// <returns>True if there are lowercase letters in a string, false otherwise.</returns>
    ///
    private static bool HasLowerLetter(string str)
    {
      foreach (char ch in str)
      {
        // Any letter that is not uppercase counts, including titlecase and caseless letters.
        if (char.IsLetter(ch) && !char.IsUpper(ch))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Computes the password complexity score by estimating how many possible permutations
    /// exist for a given combination of diversity and password length.
    /// </summary>
    ///
    /// <param name="nLength">The password length</param>
    /// <param name="nDiversity">The password diversity score</param>
    ///
    /// <returns>The password complexity</returns>
    private static double CalculateComplexity(int nLength, int nDiversity)
    {
      // With length 0 the result is 1 (x^0), and with diversity 0 it is 0, so an empty input falls
      // below the first threshold. Large values overflow to infinity rather than throwing, which
      // maps to the top score.
      return Math.Pow(nDiversity, nLength);
    }

    /// <summary>
    /// Computes the password break time by estimating how long it would take to break
    /// a password by factoring in the attack speed.
    /// </summary>
    ///
    /// <param name="nComplexity">The password complexity score</param>
    ///
    /// <returns>The password break time</returns>
    private static double CalculateBreakTime(double nComplexity)
    {
      // Example: 8 lowercase letters give 26^8 ≈ 2.09e11 guesses, ≈ 2.09e6 seconds, just under
      // Times.Month (2,419,200), so the score is 2.
      return nComplexity / TrysPerSecond;
    }

    /// <summary>
    /// Computes the password strength score by mapping the time it would take to break
    /// the password to a scale of 0-6 where:
    /// 0: Weak
    /// 1: Weak-Medium
    /// 2: Medium-Weak
    /// 3: Medium
    /// 4: Medium-Strong
    /// 5: Strong-Medium
    /// 6: Strong
    /// </summary>
    ///
    /// <param name="nBreakTime">The password break time score</param>
    ///
    /// <returns>The interval on the break time scale in which this password fits</returns>
    private static int CalculateStrengthScale(double nBreakTime)
    {
      int nTableSize = BreakTime.Length;
      int nIndex = 0;
      // Returns the index of the first threshold at or above the break time, or 6 when every
      // threshold is exceeded, so the result always falls within 0..6.
      for (; nIndex < nTableSize; nIndex++)
      {
        if (nBreakTime <= BreakTime[nIndex])
        {
          break;
        }
      }
      return nIndex;
    }

    /// <summary>
    /// A separate, simpler scorer that is unrelated to the break-time scale. Lengths 1-4 always
    /// return WeakMedium before any class is checked, and a 5-7 character string with no recognised
    /// class scores 0.
    /// </summary>
    public static PasswordStrengths CalculateStrength(string password)
    {
      if (string.IsNullOrEmpty(password))
        return PasswordStrengths.Weak;
      if ((password.Length <= 4) && (password.Length > 0))
        return PasswordStrengths.WeakMedium;
      int score = 0;
      // Score reaches at most 6: two length steps plus four class steps, so the cast always yields
      // a defined enum member.
      if (password.Length >= 8)
        score++;
      if (password.Length >= 12)
        score++;
      if (Regex.IsMatch(password, @"\d"))
        score++;
      if (Regex.IsMatch(password, @"[a-z]"))
        score++;
      if (Regex.IsMatch(password, @"[A-Z]"))
        score++;
      // Inside the brackets the commas count as literal characters, so ',' also matches here.
      if (Regex.IsMatch(password, @"[!,@,#,$,%,^,&,*,?,_,~,-,(,)]"))
        score++;
      return (PasswordStrengths)score;
    }
  }

  /// <summary>
  /// Password strengths
  /// 0: Weak
  /// 1: Weak/Medium
  /// 2: Medium/Weak
  /// 3: Medium
  /// 4: Medium/Strong
  /// 5: Strong/Medium
  /// 6: Strong
  /// </summary>
  public enum PasswordStrengths
  {
    /// <summary>
    /// The numeric values are relied on: both scorers cast an int 0-6 directly to this enum, so
    /// members must keep this order.
    /// </summary>
    Weak,
    WeakMedium,
    MediumWeak,
    Medium,
    MediumStrong,
    StrongMedium,
    Strong
  }
}
