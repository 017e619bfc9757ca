using PdfMerging.Model;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PdfMerging
{
    /// <summary>
    /// 主窗口：文件列表及各文件的页码
    /// </summary>
    public partial class Merging : Form
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public Merging()
        {
            InitializeComponent();
        }// end Merging


        /// <summary>
        /// 添加文件按钮点击事件处理
        /// </summary>
        /// <param name="sender">源对象</param>
        /// <param name="e">事件对象</param>
        private void btnAddFile_Click( object sender, EventArgs e )
        {
            using ( var openFileDlg = new OpenFileDialog() )
            {
                openFileDlg.Filter      = "PDF文件(*.pdf)|*.pdf";
                openFileDlg.Multiselect = true;

                if ( openFileDlg.ShowDialog( this ) != DialogResult.OK )
                {
                    return;
                }

                // Each chosen file is appended as a row with a blank page selection (all pages).
                foreach ( string fileName in openFileDlg.FileNames )
                {
                    dgvFiles.Rows.Add( fileName, "" );
                }
            }
        }// end btnAddFile_Click


        /// <summary>
        /// 合并按钮点击事件处理
        /// </summary>
        /// <param name="sender">源对象</param>
        /// <param name="e">事件对象</param>
        private void btnMerge_Click( object sender, EventArgs e )
        {
            List<PdfFileInfo> pdfFiles = new List<PdfFileInfo>();

            // The rows are taken in their order; the page selection is parsed by FrmMerge.
            foreach ( DataGridViewRow row in dgvFiles.Rows )
            {
                pdfFiles.Add( new PdfFileInfo { FullPath = ( string ) row.Cells[0].Value, Pages = ( string ) row.Cells[1].Value } );
            }

            new FrmMerge( pdfFiles ).ShowDialog( this );
        }// end btnMerge_Click

    }
}
