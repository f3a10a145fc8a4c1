// Stand-in for FSCAPIATLLib.KENCAPIClass, the COM certificate-signing component (FSCAPI ATL
// library) that signs order messages with the user's certificate. Plain stand-in: only the
// members the callers use (SetCodePage, FSCAPISign, GetErrorCode). It signs for real with a
// certificate of the current user's "My" store whose subject names the CN; with no such
// certificate (or no private key) it returns "" and GetErrorCode() is non-zero, as the COM
// component does when no certificate can be selected.
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace FSCAPIATLLib
{
	public class KENCAPIClass
	{
		public const int FSCAPI_OK = 0;
		public const int FSCAPI_ERR_NO_CERT = 5001;
		public const int FSCAPI_ERR_SIGN = 5002;

		private int mCodePage = 0;
		private int mErrorCode = FSCAPI_OK;

		public void SetCodePage(int codePage)
		{
			mCodePage = codePage;
		}

		public int GetErrorCode()
		{
			return mErrorCode;
		}

		/// <summary>
		/// Signs data (converted with the code page set by SetCodePage) with the certificate whose
		/// subject contains cn; returns the base64 RSA/SHA1 PKCS#1 signature, or "" on failure.
		/// </summary>
		public string FSCAPISign(string cn, string data, int flags, int reserved)
		{
			mErrorCode = FSCAPI_OK;
			X509Certificate2 cert = FindCertificate(cn);
			// A probe such as FSCAPISign("CHECK", subject + "CN = ...") selects by the CN in the data.
			if (cert == null && data != null && data.LastIndexOf("CN") >= 0)
				cert = FindCertificate(data.Substring(data.LastIndexOf("CN")));
			if (cert == null)
			{
				mErrorCode = FSCAPI_ERR_NO_CERT;
				return "";
			}
			try
			{
				RSA rsa = cert.GetRSAPrivateKey();
				if (rsa == null)
				{
					mErrorCode = FSCAPI_ERR_NO_CERT;
					return "";
				}
				byte[] bytes = GetEncoding().GetBytes(data == null ? "" : data);
				byte[] signature = rsa.SignData(bytes, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
				return Convert.ToBase64String(signature);
			}
			catch (Exception)
			{
				mErrorCode = FSCAPI_ERR_SIGN;
				return "";
			}
		}

		private Encoding GetEncoding()
		{
			try
			{
				if (mCodePage != 0)
					return Encoding.GetEncoding(mCodePage);
			}
			catch (Exception)
			{
			}
			return Encoding.Default;
		}

		private static X509Certificate2 FindCertificate(string cn)
		{
			string name = cn == null ? "" : cn.Trim();
			if (name.StartsWith("CN", StringComparison.OrdinalIgnoreCase))
			{
				int eq = name.IndexOf('=');
				if (eq >= 0) name = name.Substring(eq + 1).Trim();
			}
			X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
			try
			{
				store.Open(OpenFlags.ReadOnly);
				foreach (X509Certificate2 cert in store.Certificates)
				{
					if (!cert.HasPrivateKey) continue;
					if (DateTime.Now < cert.NotBefore || DateTime.Now > cert.NotAfter) continue;
					if (name == "" || cert.Subject.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
						return cert;
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				store.Close();
			}
			return null;
		}
	}
}
