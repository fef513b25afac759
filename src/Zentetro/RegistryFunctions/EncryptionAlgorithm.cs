/*
 * Defines an enum listing four symmetric encryption algorithms, with values starting at one.
 */
using System.Windows.Forms;
using System.Web;
using System.Security.Cryptography;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Data.SqlClient ; 
using Microsoft.Win32 ; 

// for serialization
using System.Runtime.Serialization.Formatters.Binary;

// Encryption algorithms
namespace Zentetro.RegistryFunctions
{
	public enum EncryptionAlgorithm
	{
		/// <summary>
		/// Starting at 1 makes Rc2, Rijndael and TripleDes 2, 3 and 4, so no member equals zero.
		/// </summary>
		Des = 1,
		Rc2,
		Rijndael,
		TripleDes
	}


}
