/*
 * Checks whether a string looks like an email address, using a pattern match on a local part, an
 * @, a domain and a final suffix of two to four letters.
 */
using System;

namespace Zentetro.AccountControls
{
	public class RegularExpressions
	{

		/// <summary>
		/// Validates an expression, see 
		/// http://www.regular-expressions.info/email.html
		/// </summary>
		public static bool ValidateEmail(string email)
		{
			try
			{				
				System.Text.RegularExpressions.Regex emailRegEx = new System.Text.RegularExpressions.Regex(
					"^[\\w?'\\.\\-]+@[a-zA-Z0-9\\-]+(\\.[a-zA-Z0-9\\-]{1,})*(\\.[a-zA-Z]{2,4}){1,2}$");

				return emailRegEx.Match(email).Success;

			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
	}
}
