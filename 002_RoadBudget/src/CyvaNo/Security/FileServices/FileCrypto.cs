/*
 * Encrypts or decrypts a whole text file in place with the inherited DES helpers, clearing a
 * read-only flag for the rewrite and setting it again afterwards. It also writes a header block at
 * the start of a file, either zeros or bytes decrypted from ACCESS_HEAD.
 */
using System;
using System.IO;

namespace CyvaNo.Security.FileServices
{
	internal class FileCrypto:CryptoService
	{
		/// <summary>
		/// Base64 ciphertext; DecodeAccessData decrypts it with the caller's key, iv and hs, then
		/// Base64-decodes the result to raw bytes.
		/// </summary>
		private const string ACCESS_HEAD = @"7XfpR/zWdHpfV4fPdgcCwNDGIQ9ytFJxAwfC0WRN0TvTuhd3hYimBrjlxlknjaQnc7qcQPtnko6r2eSO/OdxuhATXbtzkj6yYSCFdtOdDqQ1RR5ZWTS+s6pFiE50gSxu7hU+aNRAiqKRjpeZu9BqWw==";

		internal FileCrypto()
		{
		}		
		
		internal void EncodeAccessData(string path,string key,string iv,string hs)
		{
			// Goes on only when key, iv and hs are all null, then overwrites the first 80 bytes
			// with zeros.
			if(key!=null||iv!=null||hs!=null) return;

			FileStream  fs =new FileStream(path,FileMode.Open,FileAccess.ReadWrite);  
			byte[] data=new byte[80];
			fs.Position=0;
			fs.Write(data,0,data.Length);  
			fs.Close();
		}
		
		internal void DecodeAccessData(string path,string key,string iv,string hs)
		{
			FileStream  fs =new FileStream(path,FileMode.Open,FileAccess.Write);  
			// With strings that don't match, Decode returns null and FromBase64String throws.
			string textData=Decode(ACCESS_HEAD,key,iv,hs);
			byte[] data=Convert.FromBase64String(textData);
			fs.Position=0;
			// Overwrites only the head of the file; a longer file keeps its remaining bytes and
			// length.
			fs.Write(data,0,data.Length);  
			fs.Close();
		}

		internal void EncodeFile(string path,string key,string iv,string hs)
		{
			// File.Exists is false for a null path, so null also returns quietly.
			if(path==string.Empty||!File.Exists(path))return;  

			FileAttributes fa=File.GetAttributes(path);
			if((fa & FileAttributes.ReadOnly)==FileAttributes.ReadOnly)
				File.SetAttributes(path,fa & ~FileAttributes.ReadOnly);

			StreamReader sr=new StreamReader(path);
			string textData=sr.ReadToEnd();
			sr.Close();
			
			string base64TextData=Encode(textData,key,iv,hs);
			
			StreamWriter sw=new StreamWriter(path,false);
			sw.Write(base64TextData);
			sw.Close();

			// The file always ends read-only, whether or not it was before.
			File.SetAttributes(path,fa | FileAttributes.ReadOnly);
		}
		
		internal void DecodeFile(string path,string key,string iv,string hs)
		{
			if(path==string.Empty||!File.Exists(path))return;  

			FileAttributes fa=File.GetAttributes(path);
			if((fa & FileAttributes.ReadOnly)==FileAttributes.ReadOnly)
				File.SetAttributes(path,fa & ~FileAttributes.ReadOnly);

			StreamReader sr=new StreamReader(path);
			string textData=sr.ReadToEnd();
			sr.Close();

			// A failed decrypt yields null, and writing null leaves the file empty.
			string plainData=Decode(textData,key,iv,hs);

			StreamWriter sw=new StreamWriter(path,false);
			sw.Write(plainData);
			sw.Close();

			File.SetAttributes(path,fa | FileAttributes.ReadOnly);
		}
	}
}
