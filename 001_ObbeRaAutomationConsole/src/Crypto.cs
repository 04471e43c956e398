namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Encrypts passwords and connection strings with the key and IV the server decrypts them with;
	/// "" stays "".
	/// </summary>
	internal sealed class Crypto
	{
		Crypto() { }

		internal static string Encrypt(string strData)
		{
			if (strData == null || strData.Length == 0)
				return "";

			using(Security.Crypto objCrypto = new Security.Crypto(
				new byte[32] /* KEY_PLACEHOLDER */,
				new byte[16] /* IV_PLACEHOLDER */))
			{
				return objCrypto.Encrypt(strData);
			}
		}
		internal static string Decrypt(string strEncrypted)
		{
			if (strEncrypted == null || strEncrypted.Length == 0)
				return "";

			using(Security.Crypto objCrypto = new Security.Crypto(
				new byte[32] /* KEY_PLACEHOLDER */,
				new byte[16] /* IV_PLACEHOLDER */))
			{
				return objCrypto.Decrypt(strEncrypted);
			}
		}

		/// <summary>
		/// As Decrypt, but gives "" for text that doesn't decrypt, since its callers show it at once.
		/// </summary>
		internal static string DecryptPassword(string strPassword)
		{
			try
			{
				return Decrypt(strPassword);
			}
			catch (System.Exception)
			{
				return "";
			}
		}
	}
}
