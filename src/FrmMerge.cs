/*
 * Collects an output folder and a target page size, then merges the selected pages of each given
 * PDF into one new file on a worker thread. FrmMerge_Load fills the size list and restores the
 * saved choices; btnMerge_Click checks the folder and starts DoMergeThread, which reads the
 * controls through Invoke, saves the choices, validates every page selection with DecodePageRange,
 * picks a free file name and calls one of the two merge methods. Keeping the original size copies
 * pages as they are, while a named size scales each page to fit and centres it. Closing the dialog
 * aborts a running merge.
 */
using PdfMerging.Model;
using PdfMerging.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace PdfMerging
{
    /// <summary>
    /// 文件合并Form
    /// </summary>
    public partial class FrmMerge : Form
    {
        /// <summary>
        /// pdf文件信息列表
        /// </summary>
        private List<PdfFileInfo> pdfFiles;

        /// <summary>
        /// 文件制作线程
        /// </summary>
        private Thread makeFileThread;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pdfFiles">要合并的文件信息列表</param>
        public FrmMerge( List<PdfFileInfo> pdfFiles )
        {
            // The controls must exist before the list is stored, since FrmMerge_Load reads them.
            InitializeComponent();
            // The list is kept by reference and only read here; DoMergeThread reads it from the
            // worker thread.
            this.pdfFiles = pdfFiles;
        }// end FrmMerge

        /// <summary>
        /// 窗口载入处理
        /// </summary>
        /// <param name="sender">源对象</param>
        /// <param name="e">事件对象</param>
        private void FrmMerge_Load( object sender, EventArgs e )
        {
            // 设置默认保存路径、合并后的页面大小
            List<string> pageSizeItems = new List<string>();

            // These names are passed unchanged to Type.GetField on iTextSharp's PageSize in
            // DoMergeThread, so each must match a PageSize field name exactly, case included.
            pageSizeItems.Add( "A0" );
            pageSizeItems.Add( "A1" );
            pageSizeItems.Add( "A2" );
            pageSizeItems.Add( "A3" );
            pageSizeItems.Add( "A4" );
            pageSizeItems.Add( "A5" );
            pageSizeItems.Add( "A6" );
            pageSizeItems.Add( "A7" );
            pageSizeItems.Add( "A8" );
            pageSizeItems.Add( "A9" );
            pageSizeItems.Add( "A10" );
            pageSizeItems.Add( "B0" );
            pageSizeItems.Add( "B1" );
            pageSizeItems.Add( "B2" );
            pageSizeItems.Add( "B3" );
            pageSizeItems.Add( "B4" );
            pageSizeItems.Add( "B5" );
            pageSizeItems.Add( "B6" );
            pageSizeItems.Add( "B7" );
            pageSizeItems.Add( "B8" );
            pageSizeItems.Add( "B9" );
            pageSizeItems.Add( "B10" );
            pageSizeItems.Add( "Letter" );
            pageSizeItems.Add( "Legal" );

            // 第一项：保持原有页面大小
            cmbPageSize.Items.Add( "保持原有大小" );

            // Added after the keep-original entry, so the size names take indexes 1 and up.
            foreach ( string item in pageSizeItems )
            {
                cmbPageSize.Items.Add( item );
            }

            // DropDownList allows only the listed names, so only these names are looked up as
            // PageSize fields.
            cmbPageSize.DropDownStyle = ComboBoxStyle.DropDownList;


            ConfigInfo config = ConfigMgr.Get();

            this.txtSavePath.Text  = config.SavePath;
            // Done after the items and DropDownList style are set, so the saved name is looked up
            // among the items just added.
            this.cmbPageSize.SelectedItem = config.PageSizeName;

            // Subscribed here rather than in the designer; Load runs once per form, so the handler
            // is attached once.
            this.FormClosing += new FormClosingEventHandler( this.FrmMerge_FormClosing );
        }// end FrmMerge_Load


        /// <summary>
        /// 合并按钮点击事件处理
        /// </summary>
        /// <param name="sender">源对象</param>
        /// <param name="e">事件对象</param>
        private void btnMerge_Click( object sender, EventArgs e )
        {
            // Only the trimmed text is checked, and DoMergeThread trims it the same way, so
            // leading or trailing spaces do not fail the check.
            string path = this.txtSavePath.Text.Trim();

            // 检查输出目录是否合法
            if ( ! Directory.Exists( path ) )
            {
                MessageBox.Show( "输出目录不存在", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
                return;
            }

            // A new thread is made for each click; the field keeps the latest one so
            // FrmMerge_FormClosing can abort it.
            this.makeFileThread = new Thread( new ThreadStart( DoMergeThread ) );
            this.makeFileThread.Start();
        }// end btnMerge_Click


        /// <summary>
        /// 合并处理线程
        /// </summary>
        private void DoMergeThread()
        {
            try
            {
                // The controls belong to the UI thread, so this thread reads and changes them
                // through Invoke.
                string savePath = ( string ) this.Invoke( new Func<string>( () => this.txtSavePath.Text.Trim() ) );

                // Disabling every control, the merge button included, keeps the inputs from
                // changing while this thread uses them.
                this.Invoke( new Action( () =>
                {
                    foreach ( Control c in this.Controls )
                    {
                        c.Enabled = false;
                    }

                    this.Cursor     = Cursors.WaitCursor;
                } ) );
                // SelectedItem holds the string that was added to Items, so the cast gives the
                // size name or the keep-original text.
                string pageSize = ( string ) this.Invoke( new Func<object>( () => this.cmbPageSize.SelectedItem ) );

                // 保存配置
                ConfigInfo config = new ConfigInfo();

                config.SavePath     = savePath;
                config.PageSizeName = pageSize;

                // Saved before any merging, so the folder and size stay remembered even when a
                // later step throws.
                ConfigMgr.Save( config );

                // Every page selection is parsed before the output file is created, so one that
                // cannot be parsed ends the merge with its own message and leaves no file.
                this.pdfFiles.ForEach( fileInfo => DecodePageRange( fileInfo.Pages ?? "" ) );

                // 文件名命名
                string fileName  = Path.GetFileNameWithoutExtension( this.pdfFiles[0].FullPath );

                // A name longer than 10 characters is cut to its first 9, and one of exactly 10 is
                // kept; e.g. QuarterlyReport (15) becomes Quarterly before the file count is
                // appended. An empty file list makes pdfFiles[0] throw, and the catch below
                // reports it.
                if ( fileName.Length > 10 )
                {
                    fileName      = fileName.Substring( 0, 9 );
                }

                fileName          = fileName + string.Format( "等{0}个文件", this.pdfFiles.Count );

                // 重命名对应的文件名（1、1_2、1_3...）
                string pdfFileName           = fileName + ".pdf";
                string savePdfFileFullName   = Path.Combine( savePath, pdfFileName );
                int idx                      = 2;

                // The first candidate has no suffix; when it exists the loop tries name_2.pdf,
                // name_3.pdf and so on until a free name is found.
                while ( File.Exists( savePdfFileFullName ) )
                {
                    savePdfFileFullName    = Path.Combine( savePath,  fileName + "_" + idx + ".pdf" );

                    idx++;
                }

                // Index 0 is the keep-original-size entry added first in FrmMerge_Load. Every
                // other entry is the name of a PageSize field, so that entry must stay first.
                if ( ( int ) this.Invoke( new Func<int>( () => this.cmbPageSize.SelectedIndex ) ) == 0 )
                {
                    DoMergeByOriginalPageSize( savePdfFileFullName );
                }
                else
                {
                    // The field is looked up by the item's own text: PageSize.GetRectangle
                    // upper-cases the name and so finds no Letter or Legal.
                    var pageSizeRect = ( iTextSharp.text.Rectangle ) typeof( iTextSharp.text.PageSize ).GetField( pageSize ).GetValue( null );

                    DoMergeByCustomPageSize( savePdfFileFullName, pageSizeRect );
                }

                Common.ShowMessageBox( this, "转换完成", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information );

                // Setting DialogResult closes the dialog when it was shown modally, and reports
                // success to the caller. It is set on the UI thread, so the closing events run
                // there and FrmMerge_FormClosing does not abort this thread from inside itself.
                this.BeginInvoke( new Action( () => this.DialogResult = DialogResult.OK ) );
            }
            catch ( ThreadAbortException )
            {
            }
            catch( Exception ex )
            {
                // Any failure, including a page selection DecodePageRange cannot parse or a page
                // number too large for int.Parse, is shown here and the merge stops.
                Common.ShowMessageBox( this, ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning );
            }
            finally
            {
                // BeginInvoke does not wait, so this thread never waits on a UI thread that is
                // closing the dialog. A dialog already closed has nothing left to restore.
                try
                {
                    this.BeginInvoke( new Action( () =>
                    {
                        foreach ( Control c in this.Controls )
                        {
                            c.Enabled = true;
                        }

                        this.Cursor = Cursors.Default;
                    } ) );
                }
                catch ( InvalidOperationException )
                {
                }
            }
        }// end DoMergeThread


        /// <summary>
        /// 解析页码
        /// </summary>
        /// <param name="pageRange">页码区域字符串</param>
        /// <returns>处理后的页码</returns>
        private static HashSet<int> DecodePageRange( string pageRange )
        {
            // A set, so repeated pages collapse: "2,2,1-3" gives {1,2,3}. The merge methods walk
            // page numbers in ascending order, so "3,1" still outputs page 1 before page 3.
            HashSet<int> re                          = new HashSet<int>();

            // Both the ASCII comma and the full-width comma separate parts, and empty parts such
            // as those from "1,,2" are dropped; an empty string gives an empty set.
            string[] arrParts                        = pageRange.Split( new char[] { ',', '，' }, StringSplitOptions.RemoveEmptyEntries );

            // Whitespace is allowed around the dash, so "3 - 5" is read as a range.
            string rangePattern                      = "(?<begin>\\d+)\\s*\\-\\s*(?<end>\\d+)";

            foreach ( string part in arrParts )
            {
                if ( Regex.IsMatch( part, "^\\d+$" ) )
                {
                    // A bare number is taken as one page; 0 or a number above the page count is
                    // kept but never matches a page.
                    re.Add( int.Parse( part ) );
                }
                else if ( Regex.IsMatch( part, rangePattern ) )
                {
                    var match       = Regex.Match( part, rangePattern );

                    int begin       = int.Parse( match.Groups["begin"].Value.Trim() );
                    int end         = int.Parse( match.Groups["end"].Value.Trim() );
                    int tmp         = end;

                    // A reversed range is swapped before expanding: "5-3" gives {3,4,5}.
                    if ( begin > end )
                    {
                        end         = begin;
                        begin       = tmp;
                    }

                    for ( int i = begin; i <= end; i++ )
                    {
                        re.Add( i );
                    }
                }
                else
                {
                    // The message quotes the whole selection, not only the part that failed.
                    throw new Exception( "无法解析页码数据:" + pageRange );
                }
            }

            return re;
        }// end DecodePageRange


        /// <summary>
        /// 保持原有页面合并处理
        /// </summary>
        /// <param name="pdfSaveFile">合并后的保存文件</param>
        private void DoMergeByOriginalPageSize( string pdfSaveFile )
        {
            // PdfCopy copies each page with its own size and rotation, so pages of different sizes
            // keep them.
            using ( iTextSharp.text.Document doc = new iTextSharp.text.Document() )
            {
                using ( iTextSharp.text.pdf.PdfCopy writer = new iTextSharp.text.pdf.PdfCopy( doc, new FileStream( pdfSaveFile, FileMode.Create ) ) )
                {
                    // The document must be open before AddPage is called.
                    doc.Open();

                    foreach ( var fileInfo in this.pdfFiles )
                    {
                        using ( var reader      = new iTextSharp.text.pdf.PdfReader( fileInfo.FullPath ) )
                        {
                            // A null or empty selection means every page of the file.
                            bool selectedAll    = String.IsNullOrEmpty( fileInfo.Pages );

                            if ( selectedAll )
                            {
                                for ( int i = 1; i <= reader.NumberOfPages; i++ )
                                {
                                    writer.AddPage( writer.GetImportedPage( reader, i ) );
                                }
                            }
                            else
                            {
                                var pages       = DecodePageRange( fileInfo.Pages );
                                int i           = 1;

                                // Only pages that exist are visited, so selected numbers beyond
                                // the page count are ignored.
                                while ( i <= reader.NumberOfPages )
                                {
                                    if ( pages.Contains( i ) )
                                    {
                                        writer.AddPage( writer.GetImportedPage( reader, i ) );
                                    }

                                    i++;
                                }
                            }           
                        }// end using
                    }
                }
            }
        }// end DoMergeByOriginalPageSize


        /// <summary>
        /// 按规定页面大小合并处理
        /// </summary>
        /// <param name="pdfSaveFile">合并后的保存文件</param>
        /// <param name="pageSizeRect">要与规定的页面大小</param>
        private void DoMergeByCustomPageSize( string pdfSaveFile, iTextSharp.text.Rectangle pageSizeRect )
        {
            // The document is created with the chosen rectangle, so each NewPage below starts a
            // page of that size.
            using ( iTextSharp.text.Document doc = new iTextSharp.text.Document( pageSizeRect ) )
            {
                using ( FileStream fileStream = new FileStream( pdfSaveFile, FileMode.Create ) )
                using ( iTextSharp.text.pdf.PdfWriter writer = iTextSharp.text.pdf.PdfWriter.GetInstance( doc, fileStream ) )
                {
                    doc.Open();
                    // Readers are kept open until doc.Close has written the imported pages from
                    // them, then closed in the finally.
                    List<iTextSharp.text.pdf.PdfReader> lstReader       = new List<iTextSharp.text.pdf.PdfReader>();

                    try
                    {
                        foreach ( var fileInfo in this.pdfFiles )
                        {
                            iTextSharp.text.pdf.PdfReader reader        = new iTextSharp.text.pdf.PdfReader( fileInfo.FullPath );
                            lstReader.Add( reader );

                            // 没有页面的文件跳过
                            if ( reader.NumberOfPages == 0 )
                            {
                                // The reader is already in lstReader, so a skipped file is still
                                // closed.
                                continue;
                            }

                            // DirectContent draws on whatever page NewPage has just started.
                            iTextSharp.text.pdf.PdfContentByte cb       = writer.DirectContent;
                            bool selectedAll                            = String.IsNullOrEmpty( fileInfo.Pages );

                            if ( selectedAll )
                            {
                                // 全部复制
                                for ( int i = 1; i <= reader.NumberOfPages; i++ )
                                {
                                    doc.NewPage();

                                    var page                             = writer.GetImportedPage( reader, i );

                                    // The smaller of the two ratios makes the whole page fit. E.g.
                                    // a 612x792 page onto A4 (595x842): min(0.972, 1.063) = 0.972,
                                    // giving about 595x770.
                                    float scale                          = Math.Min( pageSizeRect.Width / page.Width, pageSizeRect.Height / page.Height );

                                    // The matrix scales evenly, and the offsets centre the scaled
                                    // page; in the example above x = (595 - 595) / 2 = 0 and y =
                                    // (842 - 770) / 2 = 36.
                                    cb.AddTemplate( page, scale, 0, 0, scale, ( pageSizeRect.Width - page.Width * scale ) / 2f, ( pageSizeRect.Height - page.Height * scale ) / 2f );
                                }
                            }
                            else
                            {
                                // 部分复制
                                var pages       = DecodePageRange( fileInfo.Pages );
                                int i           = 1;

                                while ( i <= reader.NumberOfPages )
                                {
                                    if ( pages.Contains( i ) )
                                    {
                                        doc.NewPage();

                                        var page                             = writer.GetImportedPage( reader, i );

                                        float scale                          = Math.Min( pageSizeRect.Width / page.Width, pageSizeRect.Height / page.Height );

                                        cb.AddTemplate( page, scale, 0, 0, scale, ( pageSizeRect.Width - page.Width * scale ) / 2f, ( pageSizeRect.Height - page.Height * scale ) / 2f );
                                    }

                                    i++;
                                }
                            }                            
                        }// end foreach

                        // Closed inside the try so the document is written while the readers are
                        // still open.
                        doc.Close();
                    }
                    finally
                    {
                        foreach ( var r in lstReader )
                        {
                            if ( r != null )
                            {
                                r.Close();
                                r.Dispose();
                            }
                        }
                    }// end try finally
                }
            }
        }// end DoMergeByCustomPageSize


        /// <summary>
        /// 取消按钮点击事件
        /// </summary>
        /// <param name="sender">源对象</param>
        /// <param name="e">事件对象</param>
        private void btnCancel_Click( object sender, EventArgs e )
        {
            // On a modal dialog this closes the form, which runs FrmMerge_FormClosing and aborts a
            // merge in progress.
            this.DialogResult = DialogResult.Cancel;
        }// end btnCancel_Click


        /// <summary>
        /// 选择保存路径点击事件
        /// </summary>
        /// <param name="sender">源对象</param>
        /// <param name="e">事件对象</param>
        private void btnSavePath_Click( object sender, EventArgs e )
        {
            var sltPathDlg  = new FolderBrowserDialog();

            sltPathDlg.ShowNewFolderButton = true;

            string path     = this.txtSavePath.Text.Trim();
            // The dialog opens at the typed folder only when that folder exists.
            bool  hasPath   = Directory.Exists( path );

            if ( hasPath )
            {
                sltPathDlg.SelectedPath    = path;
            }

            if ( sltPathDlg.ShowDialog() != DialogResult.OK )
            {
                return;
            }

            // The chosen folder is not checked here; btnMerge_Click checks it before merging.
            this.txtSavePath.Text = sltPathDlg.SelectedPath;
        }// end btnSavePath_Click


        /// <summary>
        /// 置放
        /// </summary>
        /// <param name="disposing">置放标识</param>
        protected override void Dispose( bool disposing )
        {
            // components stays null in this form's designer code, so only base.Dispose does work
            // here.
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }// end Dispose


        /// <summary>
        /// 窗口关闭事件
        /// </summary>
        /// <param name="sender">源对象</param>
        /// <param name="e">事件对象</param>
        private void FrmMerge_FormClosing( object sender, FormClosingEventArgs e )
        {
            // Only a thread that is still running is aborted; the user can close the dialog before
            // any merge has run.
            if ( makeFileThread != null && makeFileThread.IsAlive )
            {
                // The abort raises ThreadAbortException in DoMergeThread, whose empty catch ends
                // it quietly, and its finally then re-enables the controls if the form can still
                // take BeginInvoke.
                makeFileThread.Abort();
            }
        }// end FrmMerge_FormClosing

    }
}
