/*
 * Tests that move a sample safe out of the program and back in. It goes out as text and HTML
 * exports, is hidden inside a PNG picture and read back, and is copied as clipboard text and
 * pasted into another safe or the same one. NewSampleSafe builds the shared sample, a folder Mail
 * holding a key and a table, and leaves the folder node selected. Paths turns a tree into its
 * sorted full item paths, so two trees can be compared without depending on row order.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Xunit;

namespace PasswordDB.Tests
{
    /// <summary>
    /// A safe going out and in: export, hidden in a carrier file, copied and pasted.
    /// </summary>
    public class TransferTests : WindowTests
    {

        /// <summary>
        /// A folder "Mail" holding a key and a table with a cell.
        /// </summary>
        FrmChild NewSampleSafe()
        {
            ClassTable tColumns, tData;
            int iWidth;
            FrmChild tChild = m_tMain.NewSafe();
            ClassTree tTree = tChild.GetTree();
            tChild.AddFolder(false);
            // Renames the folder just added, which is the selected node at this point.
            tChild.RenameSelected("Mail");
            tChild.AddKey();
            // Rows 1 and 2 are used directly: the folder is row 0, the key row 1 and the table row
            // 2.
            tTree.SetUser(1, "alice");
            tTree.SetPassword(1, "s3cret");
            // Selecting the folder again puts the table inside it, next to the key.
            tChild.GetTreeView().SelectedNode = tChild.GetTreeView().Nodes[0];
            tChild.AddTable();
            tChild.GetTableParts(2, out tColumns, out tData, out iWidth);
            tData.SetValue(1, 0, "cellvalue");
            tChild.SetTableParts(2, tColumns, tData, iWidth);
            // The folder is left selected, so it is the node that is copied later.
            tChild.GetTreeView().SelectedNode = tChild.GetTreeView().Nodes[0];
            return tChild;
        }

        static string[] Paths(ClassTree tTree)
        {
            return Enumerable.Range(0, tTree.GetRows()).Select(i => tTree.GetCompleteFolder(i)).OrderBy(s => s).ToArray();
        }

        [Fact]
        public void ExportsHoldEveryItem()
        {
            ClassTree tTree = NewSampleSafe().GetTree();
            string sText = Path.Combine(m_sFolder, "safe.txt");
            string sHtml = Path.Combine(m_sFolder, "safe.htm");
            Assert.True(tTree.ExportToTextFile(sText, false));
            Assert.True(tTree.ExportToHtmlFile(sHtml, "Arial", false));
            foreach (string sFile in new[] { sText, sHtml })
            {
                string sContent = File.ReadAllText(sFile);
                // Each export must contain every name, the user, the password and the table cell.
                foreach (string sPart in new[] { "Mail", "New key", "alice", "s3cret", "New table", "cellvalue" })
                    Assert.Contains(sPart, sContent);
            }
        }

        [Fact]
        public void SafeHiddenInAPictureComesBack()
        {
            string sCarrier = Path.Combine(m_sFolder, "carrier.png");
            using (Bitmap tBitmap = new Bitmap(5, 5))
                tBitmap.Save(sCarrier, ImageFormat.Png);
            string sTarget = Path.Combine(m_sFolder, "target.png");
            // The safe is written into the target file, which still opens as a 5-pixel-wide
            // picture.
            Assert.True(NewSampleSafe().GetTree().AttachTreeToFile(sCarrier, sTarget, "pw"));
            using (Image tImage = Image.FromFile(sTarget))
                Assert.Equal(5, tImage.Width);

            FrmChild tChild = new FrmChild(m_tMain.Font, new ClassInit(false, "utf-8"), m_tMain.GetOptions());
            Assert.Equal(ClassTree.LoadResult.WrongPassword, tChild.DetachTree(sTarget, "wrong"));
            Assert.Equal(ClassTree.LoadResult.Failed, tChild.DetachTree(sCarrier, "pw"));
            // A wrong password gives WrongPassword, the carrier with no safe in it gives Failed,
            // and only the right password gives Done.
            Assert.Equal(ClassTree.LoadResult.Done, tChild.DetachTree(sTarget, "pw"));
            Assert.Equal(new[] { "Mail", "Mail<>New key<>", "Mail<>New table<>" }, Paths(tChild.GetTree()));
            Assert.Equal("alice", tChild.GetTree().GetUser(1));
            Assert.Equal("", tChild.GetFileName());
            // A detached safe has no file name, but it keeps the password it was opened with.
            Assert.Equal("pw", tChild.GetPassword());
        }

        [Fact]
        public void CopiedFolderArrivesWithItsItems()
        {
            FrmChild tSource = NewSampleSafe();
            // The copy is plain text holding the selected Mail folder together with its items.
            string sCopy = tSource.GetTree().GetNodeDataAsClipboardText();

            FrmChild tTarget = m_tMain.NewSafe();
            Assert.True(tTarget.PasteText(sCopy));
            Assert.Equal(new[] { "Mail", "Mail<>New key<>", "Mail<>New table<>" }, Paths(tTarget.GetTree()));
            Assert.Equal("s3cret", tTarget.GetTree().GetPassword(tTarget.GetTree().GetIndexFromFolder("Mail<>New key<>")));
            // After the paste, the pasted folder is the selected node.
            Assert.Equal("Mail", tTarget.GetTreeView().SelectedNode.Text);

            // into the same safe, beside the original under a new name
            tSource.GetTreeView().SelectedNode = null;
            // With nothing selected the paste goes to the top level, and because Mail is taken the
            // copy is named Mail0.
            Assert.True(tSource.PasteText(sCopy));
            Assert.Equal(new[] { "Mail", "Mail<>New key<>", "Mail<>New table<>", "Mail0", "Mail0<>New key<>", "Mail0<>New table<>" }, Paths(tSource.GetTree()));
            // The tree's own table keeps SPECIAL_ROWS rows plus one more ahead of the data, so
            // data row 0 is read at SPECIAL_ROWS + 1.
            Assert.Equal("cellvalue", tSource.GetTree().GetTable(tSource.GetTree().GetIndexFromFolder("Mail0<>New table<>")).GetValue(1, ClassTree.SPECIAL_ROWS + 1));

            // beside a key two folders deep
            tTarget.GetTreeView().SelectedNode = null;
            tTarget.AddFolder(false);
            tTarget.AddFolder(true);
            tTarget.AddKey();
            Assert.Contains("New folder<>New folder<>New key<>", Paths(tTarget.GetTree()));
            Assert.True(tTarget.PasteText(sCopy));
            // With the new key selected, the paste lands beside it inside the inner folder.
            Assert.Contains("New folder<>New folder<>Mail<>New key<>", Paths(tTarget.GetTree()));

            Assert.False(tSource.PasteText("just some text"));
            // Text that is not copied safe data is refused, and the tree keeps its 6 rows.
            Assert.Equal(6, tSource.GetTree().GetRows());
        }
    }
}
