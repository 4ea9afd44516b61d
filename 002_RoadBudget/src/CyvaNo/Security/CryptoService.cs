/*
 * Encrypts strings with DES into Base64 and back, and computes an HMAC-SHA1 digest, deriving every
 * key from text. A key string is MD5-hashed, that hash keys an HMAC-SHA1 over the key or IV text,
 * and eight bytes of the result become the DES key or IV. Encode and Decode need the same key, iv
 * and hashKey strings to round-trip.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace CyvaNo.Security
{
	internal class CryptoService
	{
		internal CryptoService()
		{
		}

		/// <summary>
		/// ASCII turns characters outside 0–127 into '?', so keys that differ only in such
		/// characters derive the same bytes.
		/// </summary>
		protected static Byte[] ConvertStringToByteArray(String s)
		{
			return (new ASCIIEncoding()).GetBytes(s);
		}
		
		protected Byte[] HashKey(String s) 
		{
			Byte[] _ret;
			Byte[] _temp;
			Byte[] _data=ConvertStringToByteArray(s);
			MD5 _md5= new MD5CryptoServiceProvider();
			_ret =_md5.ComputeHash(_data);
			_temp=new Byte[8];
			for(int i=0;i<=15;i+=2)
			{
				_temp[i%2]=_ret[i];
			}
			return _temp;				  
		}  
		/// <summary>
		/// Returns eight bytes, the size DES needs for its key and IV.
		/// </summary>
		protected Byte[] HashKey(String s,String key) 
		{
			Byte[] _ret;
			Byte[] _temp;
			Byte[] _hashedKey=HashKey(key);
			Byte[] _data=ConvertStringToByteArray(s);
			HMACSHA1 _sha1=new HMACSHA1(_hashedKey);
			_ret =_sha1.ComputeHash(_data);
			_temp=new Byte[8];
			for(int i=0;i<=15;i+=2)
			{
				_temp[i%2]=_ret[i];
			}
			return _temp;				  
		} 
		
		/// <summary>
		/// Returns the full 20-byte HMAC-SHA1 of s, keyed as in the DES key derivation.
		/// </summary>
		internal Byte[] DoHash(String s,String key) 
		{
			Byte[] _hashedKey=HashKey(key);
			Byte[] _data=ConvertStringToByteArray(s);
			HMACSHA1 _sha1=new HMACSHA1(_hashedKey);
			return _sha1.ComputeHash(_data);	
		} 

		internal string Encode(string s,string key,string iv,string hashKey)
		{
			if(s==null)
				return null;

			DESCryptoServiceProvider _des=new DESCryptoServiceProvider();
			_des.Key  = this.HashKey(key,hashKey);
			_des.IV   = this.HashKey(iv,hashKey); 
			MemoryStream _mstream=new MemoryStream();
			CryptoStream _cstream=new CryptoStream(_mstream,_des.CreateEncryptor(),
				CryptoStreamMode.Write);
			StreamWriter _writer=new StreamWriter(_cstream);
			_writer.Write(s);
			_writer.Flush();
			// FlushFinalBlock writes the padded last block; an empty s still gives one 8-byte
			// block.
			_cstream.FlushFinalBlock();
			_mstream.Flush();
			_des.Clear();

			// GetBuffer can be longer than the data, so only Length bytes are encoded.
			return System.Convert.ToBase64String(_mstream.GetBuffer(),0,(int)_mstream.Length);	
		}

		internal string Decode(string s,string key,string iv,string hashKey)
		{
			if(s==null)
				return null;

			DESCryptoServiceProvider _des=new DESCryptoServiceProvider();
			_des.Key  = this.HashKey(key,hashKey);
			_des.IV   = this.HashKey(iv,hashKey); 

			// Malformed Base64 throws here, outside the try, so it reaches the caller.
			byte[] _bytes = System.Convert.FromBase64String(s);
			MemoryStream _mstream=new MemoryStream(_bytes);
			CryptoStream _cstream=new CryptoStream(_mstream,_des.CreateDecryptor(),
				CryptoStreamMode.Read);	    
			string _oStr=null;
			// A decrypt or read failure, such as bad padding from mismatched strings, is swallowed
			// and null is returned.
			try
			{
				StreamReader _reader=new StreamReader(_cstream);
				_oStr=_reader.ReadToEnd();
			} 
			catch
			{
			}
			finally
			{
				_des.Clear();
			}
			return _oStr;
		}
	}
}
