/*
 * Command-line demo that loads geo ranges from the directory given as the first argument. It
 * prints the range count and the first ten ranges, then turns each further argument from a country
 * tag into its id and name. It exits with 2 when no arguments are given, 1 on any exception and 0
 * otherwise.
 */
using System.Linq;

namespace stGeo.Example
{
	public static class Program
	{
		public static System.Int32 Main(System.String[] args)
		{
			if (args.Length < 1)
			{
				System.Console.Error.WriteLine("usage: dotnet run --project example -- DIR [TAG...]");
				return 2;
			}
			var msg = new stCore.IMessage
			{
				LogInfo = line => System.Console.WriteLine(line),
				ProgressBar = (bar, count, total, label, finished) =>
				{
					// Only the first step and the finishing call of each bar are printed, so a
					// long load does not flood the console.
					if (count == 1 || finished)
					{
						System.Console.WriteLine("bar {0}: {1}", bar, finished ? "finished" : label);
					}
				}
			};
			try
			{
				MaxMindUtil.iMsg = msg;
				var ranges = MaxMindUtil.getGeoData(args[0], ilog: msg);
				System.Console.WriteLine("{0} ranges", ranges.Count);
				foreach (var r in ranges.Take(10))
				{
					System.Console.WriteLine("{0}-{1} AS{2} {3} {4}", r.ipStart, r.ipEnd, r.ipASNumber, r.ipCountry.getCountryTagById(), r.ipCountry.getCountryName());
				}
				foreach (var tag in args.Skip(1))
				{
					var id = tag.getCountryIdByTag();
					System.Console.WriteLine("{0}: {1} {2}", tag, id, id.getCountryName());
				}
				return 0;
			}
			catch (System.Exception ex)
			{
				System.Console.Error.WriteLine(ex.Message);
				return 1;
			}
		}
	}
}
