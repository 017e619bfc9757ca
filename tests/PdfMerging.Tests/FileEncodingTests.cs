/*
 * Checks FileEncoding.Get against short byte sequences written to temporary files: byte-order
 * marks pick UTF-16 in either byte order or UTF-8, unmarked valid UTF-8 gives UTF-8 without a
 * preamble, other high bytes fall back to code page 936, and plain ASCII gives Encoding.Default.
 */
using PdfMerging.Utils;
using System.IO;
using System.Text;
using Xunit;

namespace PdfMerging.Tests
{
    public class FileEncodingTests
    {
        private static Encoding Get( params byte[] bytes )
        {
            // Each call gets a fresh file, and the finally block removes it even when Get throws.
            string path = Path.GetTempFileName();
            File.WriteAllBytes( path, bytes );
            try
            {
                return FileEncoding.Get( path );
            }
            finally
            {
                File.Delete( path );
            }
        }

        [Fact]
        public void GetNamesTheEncodingByBomOrByTheBytes()
        {
            Assert.Equal( Encoding.Unicode, Get( 0xFF, 0xFE, 0x61, 0x00 ) );
            Assert.Equal( Encoding.BigEndianUnicode, Get( 0xFE, 0xFF, 0x00, 0x61 ) );

            Encoding withBom = Get( 0xEF, 0xBB, 0xBF, 0xC3, 0xA9 );
            Assert.Equal( 65001, withBom.CodePage );
            // The preamble mirrors the file: with a BOM it is the three marker bytes, without one
            // it is empty, so writing through either encoding keeps the file's form.
            Assert.Equal( new byte[] { 0xEF, 0xBB, 0xBF }, withBom.GetPreamble() );

            Encoding withoutBom = Get( 0xC3, 0xA9, 0x61 );
            Assert.Equal( 65001, withoutBom.CodePage );
            Assert.Empty( withoutBom.GetPreamble() );

            // Latin-1 "éabc" is not UTF-8: the GB2312 fallback.
            Assert.Equal( 936, Get( 0xE9, 0x61, 0x62, 0x63 ).CodePage );
            // GB2312 "啊a": 0xB0 (10xxxxxx) cannot start a UTF-8 character.
            Assert.Equal( 936, Get( 0xB0, 0xA1, 0x61 ).CodePage );
            Assert.Equal( Encoding.Default, Get( 0x61, 0x62 ) );
        }
    }
}
