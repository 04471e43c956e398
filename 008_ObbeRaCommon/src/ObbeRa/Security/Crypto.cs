using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ObbeRa.Security
{
	/// <summary>
	/// Symmetric cipher (AES: Rijndael with a 128-bit block, CBC, PKCS7) keyed by the key and IV its
	/// caller passes. Text is UTF-8 inside and Base64 outside.
	/// </summary>
	public class Crypto : IDisposable
	{
		private readonly RijndaelManaged m_objAlgorithm = new RijndaelManaged();

		public Crypto(byte[] aKey, byte[] aIV)
		{
			m_objAlgorithm.BlockSize = 128;
			m_objAlgorithm.Mode = CipherMode.CBC;
			m_objAlgorithm.Padding = PaddingMode.PKCS7;
			m_objAlgorithm.Key = aKey;
			m_objAlgorithm.IV = aIV;
		}

		public string Encrypt(string strData)
		{
			using (ICryptoTransform objTransform = m_objAlgorithm.CreateEncryptor())
			{
				byte[] aData = Encoding.UTF8.GetBytes(strData);
				return Convert.ToBase64String(objTransform.TransformFinalBlock(aData, 0, aData.Length));
			}
		}

		public string Decrypt(string strEncrypted)
		{
			using (ICryptoTransform objTransform = m_objAlgorithm.CreateDecryptor())
			{
				byte[] aData = Convert.FromBase64String(strEncrypted);
				return Encoding.UTF8.GetString(objTransform.TransformFinalBlock(aData, 0, aData.Length));
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			m_objAlgorithm.Clear();
		}

		#endregion
	}
}
