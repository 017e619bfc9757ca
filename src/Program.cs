using System;
using System.Windows.Forms;
namespace PdfMerging
{
    using Utils;
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The saved settings are written back, not replaced by defaults, so the folder and page
            // size survive a restart; the first start writes the defaults. Where the program folder
            // cannot be written, the program still starts without writing.
            try
            {
                ConfigMgr.Save(ConfigMgr.Get());
            }
            catch (Exception)
            {
            }

            Application.EnableVisualStyles();
            // Must run before any window is created, so it stays ahead of Application.Run.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Merging());
        }
    }
}
