using System;
using System.Diagnostics;
using System.IO;
using Vpx;
using Xunit;

namespace CommonClient.Tests
{
    /// <summary>
    /// Needs libvpxcpp.dylib (stubs/vpx/build.sh) next to the test assembly or on LD_LIBRARY_PATH,
    /// and ffprobe on PATH.
    /// </summary>
    public class WebMWriterTests
    {
        [Fact]
        public void WrittenFramesEndUpAsOneVp8TrackOfTheGivenSize()
        {
            const int width = 64, height = 48, frameRate = 10, frames = 5;
            string file = Path.Combine(Path.GetTempPath(), $"webmwriter-{Guid.NewGuid():N}.webm");
            try
            {
                IntPtr writer = VpxNative.WebMWriterCreate(file, width, height, frameRate, 100_000);
                Assert.NotEqual(IntPtr.Zero, writer);
                var random = new Random(8);
                for (int i = 0; i < frames; i++)
                {
                    var data = new byte[100 + i];
                    random.NextBytes(data);
                    VpxNative.WebMWriterAddFrame(writer, data, data.Length, i == 0, i);
                }
                VpxNative.WebMWriterDestroy(writer);

                Assert.True(File.Exists(file));
                var psi = new ProcessStartInfo("ffprobe",
                    $"-v error -count_packets -show_entries stream=codec_name,width,height,nb_read_packets -of csv=p=0 \"{file}\"")
                {
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };
                using var ffprobe = Process.Start(psi)!;
                ffprobe.StandardError.ReadToEndAsync();
                string output = ffprobe.StandardOutput.ReadToEnd().Trim();
                ffprobe.WaitForExit();
                Assert.Equal($"vp8,{width},{height},{frames}", output);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
