using System;
using System.Security.Cryptography;
using System.Text;
using Mars.Common.Logging;

namespace Mars.Common.Tools
{
	/// <summary>
	/// Encrypts short secrets (the admin password) for the current user, as Base64 text that a
	/// setting or a registry value can keep.
	/// </summary>
	public static class CryptServices
	{
		private static readonly byte[] Entropy = Encoding.UTF8.GetBytes("Mars.Common.CryptServices");

		public static string Encrypt(string text)
		{
			if(string.IsNullOrEmpty(text))
				return string.Empty;
			var data = ProtectedData.Protect(Encoding.UTF8.GetBytes(text), Entropy, DataProtectionScope.CurrentUser);
			return Convert.ToBase64String(data);
		}

		/// <summary>
		/// Nothing stored, or something that does not decrypt, reads as the empty text.
		/// </summary>
		public static string Decrypt(string text)
		{
			if(string.IsNullOrEmpty(text))
				return string.Empty;
			try
			{
				return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(text), Entropy, DataProtectionScope.CurrentUser));
			}
			catch(Exception e) when(e is FormatException || e is CryptographicException)
			{
				Log.Warn("Cannot decrypt: " + e.Message);
				return string.Empty;
			}
		}
	}
}
