namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Encrypts passwords and connection strings through the server's own Crypto, so with the key
	/// and IV the server decrypts them with; "" stays "".
	/// </summary>
	internal sealed class Crypto
	{
		Crypto() { }

		internal static string Encrypt(string strData)
		{
			return AutomationServer.Crypto.Encrypt(strData);
		}

		internal static string Decrypt(string strEncrypted)
		{
			return AutomationServer.Crypto.Decrypt(strEncrypted);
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
