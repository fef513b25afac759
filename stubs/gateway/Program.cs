// Stand-in for the SMS gateway (not the real service): a small SOAP server on 127.0.0.1 that
// does the gateway's work with its own state. It serves the web methods of the project's proxies
// (ISOAPServerservice, IAuthenticationservice) and those the COM stand-ins in stubs/ call.
// Accounts come from a plain file (user, password, credits); every message it delivers or
// schedules is written as one line to the outbox file. Settings: Gateway.exe.config; the port
// and the outbox file may also be given as arguments.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;

class Gateway
{
	class Account
	{
		public string User, Password;
		public double Credits;
		public SortedList<int, KeyValuePair<string, string[]>> Groups = new SortedList<int, KeyValuePair<string, string[]>>();
	}

	// All the gateway's state: accounts by user name, the serials it issued, the outbox.
	static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
	static readonly Dictionary<string, Account> serials = new Dictionary<string, Account>();
	static string outbox;
	static int nextId = 1000;
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	static int Main(string[] args)
	{
		string here = AppDomain.CurrentDomain.BaseDirectory;
		string port = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["port"];
		outbox = Path.Combine(here, args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["outbox"]);
		// Message IDs go on from the outbox's, so that IDs stay unique across runs.
		if (File.Exists(outbox))
			nextId = File.ReadAllLines(outbox).Select(l => int.Parse(l.Split('\t')[4], inv) + 1).DefaultIfEmpty(nextId).Max();
		foreach (string line in File.ReadAllLines(Path.Combine(here, ConfigurationManager.AppSettings["accounts"])))
		{
			string[] f = line.Split('\t');
			if (line.StartsWith("#") || f.Length < 3)
				continue;
			accounts[f[0]] = new Account { User = f[0], Password = f[1], Credits = double.Parse(f[2], inv) };
		}
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Console.WriteLine("gateway stand-in on 127.0.0.1:" + port + ", outbox " + outbox);
		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			string reply;
			try
			{
				reply = Answer(new StreamReader(context.Request.InputStream).ReadToEnd());
			}
			catch (Exception ex)
			{
				context.Response.StatusCode = 500;
				reply = Envelope("<soap:Fault><faultcode>soap:Server</faultcode><faultstring>" + Escape(ex.Message) + "</faultstring></soap:Fault>");
			}
			byte[] body = Encoding.UTF8.GetBytes(reply);
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	static string Escape(string text)
	{
		return System.Security.SecurityElement.Escape(text ?? "");
	}

	static string Envelope(string body)
	{
		return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" + body + "</soap:Body></soap:Envelope>";
	}

	/// <summary>Reads a document/literal call, runs it and writes its response element.</summary>
	static string Answer(string request)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(request);
		XmlElement call = (XmlElement)doc.SelectSingleNode("/*[local-name()='Envelope']/*[local-name()='Body']/*");
		Dictionary<string, string> a = new Dictionary<string, string>();
		foreach (XmlNode n in call.ChildNodes)
			if (n is XmlElement)
				a[n.LocalName] = n.InnerText;
		List<KeyValuePair<string, string>> outs = new List<KeyValuePair<string, string>>();
		string result = Run(call.LocalName, a, outs);
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<{0}Response xmlns=\"{1}\"><{0}Result>{2}</{0}Result>", call.LocalName, call.NamespaceURI, Escape(result));
		foreach (KeyValuePair<string, string> o in outs)
			sb.AppendFormat("<{0}>{1}</{0}>", o.Key, Escape(o.Value));
		sb.AppendFormat("</{0}Response>", call.LocalName);
		return Envelope(sb.ToString());
	}

	static string Run(string method, Dictionary<string, string> a, List<KeyValuePair<string, string>> outs)
	{
		if (method == "RedWebServiceVersion")
			return "2.3 (stand-in)";
		if (method == "Login")
		{
			Account login;
			string serial = "";
			if (!accounts.TryGetValue(a["user"], out login) || login.Password != a["password"])
			{
				outs.Add(new KeyValuePair<string, string>("serial", ""));
				outs.Add(new KeyValuePair<string, string>("errorDescription", "Incorrect login details provided."));
				return "2";
			}
			serial = "SN" + Guid.NewGuid().ToString("N").Substring(0, 12).ToUpper();
			serials[serial] = login;
			outs.Add(new KeyValuePair<string, string>("serial", serial));
			outs.Add(new KeyValuePair<string, string>("errorDescription", ""));
			return "0";
		}
		Account account;
		if (!serials.TryGetValue(a["serial"], out account))
		{
			if (method == "GetListNames")
				outs.Add(new KeyValuePair<string, string>("composite", ""));
			if (method == "GetCreditsLeft")
				outs.Add(new KeyValuePair<string, string>("credits", "0"));
			if (method == "AddList")
				outs.Add(new KeyValuePair<string, string>("listID", "0"));
			if (method.StartsWith("Send"))
				outs.Add(new KeyValuePair<string, string>("messageIDs", ""));
			return "4";
		}
		switch (method)
		{
			case "GetCreditsLeft":
				outs.Add(new KeyValuePair<string, string>("credits", account.Credits.ToString(inv)));
				return "0";
			case "GetListNames":
				outs.Add(new KeyValuePair<string, string>("composite", string.Join(";", account.Groups.Select(g => g.Key + ";" + g.Value.Key + ";" + g.Value.Value.Length))));
				return "0";
			case "AddList":
				string[] members = a["members"].Split(',', ';').Select(m => m.Trim()).Where(ValidNumber).ToArray();
				if (members.Length == 0)
				{
					outs.Add(new KeyValuePair<string, string>("listID", "0"));
					return "8";
				}
				int listID = account.Groups.Count == 0 ? 1 : account.Groups.Keys.Max() + 1;
				account.Groups[listID] = new KeyValuePair<string, string[]>(a["listName"], members);
				outs.Add(new KeyValuePair<string, string>("listID", listID.ToString(inv)));
				return "0";
			case "DeleteList":
				account.Groups.Remove(int.Parse(a["listID"], inv));
				return "0";
			case "DeleteSchedule":
				return Unschedule(a["messageIDs"]);
			case "SendTextSMS":
			case "SendMMS":
				return Deliver(account, method, a, outs);
		}
		throw new ArgumentException("Unknown method " + method);
	}

	/// <summary>
	/// Sends (or schedules) one text to every destination in a ';' list of numbers, "Name" numbers
	/// and group names; answers 8 when some are no valid number, the good ones still sent.
	/// </summary>
	static string Deliver(Account account, string method, Dictionary<string, string> a, List<KeyValuePair<string, string>> outs)
	{
		List<string> numbers = new List<string>();
		bool invalid = false;
		foreach (string item in a["destination"].Split(';'))
		{
			string number = item.Trim();
			if (number.StartsWith("\"") && number.IndexOf('"', 1) > 0)
				number = number.Substring(number.IndexOf('"', 1) + 1).Trim();
			KeyValuePair<string, string[]> group = account.Groups.Values.FirstOrDefault(g => g.Key.Equals(number, StringComparison.OrdinalIgnoreCase));
			if (group.Value != null)
				numbers.AddRange(group.Value);
			else if (ValidNumber(number))
				numbers.Add(number);
			else
				invalid = true;
		}
		if (account.Credits < numbers.Count)
		{
			outs.Add(new KeyValuePair<string, string>("messageIDs", ""));
			return "12";
		}
		double when = double.Parse(a["scheduleDate"], inv);
		string kind = when != 0 ? "scheduled for " + DateTime.FromOADate(when).ToString("yyyy-MM-dd HH:mm", inv) : "sent";
		string text = a["message"].Replace("\r", "").Replace("\n", "\\n");
		if (method == "SendMMS")
			text += "\t[MMS " + a["fileName"] + ", " + Convert.FromBase64String(a["content"]).Length + " bytes]";
		List<string> ids = new List<string>();
		foreach (string number in numbers)
		{
			string id = (nextId++).ToString(inv);
			ids.Add(number + ":" + id);
			account.Credits--;
			File.AppendAllText(outbox, string.Join("\t", new string[] { DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", inv), kind, number, a["originator"], id, text }) + "\n");
		}
		outs.Add(new KeyValuePair<string, string>("messageIDs", string.Join(",", ids)));
		return invalid ? "8" : "0";
	}

	static bool ValidNumber(string number)
	{
		string digits = new string(number.Where(c => !" -()".Contains(c)).ToArray()).TrimStart('+');
		return digits.Length >= 8 && digits.Length <= 15 && digits.All(char.IsDigit);
	}

	/// <summary>Takes the scheduled messages with these IDs ("number:id" or "id", ',' list) out of the outbox.</summary>
	static string Unschedule(string messageIDs)
	{
		HashSet<string> ids = new HashSet<string>(messageIDs.Split(',').Select(i => i.Substring(i.LastIndexOf(':') + 1).Trim()));
		if (!File.Exists(outbox))
			return "0";
		File.WriteAllLines(outbox, File.ReadAllLines(outbox).Where(l => !(l.Split('\t')[1].StartsWith("scheduled") && ids.Contains(l.Split('\t')[4]))).ToArray());
		return "0";
	}
}
