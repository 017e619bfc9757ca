/*
 * Pairs a file's full path with a Pages value kept as text.
 */
namespace PdfMerging.Model
{
    public class PdfFileInfo
    {
        public string FullPath { get; set; }
        public string Pages { get; set; }
    }
}
