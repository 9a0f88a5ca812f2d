/*
 * Plain record holding a 32-bit address range with its AS number and country id.
 */
namespace stGeo
{
	public class stGeoRange
	{
		public System.UInt32 ipStart { get; set; }
		public System.UInt32 ipEnd { get; set; }
		public System.Int32 ipASNumber { get; set; }
		public System.Int32 ipCountry { get; set; }
	}
}
