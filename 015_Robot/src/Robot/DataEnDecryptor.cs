/*
 * Encrypts a string into a file and decrypts such a file back, using DES with an 8-byte key and IV
 * built in the constructor. Both methods log any exception. On failure Encryptor returns false and
 * Decryptor returns null.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using Jalnotec.Common;

namespace Robot
{
	public class DataEnDecryptor
	{
		private byte[] Key;
		private byte[] IV;

		/// <summary>
		/// 金鑰值(Key)和初始化向量值(IV)長度為8
		/// </summary>
		public DataEnDecryptor(string pKey, string pIV)
		{
			string tmpKey;
			if(pKey == null)
				tmpKey = null;
			else if(pKey.Length > 8)
				tmpKey = pKey.Substring(0, 8);
			else
				tmpKey = pKey.PadRight(8, 'x');

			string tmpIV;
			if(pIV == null)
				tmpIV = null;
			else if(pIV.Length > 8)
				tmpIV = pIV.Substring(0, 8);
			else
				tmpIV = pIV.PadRight(8, 'x');

			if(pKey != null)
				Key =  Encoding.ASCII.GetBytes(tmpKey);
			else
				Key =  Encoding.ASCII.GetBytes("abcd1234");

			if(pIV != null)
				IV = Encoding.ASCII.GetBytes(tmpIV);
			else
				IV = Encoding.ASCII.GetBytes("efgh5678");
		}

		/// <summary>
		/// The text is encoded as UTF-8 and written to a new file, replacing any file already
		/// there. Closing the CryptoStream in finally writes the final padded block.
		/// </summary>
		public bool Encryptor(string data, string Outputfile)
		{
			bool tmp = false;
			byte[] inputs  = null;
			DESCryptoServiceProvider myDES = null;
			ICryptoTransform ict = null;
			FileStream fout =  null;
			CryptoStream cs = null;

			try{
				inputs = Encoding.UTF8.GetBytes(data);

				myDES = new DESCryptoServiceProvider();
				myDES.Key = Key;
				myDES.IV = IV;

				ict = myDES.CreateEncryptor(myDES.Key, myDES.IV);
				fout =  new FileStream(Outputfile, FileMode.Create, FileAccess.Write);
				cs = new CryptoStream(fout, ict, CryptoStreamMode.Write);
				cs.Write(inputs, 0, inputs.Length);

				tmp = true;
			}catch( Exception e){
				tmp = false;
				EventLogs.WriteErrorLog("Encryptor(" + Outputfile + ") \tException : " + e.ToString());
			}finally{
				if(cs != null)
					cs.Close();

				if(fout != null)
					fout.Close();
			}
			return tmp;
		}


		
		/// <summary>
		/// Returns null when the file is missing or decryption fails. Otherwise the StreamReader
		/// reads the decrypted bytes back as text.
		/// </summary>
		public string Decryptor(string Inputfile)
		{
			string Place = null;

			if(File.Exists(Inputfile) == false)
				return null;

			DESCryptoServiceProvider myDES = null;
			ICryptoTransform ict = null;
			FileStream fin =  null;
			CryptoStream cs = null;
			StreamReader sr = null;

			try{
				myDES = new DESCryptoServiceProvider();
				myDES.Key = Key;
				myDES.IV = IV;

				ict = myDES.CreateDecryptor(myDES.Key, myDES.IV);

				fin = new FileStream(Inputfile, FileMode.Open, FileAccess.Read);
				cs = new CryptoStream(fin, ict, CryptoStreamMode.Read);
				sr = new StreamReader(cs);

				Place =sr.ReadToEnd();
			}catch( Exception e){
				EventLogs.WriteErrorLog("Decryptor(" + Inputfile + ") \tException : " + e.ToString());
			}finally{
				if(cs != null)
					cs.Close();
				if(fin != null)
					fin.Close();
				if(sr != null)
					sr.Close();
			}

			return Place;

		}
	}
}
