// Stand-in for the lzip compression plug-in: hands on to System.IO.Compression.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

public static class lzip
{
	public static byte[] compressBuffer(byte[] buffer, int level)
	{
		var o = new MemoryStream();
		using (var z = new DeflateStream(o, level >= 6 ? CompressionLevel.Optimal : CompressionLevel.Fastest, true)) z.Write(buffer, 0, buffer.Length);
		return o.ToArray();
	}

	public static byte[] decompressBuffer(byte[] buffer)
	{
		var o = new MemoryStream();
		using (var z = new DeflateStream(new MemoryStream(buffer), CompressionMode.Decompress)) z.CopyTo(o);
		return o.ToArray();
	}

	/// <summary>Zips the files of a folder (and its sub-folders), leaving out the zip itself, files over
	/// the size limit and those with the given extensions; answers the number of files written.</summary>
	public static int compressDir_SizeLimit(string sourceDir, int level, string zipArchive, bool includeRoot, int sizeLimit, params string[] excludeExtensions)
	{
		string zipFull = Path.GetFullPath(zipArchive);
		if (File.Exists(zipFull)) File.Delete(zipFull);
		var files = Directory.GetFiles(sourceDir, "*", SearchOption.AllDirectories)
			.Where(f => Path.GetFullPath(f) != zipFull && new FileInfo(f).Length <= sizeLimit
				&& !excludeExtensions.Any(e => f.EndsWith(e, StringComparison.OrdinalIgnoreCase)))
			.ToArray();
		string tmp = zipFull + ".part";
		using (var zip = ZipFile.Open(tmp, ZipArchiveMode.Create))
			foreach (var f in files)
				zip.CreateEntryFromFile(f, Path.GetRelativePath(includeRoot ? Path.GetDirectoryName(sourceDir) : sourceDir, f), level >= 6 ? CompressionLevel.Optimal : CompressionLevel.Fastest);
		File.Move(tmp, zipFull);
		return files.Length;
	}
}
