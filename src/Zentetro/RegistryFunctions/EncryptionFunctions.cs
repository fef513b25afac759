using System;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

namespace Zentetro.RegistryFunctions
{
	[ComVisible( true )]
	public class EncryptionFunctions
	{
		// the Initialization vector and the key must be kept
		private byte[] encKey;
		private byte[] initVec;

		private ICryptoTransform GetCryptoServiceProvider( byte[] bytesKey, EncryptionAlgorithm AlgorithmID )
		{
			switch( AlgorithmID )
			{
				case EncryptionAlgorithm.Rijndael:
					Aes aes = Aes.Create();
					aes.Mode = CipherMode.CBC;
					// The key must be 16, 24 or 32 bytes; any other length throws CryptographicException.
					aes.Key = bytesKey;
					// the IV and key must be kept for encryption
					encKey = aes.Key;
					// AES makes a random IV when none is set, and the encryptor uses it, so this
					// copy is needed to decrypt later.
					initVec = aes.IV;
					return aes.CreateEncryptor();
                
				// Every algorithm except Rijndael (AES), including the other declared ones, ends here.
				default:
					throw new CryptographicException( "EncryptionFunctions.GetCryptoServiceProvider\nAlgorithm ID " + AlgorithmID + " is not supported" );
			}
		}

		enum EncryptionAlgorithm
		{
			Des = 1,
			TripleDes,
			Rc2,
			Rijndael,
			SimpleEncryption,
		};
	}

	[ComVisible( true )]
	public class RegistryException : ApplicationException
	{
		public RegistryException()
			: base( "Unable to read the registry" ) { }

		public RegistryException( string message )
			: base( message ) { }

		public RegistryException( string message, Exception InnerException )
			: base( message, InnerException ) { }
	}
}
