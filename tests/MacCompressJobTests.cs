using Common.Client;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

using Xunit;

namespace CommonClient.Tests
{
	public class MacCompressJobTests : IDisposable
	{
		private readonly MacCompressJobDescription job = new MacCompressJobDescription();
		private readonly string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ziptest_" + Guid.NewGuid().ToString("N"))).FullName;
		private readonly List<string> archives = new List<string>();

		public void Dispose()
		{
			foreach (var archive in archives)
				File.Delete(archive);
			Directory.Delete(root, true);
		}

		private string Write(string relative, string text)
		{
			var path = Path.Combine(root, relative);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text);
			return path;
		}

		private static string List(string archive)
		{
			var process = Process.Start(new ProcessStartInfo("7za", $"l -slt \"{archive}\"") { RedirectStandardOutput = true });
			var text = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			Assert.Equal(0, process.ExitCode);
			return text;
		}

		[Fact]
		public void CompressList_ArchivesFileAndFolder()
		{
			var file = Write("alpha.txt", "a");
			Write(Path.Combine("beta_dir", "inner.txt"), "b");

			Assert.True(job.Compress(new List<string> { file, Path.Combine(root, "beta_dir") }, out var output));
			archives.Add(output);

			Assert.Equal(Path.GetTempPath(), Path.GetDirectoryName(output) + Path.DirectorySeparatorChar);
			var listing = List(output);
			Assert.Contains("Path = alpha.txt", listing);
			Assert.Contains("Path = beta_dir" + Environment.NewLine, listing);
		}

		[Fact]
		public void CompressFolder_NamesArchiveAfterFolderAndReplacesOldOne()
		{
			var folder = Path.Combine(root, "photos_" + Guid.NewGuid().ToString("N"));
			var old = Write(Path.Combine(folder, "old.txt"), "old");

			Assert.True(job.Compress(folder, out var first));
			archives.Add(first);
			File.Delete(old);
			Write(Path.Combine(folder, "new.txt"), "new");
			Assert.True(job.Compress(folder, out var output));

			Assert.Equal(Path.Combine(Path.GetTempPath(), Path.GetFileName(folder) + ".zip"), output);
			var listing = List(output);
			Assert.Contains("new.txt", listing);
			Assert.DoesNotContain("old.txt", listing);
		}

		[Fact]
		public void Decompress_RestoresFilesIntoExistingFolder()
		{
			var file = Write("alpha.txt", "first");
			Write(Path.Combine("beta_dir", "inner.txt"), "second");
			Assert.True(job.Compress(new List<string> { file, Path.Combine(root, "beta_dir") }, out var archive));
			archives.Add(archive);
			var restore = Directory.CreateDirectory(Path.Combine(root, "restore")).FullName;

			Assert.True(job.Decompress(archive, restore));
			Assert.True(job.Decompress(archive, restore)); // overwrites without prompting

			Assert.Equal("first", File.ReadAllText(Path.Combine(restore, "alpha.txt")));
			Assert.Equal("second", File.ReadAllText(Path.Combine(restore, "beta_dir", "inner.txt")));
		}

		[Fact]
		public void BadInputs_ReturnFalse()
		{
			var missing = Path.Combine(root, "missing");
			var notZip = Write("plain.txt", "x");
			var zip = Write("fake.zip", "x");

			Assert.False(job.Compress(new List<string>(), out _));
			Assert.False(job.Compress((List<string>)null, out _));
			Assert.False(job.Compress(new List<string> { notZip, missing }, out _));
			Assert.False(job.Compress(missing, out _));
			Assert.False(job.Decompress(null, root));
			Assert.False(job.Decompress(Path.Combine(root, "missing.zip"), root));
			Assert.False(job.Decompress(notZip, root));
			Assert.False(job.Decompress(zip, missing));
		}
	}
}
