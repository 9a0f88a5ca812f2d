/*
 * Saves and loads a whole List<T> as XML in one file, optionally inside gzip. A file must be read
 * back with the same isGzip flag and element type it was written with, and File.Create overwrites
 * any existing file at the path.
 */
namespace stCore
{
	public static class stSerializer
	{
		public static void stSerialize<T>(System.Collections.Generic.List<T> list, System.String path, System.Boolean isGzip)
		{
			// The nested usings dispose the gzip stream before the file, so the gzip trailer is
			// flushed while the file is still open.
			using (var file = System.IO.File.Create(path))
			using (var stream = isGzip ? new System.IO.Compression.GZipStream(file, System.IO.Compression.CompressionLevel.Optimal) : (System.IO.Stream)file)
			{
				new System.Xml.Serialization.XmlSerializer(typeof(System.Collections.Generic.List<T>)).Serialize(stream, list);
			}
		}
		
		public static System.Collections.Generic.List<T> stDeserialize<T>(System.String path, System.Boolean isGzip)
		{
			using (var file = System.IO.File.OpenRead(path))
			using (var stream = isGzip ? new System.IO.Compression.GZipStream(file, System.IO.Compression.CompressionMode.Decompress) : (System.IO.Stream)file)
			{
				return (System.Collections.Generic.List<T>)new System.Xml.Serialization.XmlSerializer(typeof(System.Collections.Generic.List<T>)).Deserialize(stream);
			}
		}
	}
}
