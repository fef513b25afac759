using System.Configuration;

namespace Zentetro.RegistryFunctions
{
	/// <summary>
	/// The gateway's address for every proxy and COM component: the appSettings key "gateway" of
	/// the program's .config when set, else the address the caller names. The file is opened
	/// itself because Mono's web-service classes, once loaded, empty ConfigurationManager.AppSettings.
	/// </summary>
	internal sealed class GatewaySetting
	{
		internal static string Address(string defaultAddress)
		{
			KeyValueConfigurationElement setting = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["gateway"];
			return (setting == null) ? defaultAddress : setting.Value;
		}
	}
}
