/*
 * Encrypts or decrypts a byte range with Rijndael, using a key and IV derived from a password by
 * PBKDF2 (Rfc2898DeriveBytes). Both directions derive the key material the same way, so decryption
 * needs the same password and the same account ID bytes that encryption used. A
 * CryptographicException in the transform is caught, and the method then returns null.
 */
using System;
using System.Linq;
using System.Text;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Services;

using Debug=Sce.PlayStation.Core.Utility.Debug;

using System.Security.Cryptography;
using System.Text;

/**
 * UTF-8テキストを、指定したパスワードワードで保護したり、保護されたファイルを解除する
 */



/// <summary>
/// 暗号化を行う
/// </summary>
public class TelvefenEncrypt
{
    public static byte[] encrypt( byte[] src , int offset , int size , string password )
    {
    	byte[] dstBuffer = null;

		//-- キー、IV作成
		byte[] key;
		byte[] IV;
		// Key and block sizes come from the RijndaelManaged defaults, so the derived lengths
		// follow what it reports.
		RijndaelManaged rijndael = new RijndaelManaged();
		generateKeyFromPassword( out key , out IV , password , rijndael.KeySize , rijndael.BlockSize );
		rijndael.Key = key;
		rijndael.IV = IV;
		
		//-- 暗号化
        ICryptoTransform encryptor = rijndael.CreateEncryptor();
        try
        {
        	dstBuffer = encryptor.TransformFinalBlock( src , offset , size );
		}
		catch ( CryptographicException )
		{
		}

        encryptor.Dispose();
        return dstBuffer;
    }



    public static byte[] decrypt( byte[] src , int offset , int size , string password )
    {
    	byte[] dstBuffer = null;

		//-- キー、IV作成
		byte[] key;
		byte[] IV;
		RijndaelManaged rijndael = new RijndaelManaged();
		generateKeyFromPassword( out key , out IV , password , rijndael.KeySize , rijndael.BlockSize );
		rijndael.Key = key;
		rijndael.IV = IV;

		//-- 複号化
        ICryptoTransform decryptor = rijndael.CreateDecryptor();
		try
		{
			// A wrong password or corrupt data usually surfaces here as a padding
			// CryptographicException, which leaves the result null.
			dstBuffer = decryptor.TransformFinalBlock( src , offset , size );
		}
		catch ( CryptographicException )
		{
		}
		
		decryptor.Dispose();
        return dstBuffer;
    }



    private static void generateKeyFromPassword( out byte[] dst_key , out byte[] dst_iv , string password , int size_key , int size_block )
    {
        byte[] salt = Encoding.UTF8.GetBytes( "PLACEHOLDER_SALT" );
        byte[] userId = AccountInformation.UniqueID;
        // Overlays the account's unique ID onto the salt byte by byte, up to the shorter length.
        // Zero ID bytes keep the original salt byte, so the salt varies per account.
        int maxLength = Math.Min( salt.Length , userId.Length );
        for( int i = 0 ; i < maxLength ; ++i )
        {
        	if( userId[i] > 0 )
        	{
	            salt[i] = userId[i];
	        }
        }
        
		Rfc2898DeriveBytes rdb = new Rfc2898DeriveBytes( password , salt );
		rdb.IterationCount = 1000;
		// Key and IV are read one after the other from a single PBKDF2 stream, so they are
		// different bytes. For example, a 256-bit key and a 128-bit block take 32 bytes, then 16.
		dst_key = rdb.GetBytes( size_key / 8 );
		dst_iv = rdb.GetBytes( size_block / 8 );
    }
}
