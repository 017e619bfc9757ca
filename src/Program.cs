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
            ConfigMgr.Save(new Model.ConfigInfo());

            Application.EnableVisualStyles();
            // Must run before any window is created, so it stays ahead of Application.Run.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Merging());
        }
    }
}
