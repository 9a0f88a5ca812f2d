namespace stGeo.Properties
{
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;
		
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					resourceMan = new global::System.Resources.ResourceManager("stGeo.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}
		
		internal static string GeoPbASN
		{
			get
			{
				return ResourceManager.GetString("GeoPbASN");
			}
		}
		
		internal static string GeoPbCountry
		{
			get
			{
				return ResourceManager.GetString("GeoPbCountry");
			}
		}
		
		internal static string GeoPbMerge
		{
			get
			{
				return ResourceManager.GetString("GeoPbMerge");
			}
		}
		
		internal static string GeoBaseLoad
		{
			get
			{
				return ResourceManager.GetString("GeoBaseLoad");
			}
		}
		
		internal static string GeoMaxMindFileNotFound
		{
			get
			{
				return ResourceManager.GetString("GeoMaxMindFileNotFound");
			}
		}
		
		internal static string GeoMaxMindListEmpty
		{
			get
			{
				return ResourceManager.GetString("GeoMaxMindListEmpty");
			}
		}
	}
}
