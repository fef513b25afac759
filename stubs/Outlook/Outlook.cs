// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), not the real interop:
// only the members the project uses, with Outlook's own enum values.
namespace Microsoft.Office.Interop.Outlook
{
	public enum OlImportance
	{
		olImportanceLow = 0,
		olImportanceNormal = 1,
		olImportanceHigh = 2
	}

	public enum OlSensitivity
	{
		olNormal = 0,
		olPersonal = 1,
		olPrivate = 2,
		olConfidential = 3
	}
}
