/*
 * Holds the XML-serialized settings, a save folder and a page size name defaulting to A4.
 */
using System;

namespace PdfMerging.Model
{
    [Serializable]
    public class ConfigInfo
    {
        public string SavePath { get; set; }
        public string PageSizeName { get; set; }
        public ConfigInfo()
        {
            PageSizeName = "A4";
        }
    }
}
