namespace Intel.SBA.Common.Unsafe
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Security;
  using System.Security.Cryptography;
  using System.Security.Cryptography.X509Certificates;
  using System.Text;

  /// <summary>
  /// Security Utilities
  /// </summary>
  public static class SecurityUtilsUnsafe
  {
    /// <summary>
    /// Simple generation of a password that meets the MEBx password requirements
    /// </summary>
    /// <param name="len">Length of the password</param>
    /// <returns>SecureString containing the created password</returns>
    public static SecureString GenerateRandomStrongPassword(int len)
    {
      // The provider is disposed in the cleanup below.
      RNGCryptoServiceProvider cryptoProvider = new RNGCryptoServiceProvider();

      // Allocate a secure string to receive the password bytes
      SecureString password = new SecureString();

      // Allocate a temp working buffer for random password generation
      // Ensure two bytes per potential character for selection
      // plus two bytes for every character forced to occupy a particular space
      byte[] bytes = new byte[len + CharsGroupSizes.Length * 2];

      RuntimeHelpers.ExecuteCodeWithGuaranteedCleanup(
              delegate
              {
                // Generate a set of cryptographically strong random bytes
                cryptoProvider.GetBytes(bytes);

                // Use the first section of the byte buffer to select random
                // characters from the pool to populate the string
                int i = 0;
                // Taking byte % 90 is not uniform, because 256 is not a multiple of 90.
                for (i = 0; i < len; i++)
                {
                  password.AppendChar(AllChars[bytes[i] % AllChars.Length]);
                }

                // Get a list of all random available strng positions
                List<int> availableRanges = Enumerable.Range(0, len).ToList();

                // Using the next section of the random bytes, choose a character in each defined group size to
                // ensure that the password meets the requirements of CIM_PasswordPolicy
                int start = 0;
                foreach (int charGroupSize in CharsGroupSizes)
                {
                  // Get the subset of all available characters that is in this group
                  char[] subset = AllChars.Skip(start).Take(charGroupSize).ToArray();

                  // Select a random position in the string that doesn't already have a character
                  int position = availableRanges[bytes[i] % availableRanges.Count];
                  // Uses the same random byte and the same list count as the line above, so it
                  // removes exactly the position just chosen.
                  availableRanges.RemoveAt(bytes[i] % availableRanges.Count);
                  i++;

                  // And store a random character from this group in that position
                  password.SetAt(position, subset[(bytes[i] % charGroupSize)]);

                  i++;
                  start += charGroupSize;
                }
              },
              delegate
              {
                // Clear out the bytes from memory
                Array.Clear(bytes, 0, bytes.Length);
                cryptoProvider.Dispose();
              }, null);
      // The returned string is left writable, unlike ConvertToSecureString results.
      return password;
    }

    // Array containing all possible characters we may select from
    private static readonly char[] AllChars =
      "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz~!@#$%^&*()-+=[]{}\\|;'`<>./?"
        .ToCharArray();

    // Array containing the size of each character group in AllChars
    private static readonly int[] CharsGroupSizes = new int[] { 10, 26, 26, 28 };

    [Obsolete("This function is NOT secure and ONLY kept around for INSOL password hash backwards compatibility.")]
    public static SecureString ComputeSHA256HashLegacy(this SecureString input)
    {
      return ComputeSHA256Hash(input, true);
    }

    public static SecureString ComputeSHA256Hash(this SecureString input)
    {
      return ComputeSHA256Hash(input, false);
    }

    private static SecureString ComputeSHA256Hash(SecureString input, bool legacy)
    {
      SecureString secureHashedPassword = new SecureString();
      SHA256 sha = new SHA256Cng();

      // The legacy implementation used 1 byte (8 bit) per char, blowing away the high order bits
      // UTF16 uses 2 bytes per char (16 bit), but for U.S. English is exactly the same as UTF8 except for additional leading 7 0 bits per char
      // ANSI and UTF8 are exactly equivalent for the English character range (0x0000-0x007F), and the high order bits will always be zero
      // so the legacy format is entirely implicitly equal to converting to ANSI/UTF8
      int inputBytesLength = legacy ? input.Length : input.Length * 2;

      byte[] inputBytes = new byte[inputBytesLength];
      // 256-bit hash, so 32 bytes. This initial buffer is replaced by ComputeHash's result, and
      // the cleanup clears whichever array is current.
      byte[] computeHashBytes = new byte[sha.HashSize / 8];
      char[] base64Chars = new char[computeHashBytes.Length * 2];

      IntPtr pstr = IntPtr.Zero;

      RuntimeHelpers.ExecuteCodeWithGuaranteedCleanup(
              delegate
              {
                // The cleanup must free with the matching Ansi or Unicode routine, chosen by the
                // same flag.
                pstr = legacy ? Marshal.SecureStringToGlobalAllocAnsi(input) : Marshal.SecureStringToGlobalAllocUnicode(input);
                Marshal.Copy(pstr, inputBytes, 0, inputBytes.Length);

                computeHashBytes = sha.ComputeHash(inputBytes);
                // 32 bytes encode to 44 Base64 characters. The returned SecureString is read-only.
                base64Chars = Convert.ToBase64String(computeHashBytes).ToCharArray();

                secureHashedPassword = ConvertToSecureString(base64Chars);
              },
              delegate
              {
                Array.Clear(inputBytes, 0, inputBytes.Length);
                Array.Clear(computeHashBytes, 0, computeHashBytes.Length);
                Array.Clear(base64Chars, 0, base64Chars.Length);
                sha.Dispose();
                if (pstr != IntPtr.Zero)
                {
                  if (legacy)
                  {
                    Marshal.ZeroFreeGlobalAllocAnsi(pstr);
                  }
                  else
                  {
                    Marshal.ZeroFreeGlobalAllocUnicode(pstr);
                  }
                }
              }, null);
      return secureHashedPassword;
    }

    // PBKDF2 rounds of ComputeSaltedHash, and its salt length in Base64 characters (16 bytes).
    private const int SaltedHashIterations = 10000;
    private const int SaltChars = 24;

    /// <summary>
    /// Salted PBKDF2 (HMAC-SHA256) hash of the UTF-16 text: 24 Base64 characters of salt followed by
    /// the 44 Base64 characters of the 32-byte hash. The salt is taken from <paramref name="stored"/>
    /// when it holds such a hash, so that hash can be checked; otherwise a new random salt is drawn.
    /// </summary>
    public static SecureString ComputeSaltedHash(this SecureString input, SecureString stored)
    {
      SecureString secureHashedPassword = null;
      char[] salt = new char[SaltChars];
      byte[] inputBytes = new byte[input.Length * 2];
      byte[] computeHashBytes = new byte[0];
      char[] hashChars = new char[0];
      IntPtr pstr = IntPtr.Zero;

      RuntimeHelpers.ExecuteCodeWithGuaranteedCleanup(
              delegate
              {
                if (stored != null && stored.Length == SaltChars + 44)
                {
                  pstr = Marshal.SecureStringToGlobalAllocUnicode(stored);
                  Marshal.Copy(pstr, salt, 0, SaltChars);
                  Marshal.ZeroFreeGlobalAllocUnicode(pstr);
                  pstr = IntPtr.Zero;
                }
                else
                {
                  using (RNGCryptoServiceProvider cryptoProvider = new RNGCryptoServiceProvider())
                  {
                    byte[] saltBytes = new byte[16];
                    cryptoProvider.GetBytes(saltBytes);
                    salt = Convert.ToBase64String(saltBytes).ToCharArray();
                  }
                }
                pstr = Marshal.SecureStringToGlobalAllocUnicode(input);
                Marshal.Copy(pstr, inputBytes, 0, inputBytes.Length);
                using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(inputBytes, Encoding.ASCII.GetBytes(salt), SaltedHashIterations, HashAlgorithmName.SHA256))
                {
                  computeHashBytes = pbkdf2.GetBytes(32);
                }
                hashChars = (new string(salt) + Convert.ToBase64String(computeHashBytes)).ToCharArray();
                secureHashedPassword = ConvertToSecureString(hashChars);
              },
              delegate
              {
                Array.Clear(inputBytes, 0, inputBytes.Length);
                Array.Clear(computeHashBytes, 0, computeHashBytes.Length);
                Array.Clear(hashChars, 0, hashChars.Length);
                if (pstr != IntPtr.Zero)
                {
                  Marshal.ZeroFreeGlobalAllocUnicode(pstr);
                }
              }, null);
      return secureHashedPassword;
    }

    /// <summary>
    /// Put the secure string onto the untrusted heap temporarily for RSA encryption of data using a public key
    ///
    /// The system encryption method (DPAPI) prevents 3rd-party user processes from accessing secret keys, however
    /// we must still be mindful to guard the user PW as well as portions of our runtime cryptographic keys from
    /// inappropriate disclosure
    ///
    /// </summary>
    /// <param name="input">User password (or other sensitive content) meant to be encrypted</param>
    /// <returns>Ciphertext of the data encrypted with the indicated public key using RSAOAEPSHA1</returns>
    public static byte[] SecStringToRSA(SecureString input, RSAParameters publicKey)
    {
      if (input == null)
      {
        return null;
      }
      // Copies exactly Length * 2 bytes of UTF-16, with no terminator. OAEP-SHA1 limits plaintext
      // to the key size in bytes minus 42, so long inputs make Encrypt throw.
      byte[] bytes = new byte[input.Length * 2];
      IntPtr pstr = IntPtr.Zero;
      byte[] output = null;

      RuntimeHelpers.ExecuteCodeWithGuaranteedCleanup(
              delegate
              {
                pstr = Marshal.SecureStringToGlobalAllocUnicode(input);
                Marshal.Copy(pstr, bytes, 0, bytes.Length);
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                {
                  rsa.ImportParameters(publicKey);
                  // The cleanup still zeros the plaintext bytes and the unmanaged copy when Encrypt
                  // throws, and the exception then propagates.
                  output = rsa.Encrypt(bytes, true);//useOAEP
                }
              },
              delegate
              {
                Array.Clear(bytes, 0, bytes.Length);
                if (pstr != IntPtr.Zero)
                {
                  Marshal.ZeroFreeGlobalAllocUnicode(pstr);
                  pstr = IntPtr.Zero;
                }
              }, null);
      return output;
    }

    /// <summary>
    /// Decrypts RSA ciphertext into a SecureString, keeping the plaintext on the
    /// untrusted heap only temporarily.
    ///
    /// The system encryption method (DPAPI) prevents 3rd-party user processes from accessing secret keys, however
    /// we must still be mindful to guard the user PW as well as portions of our runtime cryptographic keys from
    /// inappropriate disclosure
    ///
    /// </summary>
    /// <param name="input">Ciphertext</param>
    /// <param name="rsa">An RSACryptoServiceProvider initialized with the party's private key so it can decrypt the incoming cipher text</param>
    /// <returns>An encrypted SecureString object containing the decrypted value indicated by the input ciphertext</returns>
    public static SecureString RSAToSecString(byte[] input, RSACryptoServiceProvider rsa)
    {
      if (input == null)
      {
        return null;
      }
      SecureString secStr = new SecureString();
      byte[] decryptedPassword = null;
      char[] chars = null;
      RuntimeHelpers.ExecuteCodeWithGuaranteedCleanup(
              delegate
              {
                // The plaintext must be UTF-16LE, as SecStringToRSA produces. The rsa argument
                // must hold a private key, and a null rsa throws.
                decryptedPassword = rsa.Decrypt(input, true);//useOAEP
                chars = Encoding.Unicode.GetChars(decryptedPassword);
                secStr = ConvertToSecureString(chars);
              },
              delegate
              {
                if (decryptedPassword != null)
                {
                  Array.Clear(decryptedPassword, 0, decryptedPassword.Length);
                }
                if (chars != null)
                {
                  Array.Clear(chars, 0, chars.Length);
                }
              }, null);
      return secStr;
    }

    public static bool SecureStringEqual(this SecureString s1, SecureString s2)
    {
      if (s1 == null)
      {
        throw new ArgumentNullException("s1");
      }
      if (s2 == null)
      {
        throw new ArgumentNullException("s2");
      }
      // Length is checked first, so a mismatch returns false without exposing either plaintext.
      if (s1.Length != s2.Length)
      {
        return false;
      }
      IntPtr bstr1 = IntPtr.Zero;
      IntPtr bstr2 = IntPtr.Zero;
      bool eq = true;

      RuntimeHelpers.ExecuteCodeWithGuaranteedCleanup(
              delegate
              {
                bstr1 = Marshal.SecureStringToBSTR(s1);
                bstr2 = Marshal.SecureStringToBSTR(s2);
                unsafe
                {
                  char* pstr1 = (char*)(bstr1.ToPointer());
                  char* pstr2 = (char*)(bstr2.ToPointer());
                  // The loop stops at the first NUL in either string, so characters after an
                  // embedded '\0' are not compared. It also returns at the first difference, so
                  // timing varies with the position of the mismatch.
                  for (; *pstr1 != 0 && *pstr2 != 0; pstr1++, pstr2++)
                  {
                    if (*pstr1 != *pstr2)
                    {
                      eq = false;
                      return;
                    }
                  }
                }
              },
              delegate
              {
                if (bstr1 != IntPtr.Zero)
                {
                  Marshal.ZeroFreeBSTR(bstr1);
                }
                if (bstr2 != IntPtr.Zero)
                {
                  Marshal.ZeroFreeBSTR(bstr2);
                }
              }, null);
      return eq;
    }

    /// <summary>
    /// Put the secure string onto the untrusted heap temporarily to peek
    /// inside it.
    /// This routine checks the password to make sure it has at least one
    /// digit, symbol, uppercase and lowercase letter and at least 8 characters.
    /// The system encryption method(DPAPI) prevents 3rd-party user processes
    /// from accessing secret keys, however
    /// we must still be mindful to guard the user PW as well as portions of
    /// our runtime cryptographic keys from
    /// inappropriate disclosure
    /// </summary>
    /// <param name="passwordToCheck">
    /// The SecureString copy of the current password to check.
    /// </param>
    /// <returns>
    /// True if the secure string conforms to the password policy, false otherwise
    /// </returns>
    public static bool SecurePasswordCheck(SecureString passwordToCheck)
    {
      if (passwordToCheck == null)
      {
        return false;
      }

      // Initialize the BSTR pointer
      IntPtr passPtr = IntPtr.Zero;

      // Initialize the flag saying the password is OK
      bool ok = false;

      RuntimeHelpers.ExecuteCodeWithGuaranteedCleanup(
              delegate
              {
                passPtr = Marshal.SecureStringToBSTR(passwordToCheck);
                if (passPtr == IntPtr.Zero)
                {
                  ok = false;
                  return;
                }
                bool hasNum = false, hasSimb = false, hasBig = false,
                        hasSmall = false;
                int len = 0;
                unsafe
                {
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
                    else if ("[~!@#$%^&*()-+=\\[\\]{}\\\\|;'`<>./?]"
                            .IndexOf(*passChar) >= 0)
                    {
                      hasSimb = true;
                    }
                  }
                }
                // Requires all four classes and at least 8 characters. Characters outside every
                // class still count toward the length.
                ok = hasNum && (hasSimb != false) && (hasBig != false) &&
                        (hasSmall != false) && (len >= 8);
              },
              delegate
              {
                if (passPtr != IntPtr.Zero)
                {
                  Marshal.ZeroFreeBSTR(passPtr);
                }
              }, null);
      return ok;
    }

    // Converts an array of chars into a SecureString
    public static SecureString ConvertToSecureString(this char[] input)
    {
      SecureString sstr = new SecureString();
      foreach (char c in input)
      {
        sstr.AppendChar(c);
      }
      // Read-only, so callers cannot append or change characters. The caller must still clear the
      // source array.
      sstr.MakeReadOnly();
      return sstr;
    }
  }
}
