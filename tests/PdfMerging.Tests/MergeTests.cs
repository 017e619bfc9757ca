/*
 * UI tests that build small PDFs with iTextSharp in a per-test temp folder, open the Merging main
 * window or FrmMerge, and let Answer's timer act as the user: filling in the save folder and page
 * size, clicking merge and closing 提示 boxes. The merged file is then read back to check page
 * order, page sizes and naming. Parallel runs are turned off because every test shares
 * Application.OpenForms, settings.dat in the startup folder and the static
 * CheckForIllegalCrossThreadCalls flag.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using PdfMerging.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace PdfMerging.Tests
{
    /// <summary>
    /// Drives the main window and FrmMerge as a user would, and reads the merged file back.
    /// </summary>
    public class MergeTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test writes into its own uniquely
        /// named folder and output names never collide between tests.
        /// </summary>
        private readonly string dir = Directory.CreateDirectory( Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString() ) ).FullName;

        /// <summary>
        /// 提示 boxes answered by Answer.
        /// </summary>
        private int boxes;

        public void Dispose()
        {
            Directory.Delete( dir, true );
            // Deletes the saved choices so the folder and page size one test leaves behind do not
            // become the next test's defaults.
            File.Delete( Path.Combine( Application.StartupPath, "settings.dat" ) );
            // Resets the static flag that the first test turns on.
            Control.CheckForIllegalCrossThreadCalls = false;
        }

        /// <summary>
        /// Writes a PDF with one page per width, each 400 high, so pages can be told apart.
        /// </summary>
        private string MakePdf( string name, params float[] widths )
        {
            string path = Path.Combine( dir, name + ".pdf" );
            using ( var doc = new Document() )
            {
                PdfWriter.GetInstance( doc, new FileStream( path, FileMode.Create ) );
                foreach ( float width in widths )
                {
                    doc.SetPageSize( new iTextSharp.text.Rectangle( width, 400 ) );
                    // The document starts closed: the first page opens it, and each later page
                    // calls NewPage. SetPageSize comes first so it applies to that page, so widths
                    // 100, 110, 120 give pages of 100x400, 110x400 and 120x400.
                    if ( doc.IsOpen() ) doc.NewPage(); else doc.Open();
                    doc.Add( new Paragraph( "page" ) );
                }
            }
            return path;
        }

        private static float[][] PageSizes( string path )
        {
            using ( var reader = new PdfReader( path ) )
            {
                // Page numbers are 1-based, and each entry is { width, height }.
                return Enumerable.Range( 1, reader.NumberOfPages ).Select( i => new[] { reader.GetPageSize( i ).Width, reader.GetPageSize( i ).Height } ).ToArray();
            }
        }

        /// <summary>
        /// The width of the source page that each page of a merge to a chosen size shows.
        /// </summary>
        private static float[] SourceWidths( string path )
        {
            using ( var reader = new PdfReader( path ) )
            {
                return Enumerable.Range( 1, reader.NumberOfPages ).Select( i =>
                {
                    var xobjects = reader.GetPageN( i ).GetAsDict( PdfName.Resources ).GetAsDict( PdfName.Xobject );
                    // Single throws unless the page uses exactly one XObject, the scaled copy of a
                    // source page.
                    var template = ( PdfDictionary ) PdfReader.GetPdfObject( xobjects.Get( xobjects.Keys.Cast<PdfName>().Single() ) );
                    // The third BBox entry is the upper-right x; MakePdf pages start at the
                    // origin, so it equals the source page width, e.g. 120 for the third page of
                    // "sized".
                    return template.GetAsArray( PdfName.Bbox ).GetAsNumber( 2 ).FloatValue;
                } ).ToArray();
            }
        }

        private static T Find<T>( Control parent, string name ) where T : Control
        {
            // Searches nested controls too; Single fails the test if the name is missing or
            // appears twice.
            return ( T ) parent.Controls.Find( name, true ).Single();
        }

        /// <summary>
        /// Runs the action while a timer plays the user: it fills the FrmMerge that opens with the
        /// folder and page size and clicks 合并文件 once, closes each 提示 box, and cancels the
        /// dialog if it is still open and idle after a box. Returns that FrmMerge.
        /// </summary>
        private FrmMerge Answer( string folder, string pageSize, Action action )
        {
            FrmMerge dialog = null;
            // This is the Windows Forms timer, so Tick runs on the UI thread and keeps firing
            // every 100 ms while action blocks inside ShowDialog's message loop.
            using ( var timer = new Timer { Interval = 100 } )
            {
                timer.Tick += ( sender, e ) =>
                {
                    // OpenForms is copied first because closing a form changes it during the loop.
                    foreach ( Form form in Application.OpenForms.Cast<Form>().ToList() )
                    {
                        if ( form.Text == "提示" )
                        {
                            // The count is kept for the whole test, so later assertions compare
                            // running totals.
                            boxes++;
                            form.Close();
                        }
                        else if ( form is FrmMerge && dialog == null )
                        {
                            dialog = ( FrmMerge ) form;
                            Find<TextBox>( form, "txtSavePath" ).Text = folder;
                            Find<ComboBox>( form, "cmbPageSize" ).SelectedItem = pageSize;
                            // The dialog == null guard means only the first FrmMerge is filled in.
                            // The click is queued so that it, and any box it opens, runs after
                            // this tick returns.
                            form.BeginInvoke( new Action( Find<Button>( form, "btnMerge" ).PerformClick ) );
                        }
                        else if ( form == dialog && boxes > 0 && Find<Button>( form, "btnMerge" ).Enabled )
                        {
                            // Once a box has been closed and the merge button is enabled again, a
                            // dialog still open here would leave ShowDialog waiting, so it is
                            // cancelled.
                            form.BeginInvoke( new Action( Find<Button>( form, "btnCancel" ).PerformClick ) );
                        }
                    }
                };
                timer.Start();
                action();
            }
            // Null if no FrmMerge opened; callers reading DialogResult would then throw.
            return dialog;
        }

        private DialogResult Merge( List<PdfFileInfo> files, string pageSize )
        {
            // OK means the merge finished and closed the dialog itself; Cancel means the timer
            // cancelled it.
            return Answer( dir, pageSize, () => new FrmMerge( files ).ShowDialog() ).DialogResult;
        }

        [Fact]
        public void MainWindowMergesTheChosenPagesInOrder()
        {
            string first = MakePdf( "first", 100, 110, 120 ), second = MakePdf( "second", 200, 210 );

            // As under a debugger: a control touched off its UI thread throws.
            Control.CheckForIllegalCrossThreadCalls = true;

            using ( var main = new Merging() )
            {
                main.Show();
                var grid = Find<DataGridView>( main, "dgvFiles" );
                // "2-3" takes pages 2 and 3 of first (widths 110, 120), and the blank cell takes
                // all of second (200, 210).
                grid.Rows.Add( first, "2-3" );
                grid.Rows.Add( second, "" );
                Assert.Equal( DialogResult.OK, Answer( dir, "保持原有大小", Find<Button>( main, "btnMerge" ).PerformClick ).DialogResult );
            }

            // A successful merge shows exactly one 提示 box.
            Assert.Equal( 1, boxes );
            Assert.Equal( new[] { 110f, 120f, 200f, 210f }, PageSizes( Path.Combine( dir, "first等2个文件.pdf" ) ).Select( s => s[0] ) );

            // After a restart, the next merge dialog opens with the folder and page size of this merge.
            using ( var timer = new Timer { Interval = 100 } )
            {
                timer.Tick += ( sender, e ) => Application.OpenForms.OfType<Merging>().ToList().ForEach( form => form.Close() );
                timer.Start();
                // Runs the program's Main, which blocks in its message loop until the timer closes
                // its Merging window, standing in for a restart.
                typeof( Merging ).Assembly.EntryPoint.Invoke( null, null );
            }
            using ( var next = new FrmMerge( new List<PdfFileInfo>() ) )
            {
                next.Show();
                Assert.Equal( dir, Find<TextBox>( next, "txtSavePath" ).Text );
                Assert.Equal( "保持原有大小", Find<ComboBox>( next, "cmbPageSize" ).SelectedItem );
            }
        }

        [Fact]
        public void PageSelectionTakesRangesEitherWayAndIgnoresPagesPastTheEnd()
        {
            string path = MakePdf( "pages", 101, 102, 103, 104, 105 );

            // Pages 5, 3 and 2 are taken and 9 is dropped, since the file has five pages. The
            // output comes out as 2, 3, 5, so the order written does not set page order, and the
            // full-width comma separates just like the ASCII one.
            Merge( new List<PdfFileInfo> { new PdfFileInfo { FullPath = path, Pages = "5，3-2,9" } }, "保持原有大小" );

            Assert.Equal( new[] { 102f, 103f, 105f }, PageSizes( Path.Combine( dir, "pages等1个文件.pdf" ) ).Select( s => s[0] ) );
        }

        [Fact]
        public void MergeToLetterScalesTheSelectedPagesOntoLetterPages()
        {
            string path = MakePdf( "sized", 100, 110, 120 );

            Assert.Equal( DialogResult.OK, Merge( new List<PdfFileInfo> { new PdfFileInfo { FullPath = path, Pages = "1,3" } }, "Letter" ) );

            string merged = Path.Combine( dir, "sized等1个文件.pdf" );
            Assert.All( PageSizes( merged ), size => Assert.Equal( new[] { 612f, 792f }, size ) );
            // Pages 1 and 3 (widths 100 and 120) each sit on their own 612x792 page.
            Assert.Equal( new[] { 100f, 120f }, SourceWidths( merged ) );
        }

        [Fact]
        public void OutputNameIsCutAfterTenCharactersAndNumberedWhenTaken()
        {
            var files = new List<PdfFileInfo> { new PdfFileInfo { FullPath = MakePdf( "ABCDEFGHIJK", 100 ) } };

            Merge( files, "保持原有大小" );
            // The second merge finds the first output already there and adds "_2".
            Merge( files, "保持原有大小" );

            // The 11-letter stem keeps only "ABCDEFGHI" in the output name.
            Assert.True( File.Exists( Path.Combine( dir, "ABCDEFGHI等1个文件.pdf" ) ) );
            Assert.True( File.Exists( Path.Combine( dir, "ABCDEFGHI等1个文件_2.pdf" ) ) );
        }

        [Fact]
        public void MissingFolderOrUnreadablePagesShowAMessageAndWriteNothing()
        {
            var files = new List<PdfFileInfo> { new PdfFileInfo { FullPath = MakePdf( "bad", 100 ) } };

            // The folder does not exist, so a box is shown and the timer then cancels the dialog.
            Answer( Path.Combine( dir, "missing" ), "保持原有大小", () => new FrmMerge( files ).ShowDialog() );
            Assert.Equal( 1, boxes );

            // "1-x" cannot be read as a page range, which gives a second box.
            files[0].Pages = "1-x";
            Merge( files, "保持原有大小" );
            Assert.Equal( 2, boxes );

            Assert.Empty( Directory.GetFiles( dir, "*等*" ) );
        }
    }
}
