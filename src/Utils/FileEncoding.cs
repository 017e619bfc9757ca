/*
 * Guesses a text file's encoding from its byte-order mark, or by scanning the content for
 * well-formed UTF-8 sequences. Get opens the file and passes the stream to GetEncoding.
 * GetEncoding checks the UTF-16 marks first, then scans for UTF-8, and falls back to GB2312 when
 * the scan fails.
 */
using System;
using System.IO;
using System.Text;

namespace PdfMerging.Utils
{
    public class FileEncoding
    {

        private const int BUFFER_SIZE = 3;

        /// <summary>
        /// A byte masked with 11000000 must equal 10000000 to count as a UTF-8 continuation byte.
        /// </summary>
        private static byte _chkMask = 192;
        private static byte _pattern = 128;
        public static Encoding Get(string file_name)
        {
            FileStream fs = new FileStream(file_name, FileMode.Open, FileAccess.Read);
            Encoding code = GetEncoding(fs);
            fs.Close();
            return code;
        }
        #region 推断文件的编码

        /// <summary>
        /// 推断文件编码
        /// </summary>
        /// <param name="stream">输入流</param>
        /// <returns>编码</returns>
        private static Encoding GetEncoding(Stream stream)
        {
            byte[] fileHeaderBuffer = new byte[BUFFER_SIZE];
            // Files shorter than three bytes, including empty ones, skip detection and get the
            // system default encoding.
            if (stream.Length < BUFFER_SIZE)
            {
                return Encoding.Default;
            }
            stream.Read(fileHeaderBuffer, 0, BUFFER_SIZE);
            Encoding code = Encoding.GetEncoding("GB2312");
            if (fileHeaderBuffer[0] == 0xFE && fileHeaderBuffer[1] == 0xFF)
            {
                code = Encoding.BigEndianUnicode; // BE-UTF-16编码
            }
            else if (fileHeaderBuffer[0] == 0xFF && fileHeaderBuffer[1] == 0xFE)
            {
                code = Encoding.Unicode; // LE-UTF-16编码
            }
            else
            {
                bool hasBom = fileHeaderBuffer[0] == 0xEF && fileHeaderBuffer[1] == 0xBB
                  && fileHeaderBuffer[2] == 0xBF;
                // Without a UTF-8 mark the three header bytes are ordinary content, so the stream
                // rewinds to scan them too. With the mark, the scan starts right after it.
                if (!hasBom)
                {
                    stream.Position = 0;
                }
                if (isUTF8(stream))
                {
                    // UTF-8编码
                    code = hasBom ? Encoding.UTF8 : new UTF8Encoding(false);
                }
            }
            return code;
        }

        /// <summary>
        /// 判断流的剩余内容是否UTF8编码
        /// </summary>
        /// <param name="stream">文件流</param>
        /// <returns>是否UTF8</returns>
        private static Boolean isUTF8(Stream stream)
        {
            byte[] buffer = new byte[1];
            while (stream.Read(buffer, 0, 1) > 0)
            {
                if (buffer[0] < 128) // ANSI字符，高位为0
                {
                    continue;
                }
                int charByteLength = 0; // 用于标识当前字符所占的字节数
                byte currByte = buffer[0];
                // Counting leading 1 bits gives the sequence length: 0xE4 (11100100) has three, so
                // after the decrement two continuation bytes must follow.
                while ((currByte & 128) != 0)
                {
                    charByteLength++;
                    currByte <<= 1;
                }
                charByteLength--;
                // A continuation byte (10xxxxxx) cannot start a character.
                if (charByteLength == 0)
                {
                    return false;
                }
                // 多字节字符的处理
                for (int i = 0; i < charByteLength; i++)
                {
                    // Running out of bytes in the middle of a sequence counts as invalid UTF-8.
                    if (stream.Read(buffer, 0, 1) <= 0)
                    {
                        return false;
                    }
                    if ((buffer[0] & _chkMask) != _pattern)
                    {
                        return false;
                    }
                }
            }
            // Reaching the end with every sequence complete reports UTF-8, so a pure ASCII file
            // without a mark is treated as UTF-8.
            return true;
        }
        #endregion

    }
}
