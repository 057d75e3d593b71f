/*
 * Checks attachment handling on safes opened through the main window's NewSafe. WriteFile puts the
 * given bytes into the test folder, and the child window adds that path as an attachment, which
 * then shows in the tree under the file name. The tests read each attachment back through saving
 * and loading, SaveAttachedFile, OpenAttachedFile and WriteTemporaryFile, and compare the bytes
 * with what went in. Select makes a named attachment the current one, and later child calls act on
 * that attachment. m_tMain and m_sFolder come from the base class.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PasswordDB.Tests
{
    /// <summary>
    /// Attached files: added to a safe, kept through saving, saved out, opened, previewed.
    /// </summary>
    public class FilesTests : WindowTests
    {

        /// <summary>
        /// Overwrites any earlier file of that name and returns the full path, so the result can go
        /// straight to AddFile. The name becomes the node text that Select later looks for.
        /// </summary>
        string WriteFile(string sName, byte[] baContent)
        {
            string sFile = Path.Combine(m_sFolder, sName);
            File.WriteAllBytes(sFile, baContent);
            return sFile;
        }

        byte[] PngBytes()
        {
            // A 4 by 3 bitmap with one red pixel gives real, not single-coloured PNG data. ToArray
            // is taken inside the using blocks because the stream is disposed when they end.
            using (Bitmap tBitmap = new Bitmap(4, 3))
            using (MemoryStream tStream = new MemoryStream())
            {
                tBitmap.SetPixel(1, 1, Color.Red);
                tBitmap.Save(tStream, ImageFormat.Png);
                return tStream.ToArray();
            }
        }

        void Select(FrmChild tChild, string sName)
        {
            TreeView tTree = tChild.GetTreeView();
            // Single throws if no node or more than one node has that text, so attachment names
            // within one safe must be unique. The tests rely on the child reacting to the new
            // selection, for example in GetSelectedFileRow.
            tTree.SelectedNode = tChild.GetTree().GetAllNodes().Single(n => n.Text == sName);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AttachedFilesComeOutAsTheyWentIn(bool bBase64Strings)
        {
            // The option is set before the safe is created, so the two InlineData cases save and
            // load once with each string mode.
            m_tMain.GetOptions().m_bBase64Strings = bBase64Strings;
            // Mixed CRLF and LF line ends and non-ASCII letters turn any text conversion of the
            // attachment into a byte difference.
            byte[] baText = System.Text.Encoding.UTF8.GetBytes("first line\r\nzweite Zeile äöü\n");
            byte[] baPng = PngBytes();
            FrmChild tChild = m_tMain.NewSafe();
            Assert.True(tChild.AddFile(WriteFile("note.txt", baText)));
            Assert.True(tChild.AddFile(WriteFile("picture.png", baPng)));
            // A zero-length file must be accepted too and must come back empty.
            Assert.True(tChild.AddFile(WriteFile("empty.dat", new byte[0])));
            string sSafe = Path.Combine(m_sFolder, "safe.apw");
            Assert.True(tChild.SaveTree(sSafe, "pw"));
            tChild.Close();

            // A fresh child with its own ClassInit loads the saved file, so nothing left in the
            // first window's memory can make the comparison pass.
            FrmChild tLoaded = new FrmChild(m_tMain.Font, new ClassInit(false, "utf-8"), m_tMain.GetOptions());
            Assert.Equal(ClassTree.LoadResult.Done, tLoaded.LoadTree(sSafe, "pw"));
            string[] saNames = { "note.txt", "picture.png", "empty.dat" };
            byte[][] baContents = { baText, baPng, new byte[0] };
            // Each name is selected, saved out as out_ plus the name, and compared with its input.
            // GetFileLength of the selected row must match as well, for example 0 for empty.dat.
            for (int i = 0; i < 3; i++)
            {
                Select(tLoaded, saNames[i]);
                string sOut = Path.Combine(m_sFolder, "out_" + saNames[i]);
                Assert.True(tLoaded.SaveAttachedFile(sOut));
                Assert.Equal(baContents[i], File.ReadAllBytes(sOut));
                Assert.Equal(baContents[i].Length, tLoaded.GetTree().GetFileLength(tLoaded.GetSelectedFileRow()));
            }
        }

        [Fact]
        public void FileThatCannotBeReadAddsNoItem()
        {
            FrmChild tChild = m_tMain.NewSafe();
            ClassTree tTree = tChild.GetTree();
            string sMissing = Path.Combine(m_sFolder, "missing.txt");
            // The node data is prepared for a path that was never written. Ending the add must
            // then fail, leave RowIndex at -1 and add no row, so a failed read leaves no empty
            // entry behind.
            ClassTreeData tNodeData = tTree.AddFileToTreeViewBegin("missing.txt", sMissing, true);
            Assert.False(tTree.AddFileToTreeViewEnd(tNodeData.Folder, sMissing, ref tNodeData));
            Assert.Equal(-1, tNodeData.RowIndex);
            Assert.Equal(0, tTree.GetRows());
        }

        [Fact]
        public void PictureShowsOnlyWithPreviewOn()
        {
            FrmChild tChild = m_tMain.NewSafe();
            // The control is searched for through all nested controls; Single fails the test if
            // the name is missing or repeated.
            Control tPreview = tChild.Controls.Find("PicPreview", true).Single();
            tChild.AddFile(WriteFile("picture.png", PngBytes()));
            // The test expects an added file to become the shown one: the picture shows in the
            // preview, and the next, non-image file hides it again.
            Assert.True(tPreview.Visible);
            tChild.AddFile(WriteFile("note.txt", new byte[] { 65, 66 }));
            Assert.False(tPreview.Visible);

            // The option is changed without ApplyOptions, and selecting the picture again must
            // still leave the preview hidden.
            m_tMain.GetOptions().m_bEnableImagePreview = false;
            Select(tChild, "picture.png");
            Assert.False(tPreview.Visible);
        }

        [Fact]
        public void OpenAttachedFileHandsACopyToXdgOpen()
        {
            string sBin = Path.Combine(m_sFolder, "bin");
            string sOpened = Path.Combine(m_sFolder, "opened.txt");
            Directory.CreateDirectory(sBin);
            // The script stands in for xdg-open and copies its argument to sOpened through a .part
            // file and a rename, so the polling below never reads a half-written copy.
            File.WriteAllText(Path.Combine(sBin, "xdg-open"), "#!/bin/sh\ncp \"$1\" \"" + sOpened + ".part\" && mv \"" + sOpened + ".part\" \"" + sOpened + "\"\n");
            // WaitForExit makes sure the script is executable before the child can start it.
            System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(sBin, "xdg-open") + "\"").WaitForExit();
            string sPath = Environment.GetEnvironmentVariable("PATH");
            // Putting the folder first on PATH makes this script win over any other xdg-open.
            Environment.SetEnvironmentVariable("PATH", sBin + Path.PathSeparator + sPath);
            try
            {
                FrmChild tChild = m_tMain.NewSafe();
                tChild.AddFile(WriteFile("note.txt", new byte[] { 72, 105, 10 }));
                bool bMessage = false;
                using (Timer tTimer = new Timer { Interval = 3000 })
                {
                    // closes the could-not-open message, should it show, so that the test fails instead of waiting
                    tTimer.Tick += (s, e) => { foreach (Form tForm in Application.OpenForms.OfType<FrmMessageBox>().ToList()) { bMessage = true; tForm.Close(); } };
                    tTimer.Start();
                    tChild.OpenAttachedFile();
                }
                // No message box means the child started the program without reporting a failure.
                Assert.False(bMessage);
                // The script runs as a separate process, so the copy is polled up to 100 times
                // every 100 ms, about ten seconds in all.
                for (int i = 0; i < 100 && !File.Exists(sOpened); i++)
                    System.Threading.Thread.Sleep(100);
                Assert.Equal(new byte[] { 72, 105, 10 }, File.ReadAllBytes(sOpened));
                tChild.Close();
            }
            finally
            {
                // PATH is process-wide, so it is restored even after a failure; otherwise later
                // tests would still find the script.
                Environment.SetEnvironmentVariable("PATH", sPath);
            }
        }

        [Fact]
        public void TemporaryFileIsGoneWhenTheSafeCloses()
        {
            // Shredding is on, and the test checks only that the file no longer exists after
            // closing.
            m_tMain.GetOptions().m_bShredTemporaryFiles = true;
            FrmChild tChild = m_tMain.NewSafe();
            tChild.AddFile(WriteFile("note.txt", new byte[] { 1, 2, 3 }));
            // The temporary copy must carry the attachment's own file name and its bytes.
            string sTemporary = tChild.WriteTemporaryFile();
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(sTemporary));
            Assert.Equal("note.txt", Path.GetFileName(sTemporary));

            // Closing the child is what must remove the temporary copy.
            tChild.Close();
            Assert.False(File.Exists(sTemporary));
        }
    }
}
