/*
 * Wraps a ZipArchive to list and extract entries. Open chooses the archive mode from the access
 * flag, and ReadCentralDir pairs each entry's full path inside the archive with its entry object.
 * ExtractFile writes one listed entry to disk, replacing any existing file. Close and Dispose both
 * release the archive, and entries cannot be extracted after that.
 */
namespace stCore
{
	/// <summary>
	/// Reads a zip archive through the framework's System.IO.Compression.ZipArchive.
	/// </summary>
	public class stZipStorer : System.IDisposable
	{
		private readonly System.IO.Compression.ZipArchive archive;
		
		private stZipStorer(System.IO.Compression.ZipArchive archive)
		{
			this.archive = archive;
		}
		
		public static stZipStorer Open(System.String path, System.IO.FileAccess access)
		{
			// Any access other than Read, including Write, opens the archive in Update mode.
			var mode = access == System.IO.FileAccess.Read ? System.IO.Compression.ZipArchiveMode.Read : System.IO.Compression.ZipArchiveMode.Update;
			return new stZipStorer(System.IO.Compression.ZipFile.Open(path, mode));
		}
		
		public System.Collections.Generic.List<ZipFileEntry> ReadCentralDir()
		{
			var entries = new System.Collections.Generic.List<ZipFileEntry>();
			foreach (var entry in archive.Entries)
			{
				entries.Add(new ZipFileEntry { FilenameInZip = entry.FullName, Entry = entry });
			}
			return entries;
		}
		
		public void ExtractFile(ZipFileEntry zfe, System.String filename)
		{
			System.IO.Compression.ZipFileExtensions.ExtractToFile(zfe.Entry, filename, true);
		}
		
		public void Close()
		{
			Dispose();
		}
		
		public void Dispose()
		{
			archive.Dispose();
		}
		
		public class ZipFileEntry
		{
			public System.String FilenameInZip;
			internal System.IO.Compression.ZipArchiveEntry Entry;
		}
	}
}
