/*
 * Plain data record pairing a country's numeric id with its tag and name.
 */
namespace stGeo
{
	public class stGeoCountry
	{
		public System.Int32 Id { get; set; }
		public System.String Tag { get; set; }
		public System.String Name { get; set; }
	}
}
