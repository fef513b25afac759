/*
 * Filters keystrokes in OnKeyPress: a digit or a control character always gets through, and each
 * mode adds a few punctuation characters to that set. Anything else is marked Handled, so the
 * TextBox never inserts it.
 */
using System;
using System.Windows.Forms;

namespace Zentetro.Controls.MaskedTextBox
{
	/// <summary>
	/// A TextBox that refuses typed characters outside the kind each set property names; with none
	/// set it takes any text. Control keys such as Backspace always pass.
	/// </summary>
	public class MaskedTextBox : System.Windows.Forms.TextBox
	{
		private bool _dateOnly;
		private bool _decimalOnly;
		private bool _digitOnly;
		private bool _ipAddrOnly;
		private bool _phoneWithAreaCode;
		private bool _ssnOnly;

		public bool DateOnly
		{
			get { return _dateOnly; }
			set { _dateOnly = value; }
		}

		public bool DecimalOnly
		{
			get { return _decimalOnly; }
			set { _decimalOnly = value; }
		}

		public bool DigitOnly
		{
			get { return _digitOnly; }
			set { _digitOnly = value; }
		}

		public bool IPAddrOnly
		{
			get { return _ipAddrOnly; }
			set { _ipAddrOnly = value; }
		}

		public bool PhoneWithAreaCode
		{
			get { return _phoneWithAreaCode; }
			set { _phoneWithAreaCode = value; }
		}

		public bool SSNOnly
		{
			get { return _ssnOnly; }
			set { _ssnOnly = value; }
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			string allowed = null;
			// Only the first set property counts, in the order digit, decimal, IP address, date,
			// phone, SSN; null means no mode is set.
			if (_digitOnly)
				allowed = "";
			else if (_decimalOnly)
				allowed = (Text.IndexOf('.') < 0) ? "." : "";
			else if (_ipAddrOnly)
				allowed = ".";
			else if (_dateOnly)
				allowed = "/";
			else if (_phoneWithAreaCode)
				allowed = "() -";
			else if (_ssnOnly)
				allowed = "-";
			if (allowed != null && !Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar) && allowed.IndexOf(e.KeyChar) < 0)
				e.Handled = true;
			base.OnKeyPress(e);
		}
	}
}
