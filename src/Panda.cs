/*
 * Encrypts ASCII text to a Base64 string with TripleDES in ECB mode and PKCS7 padding, and
 * decrypts it back with the same settings, so get(create(s, k), k) returns s for ASCII s. The
 * UTF-8 bytes of the key string are used directly as the key.
 */
using System;
using System.Security.Cryptography;
using System.Text;
 
public class Panda {
	
	public static string create(string toEncrypt, string key) 
	    {
	        byte[] keyArray;
	        // Non-ASCII characters encode as '?', so they do not survive the round trip. The
	        // output is whole 8-byte blocks: 5 input bytes give 8 (Base64 length 12), and 8 bytes
	        // give 16 (length 24).
	        byte[] toEncryptArray = Encoding.ASCII.GetBytes(toEncrypt);        
	        keyArray = UTF8Encoding.UTF8.GetBytes(key);
	        var tdes = new TripleDESCryptoServiceProvider();
	        tdes.KeySize = 128;        
	        // Setting Key overrides the KeySize set above. The key must encode to 16 or 24 bytes,
	        // or this throws.
	        tdes.Key = keyArray;
	        tdes.Mode = CipherMode.ECB;
	        tdes.Padding = PaddingMode.PKCS7;
	        ICryptoTransform cTransform = tdes.CreateEncryptor();
	        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
	        tdes.Clear();
	        return Convert.ToBase64String(resultArray, 0, resultArray.Length);
	    }
	
	public static string get(string toDecrypt, string key) 
    {
        byte[] keyArray;
        // Throws FormatException when the input is not valid Base64.
        byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);
        keyArray = Encoding.UTF8.GetBytes(key);
        var tdes = new TripleDESCryptoServiceProvider();
        tdes.KeySize = 128;
        tdes.Key = keyArray;
        tdes.Mode = CipherMode.ECB;
        tdes.Padding = PaddingMode.PKCS7;
        ICryptoTransform cTransform = tdes.CreateDecryptor();
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        tdes.Clear();
        return Encoding.UTF8.GetString(resultArray);
    }
}
