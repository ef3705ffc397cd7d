// Stand-in for the QuickLZ compression plug-in (QuickLZ): a real compressor built on
// System.IO.Compression (zlib format); decompress restores what compress produced.
using System.IO;
using System.IO.Compression;

public static class QuickLZ
{
	/// <summary>Compresses source (level 1 = fastest, higher = smallest).</summary>
	public static byte[] compress(byte[] source, int level)
	{
		CompressionLevel how = level <= 1 ? CompressionLevel.Fastest : CompressionLevel.Optimal;
		using (var output = new MemoryStream())
		{
			using (var z = new ZLibStream(output, how, true))
				z.Write(source, 0, source.Length);
			return output.ToArray();
		}
	}

	public static byte[] decompress(byte[] source)
	{
		using (var input = new MemoryStream(source))
		using (var z = new ZLibStream(input, CompressionMode.Decompress))
		using (var output = new MemoryStream())
		{
			z.CopyTo(output);
			return output.ToArray();
		}
	}
}
