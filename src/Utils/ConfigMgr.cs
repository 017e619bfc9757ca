/*
 * Keeps the settings as XML in settings.dat beside the executable. Get reads that file back, or
 * returns fresh defaults when the file is absent or unreadable. Save overwrites the file.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
namespace PdfMerging.Utils
{
    public class ConfigMgr
    {
        static string FileName = "settings.dat";
        public static void Save(Model.ConfigInfo obj)
        {
            try
            {
                string fn = Path.Combine(System.Windows.Forms.Application.StartupPath, FileName);

                // FileMode.Create truncates an existing file, so the stored settings are replaced
                // whole rather than merged.
                using (FileStream fs = new FileStream(fn,FileMode.Create))
                {
                    var xs = new XmlSerializer(typeof(Model.ConfigInfo));
                    xs.Serialize(fs, obj);
                    fs.Close();
                }
            }
            catch
            {
                // Any failure to open, write or serialize, such as a read-only program folder,
                // surfaces as this one generic exception, and the original cause is dropped.
                throw new Exception("保存设置失败");
            }
        }
        public static Model.ConfigInfo Get()
        {
            Model.ConfigInfo obj = null;
            string fn = Path.Combine(System.Windows.Forms.Application.StartupPath, FileName);
            if (!File.Exists(fn))
            {

                obj = new Model.ConfigInfo();
            }
            else
            {
                try
                {
                    using (FileStream fs = new FileStream(fn, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        var xs = new XmlSerializer(typeof(Model.ConfigInfo));
                        obj = xs.Deserialize(XmlReader.Create(fs)) as Model.ConfigInfo;
                        fs.Close();
                    }
                }
                catch
                {
                    
                    // A corrupt or unreadable file yields defaults instead of an error, so Get
                    // does not throw on a bad settings file.
                    obj = new Model.ConfigInfo();
                }
            }
            return obj;
        }
    }
}
