/*
 * Turns an ASN CSV file and a country CSV file into one list of IP ranges, each tagged with an AS
 * number and a country id, and saves that list as a serialized cache file so later calls only
 * deserialize it. The getGeoData overloads all call _getGeoData, which checks for the cache first.
 * Without the cache, it extracts any missing CSV from its zip with unzipMaxmindData and parses
 * both files on two parallel tasks through _formatToList and a per-row converter. It then copies
 * onto each ASN range the country of a country range that contains it or lies inside it. File
 * names, download URLs and the ASN prefix come from application settings, and the static country
 * table backs the tag, name and id lookups, including the one the country parser uses. Progress
 * goes to the shared _iMsg, whose ProgressBar is called from both worker tasks and from the merge.
 */
using System.Linq;

namespace stGeo
{
	public static class MaxMindUtil
	{
		/// <summary>
		/// Country table filled once in the static constructor. Entry 0, with tag "--" and name
		/// "N/A", is the fallback that the name and tag lookups return for unknown input.
		/// </summary>
		private static readonly System.Collections.Generic.List<stGeoCountry> geoCountrys;
		
		/// <summary>
		/// Shared message sink for every call. _getGeoData may replace its ProgressBar with the
		/// caller's callback, and that callback then stays in place for later calls that pass none.
		/// </summary>
		private static stCore.IMessage _iMsg;
		
		/// <summary>
		/// Write-only. Once another object is assigned, every later progress call goes to that
		/// object's ProgressBar, not to a callback installed on the previous one.
		/// </summary>
		public static stCore.IMessage iMsg
		{
			set
			{
				_iMsg = value;
			}
		}
		
		/// <summary>
		/// Name of the serialized cache file. _getGeoData reads it from the caller's path when it
		/// exists and writes it there after a build.
		/// </summary>
		public static string GetGeoDataFileName
		{
			get
			{
				return stGeo.Properties.Settings.Default.stFileGeoData;
			}
		}
		
		public static string GetGeoDataLockFileName
		{
			get
			{
				// The cache file name with ".build" appended, so a cache named geo.dat gives
				// geo.dat.build.
				return stGeo.Properties.Settings.Default.stFileGeoData + ".build";
			}
		}
		
		public static string GetASNFileName
		{
			get
			{
				return stGeo.Properties.Settings.Default.stFileMaxMindASN;
			}
		}
		
		public static string GetCountryFileName
		{
			get
			{
				return stGeo.Properties.Settings.Default.stFileMaxMindCountry;
			}
		}
		
		public static string GetASNZipFileName
		{
			get
			{
				return stGeo.Properties.Settings.Default.stZipFileMaxMindASN;
			}
		}
		
		public static string GetCountryZipFileName
		{
			get
			{
				return stGeo.Properties.Settings.Default.stZipFileMaxMindCountry;
			}
		}
		
		public static string MaxMindDownloadASNURL
		{
			get
			{
				return stGeo.Properties.Settings.Default.stMaxMindDownloadASNURL;
			}
		}
		
		public static string MaxMindDownloadCountryURL
		{
			get
			{
				return stGeo.Properties.Settings.Default.stMaxMindDownloadCountryURL;
			}
		}
		
		/// <summary>
		/// Maps one ASN CSV row to a range. Columns 0 and 1 are parsed as unsigned start and end,
		/// column 2 gives the AS number after the prefix find, and the country stays 0 for the
		/// merge in _getGeoData to fill. Convert.ToUInt32 throws on a non-numeric column, which
		/// faults the parsing task and surfaces as a "DATA ASN: " exception.
		/// </summary>
		private static stGeoRange _ConvertASNGeoData(System.String[] columns, System.String find, System.Int32 cnt, System.Int32 total, System.Int32 top)
		{
			_iMsg.ProgressBar.Invoke(top, cnt, total, stGeo.Properties.Resources.GeoPbASN, false);
			return new stGeoRange
			{
				ipStart = columns.Length > 0 ? System.Convert.ToUInt32(columns[0]) : 0,
				ipEnd = columns.Length > 1 ? System.Convert.ToUInt32(columns[1]) : 0,
				ipASNumber = columns.Length > 2 ? _getIntFromPartOfString(columns[2], find) : 0,
				ipCountry = 0
			};
		}
		
		/// <summary>
		/// Maps one country CSV row. Columns 2 and 3 are quoted unsigned start and end values, and
		/// column 4 is a quoted two-letter tag turned into a country id, 0 when the tag is unknown.
		/// A missing column gives 0 for that field. Progress goes to bar top, which the caller sets
		/// one above the ASN bar.
		/// </summary>
		private static stGeoRange _ConvertCountryGeoData(System.String[] columns, System.String find, System.Int32 cnt, System.Int32 total, System.Int32 top)
		{
			_iMsg.ProgressBar.Invoke(top, cnt, total, stGeo.Properties.Resources.GeoPbCountry, false);
			return new stGeoRange
			{
				ipStart = columns.Length > 2 ? _getIntFromQuotedString(columns[2]) : 0,
				ipEnd = columns.Length > 3 ? _getIntFromQuotedString(columns[3]) : 0,
				ipCountry = columns.Length > 4 ? getCountryIdByTagQuoted(columns[4]) : 0,
				ipASNumber = 0
			};
		}
		
		private static System.UInt32 _getIntFromQuotedString(System.String str)
		{
			if (string.IsNullOrWhiteSpace(str))
			{
				return 0;
			}
			System.UInt32 value;
			// Substring takes a start and a length, not an end index. For the 5-character input
			// 123 inside double quotes, start is 1 and end is 5 - 2 = 3, so the result is 123. Two
			// bare quote marks give end 0, and the method returns 0 below.
			var start = str.StartsWith("\"") ? 1 : 0;
			var end = str.EndsWith("\"") ? str.Length - 2 : str.Length - 1;
			if (end <= 0)
			{
				return 0;
			}
			// Text that does not parse as a uint, such as a negative number or a value above
			// 4294967295, yields 0 rather than an exception.
			if (uint.TryParse(str.Substring(start, end).Trim(), out value))
			{
				return value;
			}
			return 0;
		}
		
		private static System.Int32 _getIntFromPartOfString(System.String str, System.String find)
		{
			if (string.IsNullOrWhiteSpace(str))
			{
				return 0;
			}
			System.Int32 value;
			// Takes the text after the prefix up to the first space, with end used as a length.
			// With find "AS" and str "AS15169 Name": start = 0 + 2 = 2 and end = 7 - 2 = 5, so
			// Substring(2, 5) is "15169". Without a space, IndexOf gives -1 and end falls back to
			// str.Length - find.Length, so "AS123" gives Substring(2, 3), which is "123".
			var start = str.IndexOf(find) + find.Length;
			var end = str.IndexOf(' ') - find.Length;
			end = end > 0 && str.Length > end ? end : str.Length - find.Length;
			// A non-numeric remainder yields 0 as the AS number.
			if (int.TryParse(str.Substring(start, end).Trim(), out value))
			{
				return value;
			}
			return 0;
		}
		
		/// <summary>
		/// Reads the whole CSV into memory and turns every line after the first skipline lines into
		/// a range with act. Lines are split on every comma, whether or not it is inside quotes.
		/// </summary>
		private static System.Collections.Generic.List<stGeoRange> _formatToList(System.String path, System.String find, System.Int32 skipline, System.Int32 top, System.Func<System.String[], System.String, System.Int32, System.Int32, System.Int32, stGeoRange> act)
		{
			if (!System.IO.File.Exists(path))
			{
				return new System.Collections.Generic.List<stGeoRange>();
			}
			var cnt = 1;
			var total = 0;
			string[] lines = null;
			try
			{
				lines = System.IO.File.ReadAllLines(path);
				if (lines == null)
				{
					throw new System.ArgumentException();
				}
				total = lines.Count();
			}
			catch (System.Exception)
			{
				// A read error gives an empty list instead of an exception, and _getGeoData then
				// reports it as an empty-list error rather than as the read error.
				return new System.Collections.Generic.List<stGeoRange>();
			}
			// cnt++ runs inside the lambda as a side effect, so it counts once per line only
			// because ToList forces a single pass. total counts all lines, skipped header lines
			// included, so the progress total is larger than the number of rows converted.
			return lines
				.Skip(skipline)
				.Select(line => new {line, columns = line.Split(",".ToCharArray())})
				.Select(l => act(l.columns, find, cnt++, total, top)).ToList();
		}
		
		/// <summary>
		/// Loads or builds the data without gzip, without a progress callback or log, and without
		/// skipping header lines.
		/// </summary>
		public static System.Collections.Generic.List<stGeoRange> getGeoData(System.String path, System.Int32 top = -1)
		{
			return _getGeoData(path, 0, null, false, top, true, null);
		}
		
		/// <summary>
		/// Lets the caller choose gzip for the cache file and pass a log. With isLoadDb false, the
		/// call builds the cache only when it is missing and does not return its contents.
		/// </summary>
		public static System.Collections.Generic.List<stGeoRange> getGeoData(System.String path, System.Boolean isGzip = false, System.Int32 top = -1, System.Boolean isLoadDb = true, stCore.IMessage ilog = null)
		{
			return _getGeoData(path, 0, null, isGzip, top, isLoadDb, ilog);
		}
		
		/// <summary>
		/// Installs pb as the progress callback on the shared _iMsg before loading.
		/// </summary>
		public static System.Collections.Generic.List<stGeoRange> getGeoData(System.String path, System.Action<System.Int32, System.Int32, System.Int32, System.String, System.Boolean> pb, System.Boolean isGzip = false, System.Int32 top = -1, System.Boolean isLoadDb = true, stCore.IMessage ilog = null)
		{
			return _getGeoData(path, 0, pb, isGzip, top, isLoadDb, ilog);
		}
		
		/// <summary>
		/// skipline drops that many leading lines from both CSV files, such as a header row.
		/// </summary>
		public static System.Collections.Generic.List<stGeoRange> getGeoData(System.String path, System.Int32 skipline, System.Action<System.Int32, System.Int32, System.Int32, System.String, System.Boolean> pb, System.Boolean isGzip = false, System.Int32 top = -1, System.Boolean isLoadDb = true, stCore.IMessage ilog = null)
		{
			return _getGeoData(path, skipline, pb, isGzip, top, isLoadDb, ilog);
		}
		
		/// <summary>
		/// Runs in a fixed order: cache check, making sure both CSVs exist, parallel parse, merge,
		/// then saving the cache. top is the progress bar index for ASN parsing, top + 1 is the
		/// index for country parsing and -1 is the index for the merge, so with the default -1 the
		/// country bar is 0.
		/// </summary>
		private static System.Collections.Generic.List<stGeoRange> _getGeoData(System.String path, System.Int32 skipline, System.Action<System.Int32, System.Int32, System.Int32, System.String, System.Boolean> pb, System.Boolean isGzip, System.Int32 top, System.Boolean isLoadDb, stCore.IMessage ilog)
		{
			var cnt = 1;
			var pathSource1 = string.Empty;
			var pathSource2 = string.Empty;
			System.Collections.Generic.List<stGeoRange> DataASN = null;
			System.Collections.Generic.List<stGeoRange> DataCountry = null;
			// The callback is stored on the static _iMsg, so it stays active for later calls and
			// is also seen by calls running at the same time.
			if (pb != null)
			{
				_iMsg.ProgressBar = pb;
			}
			pathSource1 = System.IO.Path.Combine(path, GetGeoDataFileName);
			if (System.IO.File.Exists(pathSource1))
			{
				// With a cache present and isLoadDb false, an empty list is returned without
				// reading the file, so an empty result here does not mean the cache is empty.
				if (!isLoadDb)
				{
					return new System.Collections.Generic.List<stGeoRange>();
				}
				try
				{
					if (ilog != null)
					{
						ilog.LogInfo.Invoke(string.Format(stGeo.Properties.Resources.GeoBaseLoad, pathSource1));
					}
					DataASN = stCore.stSerializer.stDeserialize<stGeoRange>(pathSource1, isGzip);
				}
				catch (System.Exception ex)
				{
					if (DataASN != null)
					{
						DataASN.Clear();
					}
					// Only the message is kept; the original exception type and stack trace are
					// not passed on.
					throw new System.ArgumentException(ex.Message);
				}
				return DataASN;
			}
			pathSource1 = System.IO.Path.Combine(path, GetASNFileName);
			// unzipMaxmindData returns false only when the zip exists but holds no entry with that
			// file name. A missing zip already throws an ArgumentException inside it.
			if (!System.IO.File.Exists(pathSource1) && !unzipMaxmindData(path, GetASNZipFileName, GetASNFileName))
			{
				throw new System.IO.FileNotFoundException(string.Format(stGeo.Properties.Resources.GeoMaxMindFileNotFound, GetASNFileName));
			}
			pathSource2 = System.IO.Path.Combine(path, GetCountryFileName);
			if (!System.IO.File.Exists(pathSource2) && !unzipMaxmindData(path, GetCountryZipFileName, GetCountryFileName))
			{
				throw new System.IO.FileNotFoundException(string.Format(stGeo.Properties.Resources.GeoMaxMindFileNotFound, GetCountryFileName));
			}
			// Both files are parsed at the same time on thread-pool tasks, so _iMsg.ProgressBar is
			// called from two worker threads at once, with bar top for ASN and bar top + 1 for
			// country. The callback must cope with concurrent calls.
			var taskASN = System.Threading.Tasks.Task<System.Collections.Generic.List<stGeoRange>>.Factory.StartNew(() =>
				_formatToList(pathSource1,
				                    stGeo.Properties.Settings.Default.stMaxMindASNPrefix,
				                    skipline, top,
				                    _ConvertASNGeoData));
			var taskCountry = System.Threading.Tasks.Task<System.Collections.Generic.List<stGeoRange>>.Factory.StartNew(() =>
				_formatToList(pathSource2, "",
				                    skipline, top + 1,
				                    _ConvertCountryGeoData));
			try
			{
				// Country is awaited first. If it fails, the exception leaves before taskASN is
				// awaited, so that task keeps running unobserved. Wait throws AggregateException
				// for a faulted task, so the catch below handles that case, and the check after it
				// mostly catches an empty list.
				taskCountry.Wait();
				DataCountry = taskCountry.Result;
				if (taskCountry.IsFaulted || taskCountry.IsCanceled || DataCountry == null || DataCountry.Count == 0)
				{
					taskCountry.Dispose();
					throw new System.ArgumentException(string.Format(stGeo.Properties.Resources.GeoMaxMindListEmpty, "Country"));
				}
				taskCountry.Dispose();
			}
			catch (System.Exception ex)
			{
				// This also catches the empty-list ArgumentException thrown just above, so its
				// message ends up prefixed with "DATA Country: ".
				throw new System.ArgumentException("DATA Country: " + ex.Message);
			}
			try
			{
				// Same handling as for country; a parse failure or an empty ASN list ends with a
				// "DATA ASN: " message.
				taskASN.Wait();
				DataASN = taskASN.Result;
				if (taskASN.IsFaulted || taskASN.IsCanceled || DataASN == null || DataASN.Count == 0)
				{
					taskASN.Dispose();
					throw new System.ArgumentException(string.Format(stGeo.Properties.Resources.GeoMaxMindListEmpty, "ASN"));
				}
				taskASN.Dispose();
			}
			catch (System.Exception ex)
			{
				throw new System.ArgumentException("DATA ASN: " + ex.Message);
			}
			// Closes the country bar with the done flag before merging. The ASN bar, index top,
			// gets no such closing call.
			_iMsg.ProgressBar.Invoke(top + 1, 0, 0, null, true);
			// Rows with ipStart 0 or ipEnd 0 are skipped and stay in DataASN with country 0.
			// ToList only forces the lazy query to run and its list is discarded; the country ids
			// reach the saved data through the assignment to each element a of DataASN.
			DataASN
				.Where(a => a.ipStart > 0 && a.ipEnd != 0)
				.Select(a => {
			                 // Takes the first country range in file order that lies inside the
			                 // ASN range or contains it; partial overlaps do not count. For ASN
			                 // 100..200, country 150..180 or 50..300 matches, but 150..250 does
			                 // not. Each ASN row scans the whole country list, so the cost grows
			                 // with ASN rows times country rows.
			                 var x = DataCountry
									.Where(c => c.ipStart >= a.ipStart && c.ipEnd <= a.ipEnd || (a.ipStart >= c.ipStart && a.ipEnd <= c.ipEnd))
									.FirstOrDefault();
			              	_iMsg.ProgressBar.Invoke(-1, cnt++, DataASN.Count, stGeo.Properties.Resources.GeoPbMerge, false);
			                 // With no matching country range, ipCountry is 0, the N/A entry.
			                 a.ipCountry = x == null ? 0 : x.ipCountry;
			                 return a;
			             })
				.ToList();
			// Closes the merge bar, index -1.
			_iMsg.ProgressBar.Invoke(-1, 0, 0, null, true);
			try
			{
				// Once saved under the cache name, the next call takes the deserialize path at the
				// top and does not read the CSVs again.
				stCore.stSerializer.stSerialize<stGeoRange>(DataASN, System.IO.Path.Combine(path, GetGeoDataFileName), isGzip);
			}
			catch (System.Exception ex)
			{
				if (DataASN != null)
				{
					DataASN.Clear();
				}
				throw new System.ArgumentException("DATA Serialize: " + ex.Message);
			}
			finally
			{
				// DataCountry is emptied whether or not the save succeeds; only DataASN is
				// returned.
				if (DataCountry != null)
				{
					DataCountry.Clear();
				}
			}
			return DataASN;
		}
		
		/// <summary>
		/// Extracts into path/archName the entry whose file name equals archName, compared
		/// case-sensitively and ignoring any folder inside the archive, then returns true. It
		/// returns false if no entry matches. A missing zip, or any read or extract error, is
		/// rethrown as ArgumentException with only its message.
		/// </summary>
		public static System.Boolean unzipMaxmindData(System.String path, System.String zipName, System.String archName)
		{
			stCore.stZipStorer zipData = null;
			try
			{
				var pathZipSource = System.IO.Path.Combine(path, zipName);
				if (!System.IO.File.Exists(pathZipSource))
				{
					throw new System.IO.FileNotFoundException(string.Format(stGeo.Properties.Resources.GeoMaxMindFileNotFound, zipName));
				}
				zipData = stCore.stZipStorer.Open(pathZipSource, System.IO.FileAccess.Read);
				foreach (var archiveFile in zipData.ReadCentralDir())
				{
					if (System.IO.Path.GetFileName(archiveFile.FilenameInZip).Equals(archName))
					{
						var pathOutSource = System.IO.Path.Combine(path, archName);
						zipData.ExtractFile(archiveFile, pathOutSource);
						return true;
					}
				}
				return false;
			}
			catch (System.Exception ex)
			{
				throw new System.ArgumentException(ex.Message);
			}
			finally
			{
				// The archive is closed and disposed on every path, including the early return of
				// true.
				if (zipData != null)
				{
					zipData.Close();
					zipData.Dispose();
				}
			}
		}
		
		/// <summary>
		/// Exact, case-sensitive tag match, so "de" gives -1 here while getCountryIdByTag returns
		/// 56. Blank input, input longer than two characters and unknown tags give -1, unlike the
		/// other id lookups, which return 0. The tag "--" matches entry 0.
		/// </summary>
		public static System.Int32 GetCountryId(System.String sid)
		{
			stGeoCountry c = null;
			if (string.IsNullOrWhiteSpace(sid) || sid.Length > 2 || (c = geoCountrys.Find(x => x.Tag.Equals(sid))) == null)
			{
				return -1;
			}
			return c.Id;
		}
		
		public static System.String GetCountryNativeName(System.String sid)
		{
			if (string.IsNullOrWhiteSpace(sid))
			{
				return string.Empty;
			}
			// Compares culture names with the lowercased code, so "DE" matches culture "de". A code
			// that no culture has as its name, such as "US", gives string.Empty.
			return System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures)
				.Where(c => c.Name.Equals(sid.ToLowerInvariant()))
				.Select(c => c.NativeName).FirstOrDefault() ?? string.Empty;
		}
		
		/// <summary>
		/// Unknown ids fall back to entry 0's name, N/A, so the result is never null.
		/// </summary>
		public static System.String getCountryName(this System.Int32 idx)
		{
			var c = geoCountrys.Find(x => x.Id == idx);
			if (c == null)
			{
				return geoCountrys[0].Name;
			}
			return c.Name;
		}
		
		/// <summary>
		/// Two-character input is treated as a tag and matched case-insensitively by uppercasing
		/// it. Anything else is a case-sensitive substring search over names in list order, so
		/// "Korea" gives "Korea, Democratic People's Republic of" (Id 118). A null needle throws at
		/// needle.Length, and no match gives N/A.
		/// </summary>
		public static System.String getCountryName(this System.String needle)
		{
			stGeoCountry c = null;
			if (needle.Length == 2)
			{
				c = geoCountrys.Find(x => x.Tag.Equals(needle.ToUpperInvariant()));
			}
			else
			{
				c = geoCountrys.Find(x => x.Name.Contains(needle));
			}
			if (c == null)
			{
				return geoCountrys[0].Name;
			}
			return c.Name;
		}
		
		/// <summary>
		/// Unknown ids give entry 0's tag, "--".
		/// </summary>
		public static System.String getCountryTagById(this System.Int32 idx)
		{
			var c = geoCountrys.Find(x => x.Id == idx);
			if (c == null)
			{
				return geoCountrys[0].Tag;
			}
			return c.Tag;
		}
		
		/// <summary>
		/// Uppercases the tag, so "de" and "DE" both give 56. Unknown tags give 0, and a null tag
		/// throws.
		/// </summary>
		public static System.Int32 getCountryIdByTag(this System.String tag)
		{
			var c = geoCountrys.Find(x => x.Tag.Equals(tag.ToUpperInvariant()));
			if (c == null)
			{
				return 0;
			}
			return c.Id;
		}
		
		/// <summary>
		/// Strips one quote from each end with the same start/length arithmetic as
		/// _getIntFromQuotedString. A 4-character input of DE in quotes gives start 1 and length 2,
		/// so the tag is DE and the id is 56. The country CSV parser relies on the 0 returned for
		/// unknown tags.
		/// </summary>
		public static System.Int32 getCountryIdByTagQuoted(this System.String tag)
		{
			var start = tag.StartsWith("\"") ? 1 : 0;
			var end = tag.EndsWith("\"") ? tag.Length - 2 : tag.Length - 1;
			var c = geoCountrys.Find(x => x.Tag.Equals(tag.Substring(start, end).Trim().ToUpperInvariant()));
			if (c == null)
			{
				return 0;
			}
			return c.Id;
		}
		
		/// <summary>
		/// Case-sensitive substring match over names, taking the first in list order, and 0 when
		/// nothing matches. "Guinea" gives 85 because that entry comes before Equatorial Guinea and
		/// Guinea-Bissau.
		/// </summary>
		public static System.Int32 getCountryIdByName(this System.String name)
		{
			var c = geoCountrys.Find(x => x.Name.Contains(name));
			if (c == null)
			{
				return 0;
			}
			return c.Id;
		}
		
		/// <summary>
		/// Runs once before the class is first used. Ids run from 0 to 255 in list order, equal to
		/// each entry's index. Tag O1 appears at both 246 and 255; tag lookups find 246 first, so
		/// 255 is reachable only by id.
		/// </summary>
		static MaxMindUtil()
		{
			geoCountrys = new System.Collections.Generic.List<stGeoCountry>
			{
				new stGeoCountry { Id = 0, Tag = "--", Name = "N/A" },
				new stGeoCountry { Id = 1, Tag = "AP", Name = "Asia/Pacific Region" },
				new stGeoCountry { Id = 2, Tag = "EU", Name = "Europe" },
				new stGeoCountry { Id = 3, Tag = "AD", Name = "Andorra" },
				new stGeoCountry { Id = 4, Tag = "AE", Name = "United Arab Emirates" },
				new stGeoCountry { Id = 5, Tag = "AF", Name = "Afghanistan" },
				new stGeoCountry { Id = 6, Tag = "AG", Name = "Antigua and Barbuda" },
				new stGeoCountry { Id = 7, Tag = "AI", Name = "Anguilla" },
				new stGeoCountry { Id = 8, Tag = "AL", Name = "Albania" },
				new stGeoCountry { Id = 9, Tag = "AM", Name = "Armenia" },
				new stGeoCountry { Id = 10, Tag = "CW", Name = "Curacao" },
				new stGeoCountry { Id = 11, Tag = "AO", Name = "Angola" },
				new stGeoCountry { Id = 12, Tag = "AQ", Name = "Antarctica" },
				new stGeoCountry { Id = 13, Tag = "AR", Name = "Argentina" },
				new stGeoCountry { Id = 14, Tag = "AS", Name = "American Samoa" },
				new stGeoCountry { Id = 15, Tag = "AT", Name = "Austria" },
				new stGeoCountry { Id = 16, Tag = "AU", Name = "Australia" },
				new stGeoCountry { Id = 17, Tag = "AW", Name = "Aruba" },
				new stGeoCountry { Id = 18, Tag = "AZ", Name = "Azerbaijan" },
				new stGeoCountry { Id = 19, Tag = "BA", Name = "Bosnia and Herzegovina" },
				new stGeoCountry { Id = 20, Tag = "BB", Name = "Barbados" },
				new stGeoCountry { Id = 21, Tag = "BD", Name = "Bangladesh" },
				new stGeoCountry { Id = 22, Tag = "BE", Name = "Belgium" },
				new stGeoCountry { Id = 23, Tag = "BF", Name = "Burkina Faso" },
				new stGeoCountry { Id = 24, Tag = "BG", Name = "Bulgaria" },
				new stGeoCountry { Id = 25, Tag = "BH", Name = "Bahrain" },
				new stGeoCountry { Id = 26, Tag = "BI", Name = "Burundi" },
				new stGeoCountry { Id = 27, Tag = "BJ", Name = "Benin" },
				new stGeoCountry { Id = 28, Tag = "BM", Name = "Bermuda" },
				new stGeoCountry { Id = 29, Tag = "BN", Name = "Brunei Darussalam" },
				new stGeoCountry { Id = 30, Tag = "BO", Name = "Bolivia" },
				new stGeoCountry { Id = 31, Tag = "BR", Name = "Brazil" },
				new stGeoCountry { Id = 32, Tag = "BS", Name = "Bahamas" },
				new stGeoCountry { Id = 33, Tag = "BT", Name = "Bhutan" },
				new stGeoCountry { Id = 34, Tag = "BV", Name = "Bouvet Island" },
				new stGeoCountry { Id = 35, Tag = "BW", Name = "Botswana" },
				new stGeoCountry { Id = 36, Tag = "BY", Name = "Belarus" },
				new stGeoCountry { Id = 37, Tag = "BZ", Name = "Belize" },
				new stGeoCountry { Id = 38, Tag = "CA", Name = "Canada" },
				new stGeoCountry { Id = 39, Tag = "CC", Name = "Cocos (Keeling) Islands" },
				new stGeoCountry { Id = 40, Tag = "CD", Name = "Congo, The Democratic Republic of the" },
				new stGeoCountry { Id = 41, Tag = "CF", Name = "Central African Republic" },
				new stGeoCountry { Id = 42, Tag = "CG", Name = "Congo" },
				new stGeoCountry { Id = 43, Tag = "CH", Name = "Switzerland" },
				new stGeoCountry { Id = 44, Tag = "CI", Name = "Cote D'Ivoire" },
				new stGeoCountry { Id = 45, Tag = "CK", Name = "Cook Islands" },
				new stGeoCountry { Id = 46, Tag = "CL", Name = "Chile" },
				new stGeoCountry { Id = 47, Tag = "CM", Name = "Cameroon" },
				new stGeoCountry { Id = 48, Tag = "CN", Name = "China" },
				new stGeoCountry { Id = 49, Tag = "CO", Name = "Colombia" },
				new stGeoCountry { Id = 50, Tag = "CR", Name = "Costa Rica" },
				new stGeoCountry { Id = 51, Tag = "CU", Name = "Cuba" },
				new stGeoCountry { Id = 52, Tag = "CV", Name = "Cape Verde" },
				new stGeoCountry { Id = 53, Tag = "CX", Name = "Christmas Island" },
				new stGeoCountry { Id = 54, Tag = "CY", Name = "Cyprus" },
				new stGeoCountry { Id = 55, Tag = "CZ", Name = "Czech Republic" },
				new stGeoCountry { Id = 56, Tag = "DE", Name = "Germany" },
				new stGeoCountry { Id = 57, Tag = "DJ", Name = "Djibouti" },
				new stGeoCountry { Id = 58, Tag = "DK", Name = "Denmark" },
				new stGeoCountry { Id = 59, Tag = "DM", Name = "Dominica" },
				new stGeoCountry { Id = 60, Tag = "DO", Name = "Dominican Republic" },
				new stGeoCountry { Id = 61, Tag = "DZ", Name = "Algeria" },
				new stGeoCountry { Id = 62, Tag = "EC", Name = "Ecuador" },
				new stGeoCountry { Id = 63, Tag = "EE", Name = "Estonia" },
				new stGeoCountry { Id = 64, Tag = "EG", Name = "Egypt" },
				new stGeoCountry { Id = 65, Tag = "EH", Name = "Western Sahara" },
				new stGeoCountry { Id = 66, Tag = "ER", Name = "Eritrea" },
				new stGeoCountry { Id = 67, Tag = "ES", Name = "Spain" },
				new stGeoCountry { Id = 68, Tag = "ET", Name = "Ethiopia" },
				new stGeoCountry { Id = 69, Tag = "FI", Name = "Finland" },
				new stGeoCountry { Id = 70, Tag = "FJ", Name = "Fiji" },
				new stGeoCountry { Id = 71, Tag = "FK", Name = "Falkland Islands (Malvinas)" },
				new stGeoCountry { Id = 72, Tag = "FM", Name = "Micronesia, Federated States of" },
				new stGeoCountry { Id = 73, Tag = "FO", Name = "Faroe Islands" },
				new stGeoCountry { Id = 74, Tag = "FR", Name = "France" },
				new stGeoCountry { Id = 75, Tag = "SX", Name = "Sint Maarten (Dutch part)" },
				new stGeoCountry { Id = 76, Tag = "GA", Name = "Gabon" },
				new stGeoCountry { Id = 77, Tag = "GB", Name = "United Kingdom" },
				new stGeoCountry { Id = 78, Tag = "GD", Name = "Grenada" },
				new stGeoCountry { Id = 79, Tag = "GE", Name = "Georgia" },
				new stGeoCountry { Id = 80, Tag = "GF", Name = "French Guiana" },
				new stGeoCountry { Id = 81, Tag = "GH", Name = "Ghana" },
				new stGeoCountry { Id = 82, Tag = "GI", Name = "Gibraltar" },
				new stGeoCountry { Id = 83, Tag = "GL", Name = "Greenland" },
				new stGeoCountry { Id = 84, Tag = "GM", Name = "Gambia" },
				new stGeoCountry { Id = 85, Tag = "GN", Name = "Guinea" },
				new stGeoCountry { Id = 86, Tag = "GP", Name = "Guadeloupe" },
				new stGeoCountry { Id = 87, Tag = "GQ", Name = "Equatorial Guinea" },
				new stGeoCountry { Id = 88, Tag = "GR", Name = "Greece" },
				new stGeoCountry { Id = 89, Tag = "GS", Name = "South Georgia and the South Sandwich Islands" },
				new stGeoCountry { Id = 90, Tag = "GT", Name = "Guatemala" },
				new stGeoCountry { Id = 91, Tag = "GU", Name = "Guam" },
				new stGeoCountry { Id = 92, Tag = "GW", Name = "Guinea-Bissau" },
				new stGeoCountry { Id = 93, Tag = "GY", Name = "Guyana" },
				new stGeoCountry { Id = 94, Tag = "HK", Name = "Hong Kong" },
				new stGeoCountry { Id = 95, Tag = "HM", Name = "Heard Island and McDonald Islands" },
				new stGeoCountry { Id = 96, Tag = "HN", Name = "Honduras" },
				new stGeoCountry { Id = 97, Tag = "HR", Name = "Croatia" },
				new stGeoCountry { Id = 98, Tag = "HT", Name = "Haiti" },
				new stGeoCountry { Id = 99, Tag = "HU", Name = "Hungary" },
				new stGeoCountry { Id = 100, Tag = "ID", Name = "Indonesia" },
				new stGeoCountry { Id = 101, Tag = "IE", Name = "Ireland" },
				new stGeoCountry { Id = 102, Tag = "IL", Name = "Israel" },
				new stGeoCountry { Id = 103, Tag = "IN", Name = "India" },
				new stGeoCountry { Id = 104, Tag = "IO", Name = "British Indian Ocean Territory" },
				new stGeoCountry { Id = 105, Tag = "IQ", Name = "Iraq" },
				new stGeoCountry { Id = 106, Tag = "IR", Name = "Iran, Islamic Republic of" },
				new stGeoCountry { Id = 107, Tag = "IS", Name = "Iceland" },
				new stGeoCountry { Id = 108, Tag = "IT", Name = "Italy" },
				new stGeoCountry { Id = 109, Tag = "JM", Name = "Jamaica" },
				new stGeoCountry { Id = 110, Tag = "JO", Name = "Jordan" },
				new stGeoCountry { Id = 111, Tag = "JP", Name = "Japan" },
				new stGeoCountry { Id = 112, Tag = "KE", Name = "Kenya" },
				new stGeoCountry { Id = 113, Tag = "KG", Name = "Kyrgyzstan" },
				new stGeoCountry { Id = 114, Tag = "KH", Name = "Cambodia" },
				new stGeoCountry { Id = 115, Tag = "KI", Name = "Kiribati" },
				new stGeoCountry { Id = 116, Tag = "KM", Name = "Comoros" },
				new stGeoCountry { Id = 117, Tag = "KN", Name = "Saint Kitts and Nevis" },
				new stGeoCountry { Id = 118, Tag = "KP", Name = "Korea, Democratic People's Republic of" },
				new stGeoCountry { Id = 119, Tag = "KR", Name = "Korea, Republic of" },
				new stGeoCountry { Id = 120, Tag = "KW", Name = "Kuwait" },
				new stGeoCountry { Id = 121, Tag = "KY", Name = "Cayman Islands" },
				new stGeoCountry { Id = 122, Tag = "KZ", Name = "Kazakhstan" },
				new stGeoCountry { Id = 123, Tag = "LA", Name = "Lao People's Democratic Republic" },
				new stGeoCountry { Id = 124, Tag = "LB", Name = "Lebanon" },
				new stGeoCountry { Id = 125, Tag = "LC", Name = "Saint Lucia" },
				new stGeoCountry { Id = 126, Tag = "LI", Name = "Liechtenstein" },
				new stGeoCountry { Id = 127, Tag = "LK", Name = "Sri Lanka" },
				new stGeoCountry { Id = 128, Tag = "LR", Name = "Liberia" },
				new stGeoCountry { Id = 129, Tag = "LS", Name = "Lesotho" },
				new stGeoCountry { Id = 130, Tag = "LT", Name = "Lithuania" },
				new stGeoCountry { Id = 131, Tag = "LU", Name = "Luxembourg" },
				new stGeoCountry { Id = 132, Tag = "LV", Name = "Latvia" },
				new stGeoCountry { Id = 133, Tag = "LY", Name = "Libya" },
				new stGeoCountry { Id = 134, Tag = "MA", Name = "Morocco" },
				new stGeoCountry { Id = 135, Tag = "MC", Name = "Monaco" },
				new stGeoCountry { Id = 136, Tag = "MD", Name = "Moldova, Republic of" },
				new stGeoCountry { Id = 137, Tag = "MG", Name = "Madagascar" },
				new stGeoCountry { Id = 138, Tag = "MH", Name = "Marshall Islands" },
				new stGeoCountry { Id = 139, Tag = "MK", Name = "Macedonia" },
				new stGeoCountry { Id = 140, Tag = "ML", Name = "Mali" },
				new stGeoCountry { Id = 141, Tag = "MM", Name = "Myanmar" },
				new stGeoCountry { Id = 142, Tag = "MN", Name = "Mongolia" },
				new stGeoCountry { Id = 143, Tag = "MO", Name = "Macau" },
				new stGeoCountry { Id = 144, Tag = "MP", Name = "Northern Mariana Islands" },
				new stGeoCountry { Id = 145, Tag = "MQ", Name = "Martinique" },
				new stGeoCountry { Id = 146, Tag = "MR", Name = "Mauritania" },
				new stGeoCountry { Id = 147, Tag = "MS", Name = "Montserrat" },
				new stGeoCountry { Id = 148, Tag = "MT", Name = "Malta" },
				new stGeoCountry { Id = 149, Tag = "MU", Name = "Mauritius" },
				new stGeoCountry { Id = 150, Tag = "MV", Name = "Maldives" },
				new stGeoCountry { Id = 151, Tag = "MW", Name = "Malawi" },
				new stGeoCountry { Id = 152, Tag = "MX", Name = "Mexico" },
				new stGeoCountry { Id = 153, Tag = "MY", Name = "Malaysia" },
				new stGeoCountry { Id = 154, Tag = "MZ", Name = "Mozambique" },
				new stGeoCountry { Id = 155, Tag = "NA", Name = "Namibia" },
				new stGeoCountry { Id = 156, Tag = "NC", Name = "New Caledonia" },
				new stGeoCountry { Id = 157, Tag = "NE", Name = "Niger" },
				new stGeoCountry { Id = 158, Tag = "NF", Name = "Norfolk Island" },
				new stGeoCountry { Id = 159, Tag = "NG", Name = "Nigeria" },
				new stGeoCountry { Id = 160, Tag = "NI", Name = "Nicaragua" },
				new stGeoCountry { Id = 161, Tag = "NL", Name = "Netherlands" },
				new stGeoCountry { Id = 162, Tag = "NO", Name = "Norway" },
				new stGeoCountry { Id = 163, Tag = "NP", Name = "Nepal" },
				new stGeoCountry { Id = 164, Tag = "NR", Name = "Nauru" },
				new stGeoCountry { Id = 165, Tag = "NU", Name = "Niue" },
				new stGeoCountry { Id = 166, Tag = "NZ", Name = "New Zealand" },
				new stGeoCountry { Id = 167, Tag = "OM", Name = "Oman" },
				new stGeoCountry { Id = 168, Tag = "PA", Name = "Panama" },
				new stGeoCountry { Id = 169, Tag = "PE", Name = "Peru" },
				new stGeoCountry { Id = 170, Tag = "PF", Name = "French Polynesia" },
				new stGeoCountry { Id = 171, Tag = "PG", Name = "Papua New Guinea" },
				new stGeoCountry { Id = 172, Tag = "PH", Name = "Philippines" },
				new stGeoCountry { Id = 173, Tag = "PK", Name = "Pakistan" },
				new stGeoCountry { Id = 174, Tag = "PL", Name = "Poland" },
				new stGeoCountry { Id = 175, Tag = "PM", Name = "Saint Pierre and Miquelon" },
				new stGeoCountry { Id = 176, Tag = "PN", Name = "Pitcairn Islands" },
				new stGeoCountry { Id = 177, Tag = "PR", Name = "Puerto Rico" },
				new stGeoCountry { Id = 178, Tag = "PS", Name = "Palestinian Territory" },
				new stGeoCountry { Id = 179, Tag = "PT", Name = "Portugal" },
				new stGeoCountry { Id = 180, Tag = "PW", Name = "Palau" },
				new stGeoCountry { Id = 181, Tag = "PY", Name = "Paraguay" },
				new stGeoCountry { Id = 182, Tag = "QA", Name = "Qatar" },
				new stGeoCountry { Id = 183, Tag = "RE", Name = "Reunion" },
				new stGeoCountry { Id = 184, Tag = "RO", Name = "Romania" },
				new stGeoCountry { Id = 185, Tag = "RU", Name = "Russian Federation" },
				new stGeoCountry { Id = 186, Tag = "RW", Name = "Rwanda" },
				new stGeoCountry { Id = 187, Tag = "SA", Name = "Saudi Arabia" },
				new stGeoCountry { Id = 188, Tag = "SB", Name = "Solomon Islands" },
				new stGeoCountry { Id = 189, Tag = "SC", Name = "Seychelles" },
				new stGeoCountry { Id = 190, Tag = "SD", Name = "Sudan" },
				new stGeoCountry { Id = 191, Tag = "SE", Name = "Sweden" },
				new stGeoCountry { Id = 192, Tag = "SG", Name = "Singapore" },
				new stGeoCountry { Id = 193, Tag = "SH", Name = "Saint Helena" },
				new stGeoCountry { Id = 194, Tag = "SI", Name = "Slovenia" },
				new stGeoCountry { Id = 195, Tag = "SJ", Name = "Svalbard and Jan Mayen" },
				new stGeoCountry { Id = 196, Tag = "SK", Name = "Slovakia" },
				new stGeoCountry { Id = 197, Tag = "SL", Name = "Sierra Leone" },
				new stGeoCountry { Id = 198, Tag = "SM", Name = "San Marino" },
				new stGeoCountry { Id = 199, Tag = "SN", Name = "Senegal" },
				new stGeoCountry { Id = 200, Tag = "SO", Name = "Somalia" },
				new stGeoCountry { Id = 201, Tag = "SR", Name = "Suriname" },
				new stGeoCountry { Id = 202, Tag = "ST", Name = "Sao Tome and Principe" },
				new stGeoCountry { Id = 203, Tag = "SV", Name = "El Salvador" },
				new stGeoCountry { Id = 204, Tag = "SY", Name = "Syrian Arab Republic" },
				new stGeoCountry { Id = 205, Tag = "SZ", Name = "Swaziland" },
				new stGeoCountry { Id = 206, Tag = "TC", Name = "Turks and Caicos Islands" },
				new stGeoCountry { Id = 207, Tag = "TD", Name = "Chad" },
				new stGeoCountry { Id = 208, Tag = "TF", Name = "French Southern Territories" },
				new stGeoCountry { Id = 209, Tag = "TG", Name = "Togo" },
				new stGeoCountry { Id = 210, Tag = "TH", Name = "Thailand" },
				new stGeoCountry { Id = 211, Tag = "TJ", Name = "Tajikistan" },
				new stGeoCountry { Id = 212, Tag = "TK", Name = "Tokelau" },
				new stGeoCountry { Id = 213, Tag = "TM", Name = "Turkmenistan" },
				new stGeoCountry { Id = 214, Tag = "TN", Name = "Tunisia" },
				new stGeoCountry { Id = 215, Tag = "TO", Name = "Tonga" },
				new stGeoCountry { Id = 216, Tag = "TL", Name = "Timor-Leste" },
				new stGeoCountry { Id = 217, Tag = "TR", Name = "Turkey" },
				new stGeoCountry { Id = 218, Tag = "TT", Name = "Trinidad and Tobago" },
				new stGeoCountry { Id = 219, Tag = "TV", Name = "Tuvalu" },
				new stGeoCountry { Id = 220, Tag = "TW", Name = "Taiwan" },
				new stGeoCountry { Id = 221, Tag = "TZ", Name = "Tanzania, United Republic of" },
				new stGeoCountry { Id = 222, Tag = "UA", Name = "Ukraine" },
				new stGeoCountry { Id = 223, Tag = "UG", Name = "Uganda" },
				new stGeoCountry { Id = 224, Tag = "UM", Name = "United States Minor Outlying Islands" },
				new stGeoCountry { Id = 225, Tag = "US", Name = "United States" },
				new stGeoCountry { Id = 226, Tag = "UY", Name = "Uruguay" },
				new stGeoCountry { Id = 227, Tag = "UZ", Name = "Uzbekistan" },
				new stGeoCountry { Id = 228, Tag = "VA", Name = "Holy See (Vatican City State)" },
				new stGeoCountry { Id = 229, Tag = "VC", Name = "Saint Vincent and the Grenadines" },
				new stGeoCountry { Id = 230, Tag = "VE", Name = "Venezuela" },
				new stGeoCountry { Id = 231, Tag = "VG", Name = "Virgin Islands, British" },
				new stGeoCountry { Id = 232, Tag = "VI", Name = "Virgin Islands, U.S." },
				new stGeoCountry { Id = 233, Tag = "VN", Name = "Vietnam" },
				new stGeoCountry { Id = 234, Tag = "VU", Name = "Vanuatu" },
				new stGeoCountry { Id = 235, Tag = "WF", Name = "Wallis and Futuna" },
				new stGeoCountry { Id = 236, Tag = "WS", Name = "Samoa" },
				new stGeoCountry { Id = 237, Tag = "YE", Name = "Yemen" },
				new stGeoCountry { Id = 238, Tag = "YT", Name = "Mayotte" },
				new stGeoCountry { Id = 239, Tag = "RS", Name = "Serbia" },
				new stGeoCountry { Id = 240, Tag = "ZA", Name = "South Africa" },
				new stGeoCountry { Id = 241, Tag = "ZM", Name = "Zambia" },
				new stGeoCountry { Id = 242, Tag = "ME", Name = "Montenegro" },
				new stGeoCountry { Id = 243, Tag = "ZW", Name = "Zimbabwe" },
				new stGeoCountry { Id = 244, Tag = "A1", Name = "Anonymous Proxy" },
				new stGeoCountry { Id = 245, Tag = "A2", Name = "Satellite Provider" },
				new stGeoCountry { Id = 246, Tag = "O1", Name = "Other" },
				new stGeoCountry { Id = 247, Tag = "AX", Name = "Aland Islands" },
				new stGeoCountry { Id = 248, Tag = "GG", Name = "Guernsey" },
				new stGeoCountry { Id = 249, Tag = "IM", Name = "Isle of Man" },
				new stGeoCountry { Id = 250, Tag = "JE", Name = "Jersey" },
				new stGeoCountry { Id = 251, Tag = "BL", Name = "Saint Barthelemy" },
				new stGeoCountry { Id = 252, Tag = "MF", Name = "Saint Martin" },
				new stGeoCountry { Id = 253, Tag = "BQ", Name = "Bonaire, Saint Eustatius and Saba" },
				new stGeoCountry { Id = 254, Tag = "SS", Name = "South Sudan" },
				new stGeoCountry { Id = 255, Tag = "O1", Name = "Other" }
			};
			// Gives _iMsg a default object so it is not null before any caller sets iMsg.
			_iMsg = new stCore.IMessage();
		}
	}
}
