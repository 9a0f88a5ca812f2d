/*
 * Exercises getGeoData end to end against small archives written into a temporary directory. xunit
 * builds a new instance for each test, so each test gets its own directory, and Dispose deletes
 * it. The tests cover building merged ranges and the stGeoData.dat cache, reloading that cache
 * after the sources are deleted, and gzip caching. They also cover the errors for a missing
 * archive, a missing entry or empty data, and extracting a single named zip entry.
 */
using System.Linq;
using Xunit;

namespace stGeo.Tests
{
	// All getGeoData calls share MaxMindUtil's static progress sink, so they stay in this one class,
	// whose tests xunit runs one at a time.
	public class GeoDataTests : System.IDisposable
	{
		/// <summary>
		/// Each ASN row has a start, an end and a quoted "AS&lt;number&gt; &lt;name&gt;" field.
		/// Their bounds equal the two country rows below, so merging pairs them one to one.
		/// </summary>
		private const System.String AsnCsv = "16777216,16777471,\"AS15169 Example Net\"\n3355443200,3355443455,\"AS7018 Example\"\n";
		/// <summary>
		/// Each country row has a quoted dotted start and end, a numeric start and end, a tag and a
		/// name.
		/// </summary>
		private const System.String CountryCsv = "\"1.0.0.0\",\"1.0.0.255\",\"16777216\",\"16777471\",\"AU\",\"Australia\"\n\"200.0.0.0\",\"200.0.0.255\",\"3355443200\",\"3355443455\",\"BR\",\"Brazil\"\n";
		
		private readonly System.String dir = System.IO.Directory.CreateTempSubdirectory("stGeo").FullName;
		
		public void Dispose()
		{
			System.IO.Directory.Delete(dir, true);
		}
		
		private void WriteZip(System.String zipName, System.String entryName, System.String text)
		{
			using (var zip = System.IO.Compression.ZipFile.Open(System.IO.Path.Combine(dir, zipName), System.IO.Compression.ZipArchiveMode.Create))
			using (var writer = new System.IO.StreamWriter(zip.CreateEntry(entryName).Open()))
			{
				writer.Write(text);
			}
		}
		
		private void WriteArchives()
		{
			WriteZip("GeoIPASNum2.zip", "GeoIPASNum2.csv", AsnCsv);
			// The country entry sits in a subfolder, so finding it has to work by file name rather
			// than by full path inside the archive.
			WriteZip("GeoIPCountryCSV.zip", "GeoIPCountryCSV_20140101/GeoIPCountryWhois.csv", CountryCsv);
		}
		
		private static void NoProgress(System.Int32 bar, System.Int32 count, System.Int32 total, System.String label, System.Boolean finished)
		{
		}
		
		[Fact]
		public void BuildsMergedRangesFromArchivesAndWritesCache()
		{
			WriteArchives();
			var finished = new System.Collections.Concurrent.ConcurrentBag<System.Int32>();
			var data = MaxMindUtil.getGeoData(dir, (bar, count, total, label, done) =>
			{
				if (done)
				{
					finished.Add(bar);
				}
			});
			// Trace of the merge: range 16777216-16777471 takes 15169 from "AS15169 Example Net"
			// and AU from the country row. 3355443200-3355443455 likewise gets 7018 and BR.
			Assert.Equal(new[] { "16777216-16777471 15169 AU", "3355443200-3355443455 7018 BR" },
				data.Select(r => r.ipStart + "-" + r.ipEnd + " " + r.ipASNumber + " " + r.ipCountry.getCountryTagById()));
			Assert.True(System.IO.File.Exists(System.IO.Path.Combine(dir, "stGeoData.dat")));
			// Bars -1 and 0 each report finished exactly once. Sorting makes the order they finish
			// in irrelevant.
			Assert.Equal(new[] { -1, 0 }, finished.OrderBy(b => b));
		}
		
		[Fact]
		public void LoadsCacheWithoutSources()
		{
			WriteArchives();
			var built = MaxMindUtil.getGeoData(dir, NoProgress);
			foreach (var file in System.IO.Directory.GetFiles(dir, "GeoIP*"))
			{
				System.IO.File.Delete(file);
			}
			var log = new System.Collections.Generic.List<System.String>();
			var loaded = MaxMindUtil.getGeoData(dir, false, -1, true, new stCore.IMessage { LogInfo = log.Add });
			Assert.Equal(built.Select(r => r.ipCountry), loaded.Select(r => r.ipCountry));
			Assert.Equal(built.Select(r => r.ipEnd), loaded.Select(r => r.ipEnd));
			// Loading from the cache logs exactly one line, and that line names the cache file
			// path.
			Assert.Contains(System.IO.Path.Combine(dir, "stGeoData.dat"), Assert.Single(log));
			// With the last flag false, the same call returns an empty list even though the cache
			// file is still there.
			Assert.Empty(MaxMindUtil.getGeoData(dir, false, -1, false));
		}
		
		[Fact]
		public void GzipCacheReadsBack()
		{
			WriteArchives();
			var built = MaxMindUtil.getGeoData(dir, NoProgress, true);
			var bytes = System.IO.File.ReadAllBytes(System.IO.Path.Combine(dir, "stGeoData.dat"));
			// The cache begins with the gzip magic bytes 1f 8b, which shows it was compressed.
			Assert.Equal(new System.Byte[] { 0x1f, 0x8b }, bytes.Take(2));
			// Reading back passes true again, because the cache has to be read with the gzip
			// setting it was written with.
			Assert.Equal(built.Select(r => r.ipASNumber), MaxMindUtil.getGeoData(dir, true).Select(r => r.ipASNumber));
		}
		
		[Fact]
		public void MissingOrEmptySourcesFail()
		{
			// In an empty directory, the missing ASN archive is reported as an ArgumentException
			// naming that zip.
			var noArchive = Assert.Throws<System.ArgumentException>(() => MaxMindUtil.getGeoData(dir, NoProgress));
			Assert.Contains("GeoIPASNum2.zip", noArchive.Message);
			WriteZip("GeoIPASNum2.zip", "other.csv", AsnCsv);
			// An archive without the expected entry fails with FileNotFoundException naming the
			// csv instead.
			var noEntry = Assert.Throws<System.IO.FileNotFoundException>(() => MaxMindUtil.getGeoData(dir, NoProgress));
			Assert.Contains("GeoIPASNum2.csv", noEntry.Message);
			// With loose csv files present, loading gets past the archives. The empty country file
			// then fails with a message starting "DATA Country" and leaves no cache behind.
			System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "GeoIPASNum2.csv"), AsnCsv);
			System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "GeoIPCountryWhois.csv"), "");
			var empty = Assert.Throws<System.ArgumentException>(() => MaxMindUtil.getGeoData(dir, NoProgress));
			Assert.StartsWith("DATA Country", empty.Message);
			Assert.False(System.IO.File.Exists(System.IO.Path.Combine(dir, "stGeoData.dat")));
		}
		
		[Fact]
		public void UnzipExtractsNamedEntryOnly()
		{
			WriteArchives();
			Assert.True(MaxMindUtil.unzipMaxmindData(dir, "GeoIPCountryCSV.zip", "GeoIPCountryWhois.csv"));
			Assert.Equal(CountryCsv, System.IO.File.ReadAllText(System.IO.Path.Combine(dir, "GeoIPCountryWhois.csv")));
			// Asking for an entry the archive does not hold returns false rather than throwing.
			Assert.False(MaxMindUtil.unzipMaxmindData(dir, "GeoIPCountryCSV.zip", "GeoIPASNum2.csv"));
		}
	}
}
