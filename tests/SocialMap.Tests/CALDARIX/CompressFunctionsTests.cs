/*
 * Tests the CompressFunctions zip helpers in a temporary folder. It packs a folder with a password
 * and unpacks it again, round-trips an in-memory stream (including the Base64 text overload), and
 * checks that an archive entry whose path climbs out of the destination is refused. The
 * constructor creates the folder and Dispose deletes it with all its contents, so no test leaves
 * files behind.
 */
using System;
using System.IO;
using System.Text;
using CALDARIX.Functions;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace SocialMap.Tests.Caldarix
{
    public class CompressFunctionsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so the random name gives every test its
        /// own folder.
        /// </summary>
        readonly string _directory = Path.Combine(Path.GetTempPath(), "cx-zip-" + Guid.NewGuid().ToString("N"));

        public CompressFunctionsTests()
        {
            Directory.CreateDirectory(_directory);
        }

        public void Dispose()
        {
            // The true argument deletes the folder recursively, including the archives and
            // restored trees the tests create.
            Directory.Delete(_directory, true);
        }

        [Fact]
        public void FolderRoundTripWithPassword()
        {
            string source = Path.Combine(_directory, "case");
            Directory.CreateDirectory(Path.Combine(source, "documents"));
            File.WriteAllText(Path.Combine(source, "map.xml"), "<map/>");
            // The value 250 is above 127, so the binary file is checked byte for byte rather than
            // through a text encoding.
            File.WriteAllBytes(Path.Combine(source, "documents", "scan.bin"), new byte[] { 0, 1, 2, 250 });
            // The archive path has no extension, yet it is unpacked as archive + ".zip", so
            // compress adds the extension itself.
            string archive = Path.Combine(_directory, "case");

            CompressFunctions.compress(source, archive, "secret");
            string target = Path.Combine(_directory, "restored");
            CompressFunctions.unCompress(archive + ".zip", target, "secret");

            Assert.Equal("<map/>", File.ReadAllText(Path.Combine(target, "map.xml")));
            Assert.Equal(new byte[] { 0, 1, 2, 250 }, File.ReadAllBytes(Path.Combine(target, "documents", "scan.bin")));
            // The test expects that packing the same folder with a null password throws the base
            // Exception type.
            Assert.Throws<Exception>(() => CompressFunctions.compress(source, archive, null));
        }

        [Fact]
        public void StreamRoundTrip()
        {
            byte[] data = Encoding.UTF8.GetBytes(new string('x', 5000) + "Ende");
            using (MemoryStream packed = CompressFunctions.compress(new MemoryStream(data)))
            {
                // Five thousand repeated 'x' characters compress well, so the packed stream must
                // come out shorter than the 5004 input bytes.
                Assert.True(packed.Length < data.Length);
                Assert.Equal(data, CompressFunctions.unCompress(packed).ToArray());
            }

            // a character split between two 1024-byte chunks of the text form stays whole
            string text = new string('x', 1023) + "äöü Ende";
            // 1023 one-byte 'x' characters put the two-byte 'ä' at bytes 1023 and 1024, so it
            // straddles the first 1024-byte boundary.
            using (MemoryStream packed = CompressFunctions.compress(new MemoryStream(Encoding.UTF8.GetBytes(text))))
            {
#pragma warning disable CS0618
                // This string overload is marked obsolete, which is why warning CS0618 is
                // suppressed around it. It takes the packed bytes as Base64 and returns decoded
                // text.
                Assert.Equal(text, CompressFunctions.unCompress(Convert.ToBase64String(packed.ToArray())));
#pragma warning restore CS0618
            }
        }

        [Fact]
        public void EntryOutsideTheDestinationIsRefused()
        {
            string archive = Path.Combine(_directory, "evil.zip");
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(archive)))
            {
                // The entry name "../outside.txt" would resolve one level above the target folder,
                // into the test's own folder.
                zip.PutNextEntry(new ZipEntry("../outside.txt"));
                byte[] content = Encoding.UTF8.GetBytes("x");
                zip.Write(content, 0, content.Length);
                zip.Finish();
            }

            // An IOException is expected, and the next line checks that no file was written before
            // the refusal.
            Assert.Throws<IOException>(() => CompressFunctions.unCompress(archive, Path.Combine(_directory, "target")));
            Assert.False(File.Exists(Path.Combine(_directory, "outside.txt")));
        }
    }
}
