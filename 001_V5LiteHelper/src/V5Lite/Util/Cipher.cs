/*
 * Wraps Windows DPAPI with CurrentUser scope; the entropy string is encoded as UTF-16 and must
 * match between Protect and Unprotect, or Unprotect throws.
 */
using System.Security.Cryptography;
using System.Text;

namespace V5Lite.Util
{
    /// <summary>
    /// 現在のユーザーに限って復号できる形でデータを暗号化する(DPAPI)
    /// </summary>
    public class Cipher
    {
        public byte[] Protect(byte[] data, string entropy)
        {
            return ProtectedData.Protect(data, Encoding.Unicode.GetBytes(entropy), DataProtectionScope.CurrentUser);
        }

        public byte[] Unprotect(byte[] encryptedData, string entropy)
        {
            return ProtectedData.Unprotect(encryptedData, Encoding.Unicode.GetBytes(entropy), DataProtectionScope.CurrentUser);
        }
    }
}
