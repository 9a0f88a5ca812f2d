namespace stGeo.Properties
{
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
	{
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
		
		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}
		
		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("stGeoData.dat")]
		public string stFileGeoData
		{
			get
			{
				return ((string)(this["stFileGeoData"]));
			}
		}
		
		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("GeoIPASNum2.csv")]
		public string stFileMaxMindASN
		{
			get
			{
				return ((string)(this["stFileMaxMindASN"]));
			}
		}
		
		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("GeoIPCountryWhois.csv")]
		public string stFileMaxMindCountry
		{
			get
			{
				return ((string)(this["stFileMaxMindCountry"]));
			}
		}
		
		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("GeoIPASNum2.zip")]
		public string stZipFileMaxMindASN
		{
			get
			{
				return ((string)(this["stZipFileMaxMindASN"]));
			}
		}
		
		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("GeoIPCountryCSV.zip")]
		public string stZipFileMaxMindCountry
		{
			get
			{
				return ((string)(this["stZipFileMaxMindCountry"]));
			}
		}
		
		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("http://geolite.maxmind.com/download/geoip/database/asnum/GeoIPASNum2.zip")]
		public string stMaxMindDownloadASNURL
		{
			get
			{
				return ((string)(this["stMaxMindDownloadASNURL"]));
			}
		}
		
		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("http://geolite.maxmind.com/download/geoip/database/GeoIPCountryCSV.zip")]
		public string stMaxMindDownloadCountryURL
		{
			get
			{
				return ((string)(this["stMaxMindDownloadCountryURL"]));
			}
		}
		
		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("AS")]
		public string stMaxMindASNPrefix
		{
			get
			{
				return ((string)(this["stMaxMindASNPrefix"]));
			}
		}
	}
}
