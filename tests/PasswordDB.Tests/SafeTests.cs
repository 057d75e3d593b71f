/*
 * Tests that build a small safe through FrmChild, save it to a file in the per-test folder and
 * load it back into a fresh child made by NewChild. They check the items, the tree view and the
 * load results for a wrong password, a foreign or missing file, and a password read from a key
 * file. SaveSampleSafe is the shared setup and returns the path of the saved safe. Two more tests
 * change a tree in place, renaming and deleting a folder, and check that its items follow it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PasswordDB.Tests
{
    /// <summary>
    /// A safe made, saved and opened again through FrmChild, as the main window does it.
    /// </summary>
    public class SafeTests : WindowTests
    {
        /// <summary>
        /// Builds a child with the main window's font and options, without attaching it to the main
        /// window or showing it; the tests call its methods directly.
        /// </summary>
        FrmChild NewChild()
        {
            return new FrmChild(m_tMain.Font, new ClassInit(false, "utf-8"), m_tMain.GetOptions());
        }

        /// <summary>
        /// Finds a row by its entry name; Single throws when the name is missing or appears twice,
        /// which fails the test.
        /// </summary>
        int Row(ClassTree tTree, string sName)
        {
            return Enumerable.Range(0, tTree.GetRows()).Single(i => tTree.GetEntryName(i) == sName);
        }

        /// <summary>
        /// A folder holding a key and a simple entry, saved with a password.
        /// </summary>
        string SaveSampleSafe(string sPassword)
        {
            FrmChild tChild = NewChild();
            ClassTree tTree = tChild.GetTree();
            tChild.NewTree();
            // AddFolder(false) and then AddKey put the key inside the folder, as the path "New
            // folder<>New key<>" checked after loading shows.
            tChild.AddFolder(false);
            tChild.AddKey();
            // The key is looked up by name instead of a fixed index, so the setup holds whichever
            // row the key lands on.
            int iKey = Row(tTree, "New key");
            tTree.SetUser(iKey, "alice");
            tTree.SetPassword(iKey, "s3cret!");
            tTree.SetComment(iKey, "mail account");
            // Selecting the folder node makes AddSimpleEntry put the entry inside it, which is why
            // the loaded folder has two child nodes.
            tChild.GetTreeView().SelectedNode = tChild.GetTreeView().Nodes[0];
            tChild.AddSimpleEntry();
            tTree.SetUser(Row(tTree, "New entry"), "a note\nover two lines");

            string sFile = Path.Combine(m_sFolder, "safe.apw");
            // SaveTree reports whether writing succeeded, and the next assertion shows that it
            // also clears the modified flag.
            Assert.True(tChild.SaveTree(sFile, sPassword));
            Assert.False(tTree.IsModified());
            return sFile;
        }

        [Fact]
        public void SavedSafeOpensWithItsContent()
        {
            string sFile = SaveSampleSafe("pass word");

            FrmChild tChild = NewChild();
            Assert.Equal(ClassTree.LoadResult.Done, tChild.LoadTree(sFile, "pass word"));
            ClassTree tTree = tChild.GetTree();
            // Three rows: the folder, the key and the simple entry.
            Assert.Equal(3, tTree.GetRows());
            int iKey = Row(tTree, "New key");
            // GetCompleteFolder joins the names from the top folder down with "<>" and ends with
            // the separator.
            Assert.Equal("New folder<>New key<>", tTree.GetCompleteFolder(iKey));
            Assert.Equal("alice", tTree.GetUser(iKey));
            Assert.Equal("s3cret!", tTree.GetPassword(iKey));
            Assert.Equal("mail account", tTree.GetComment(iKey));
            // The newline inside the user text survives saving and loading.
            Assert.Equal("a note\nover two lines", tTree.GetUser(Row(tTree, "New entry")));
            // the tree view shows the folder with its two items
            TreeNode tFolder = tChild.GetTreeView().Nodes.Cast<TreeNode>().Single();
            Assert.Equal("New folder", tFolder.Text);
            Assert.Equal(2, tFolder.Nodes.Count);
        }

        [Fact]
        public void SafeInTextFormOpensToo()
        {
            // Turning off binary saving on the shared options makes SaveSampleSafe write the text
            // form; an empty password works for both saving and loading.
            m_tMain.GetOptions().m_bBinarySaving = false;
            string sFile = SaveSampleSafe("");

            FrmChild tChild = NewChild();
            Assert.Equal(ClassTree.LoadResult.Done, tChild.LoadTree(sFile, ""));
            Assert.Equal("alice", tChild.GetTree().GetUser(Row(tChild.GetTree(), "New key")));
        }

        [Fact]
        public void WrongPasswordOpensNothing()
        {
            string sFile = SaveSampleSafe("right");

            FrmChild tChild = NewChild();
            Assert.Equal(ClassTree.LoadResult.WrongPassword, tChild.LoadTree(sFile, "wrong"));
            // After a wrong password the child holds no rows and records no file name.
            Assert.Equal(0, tChild.GetTree().GetRows());
            Assert.Equal("", tChild.GetFileName());
        }

        [Fact]
        public void FileThatIsNoSafeIsRefused()
        {
            string sFile = Path.Combine(m_sFolder, "note.txt");
            File.WriteAllText(sFile, "just some text");
            // A plain text file and a path that does not exist both give Failed, not
            // WrongPassword.
            Assert.Equal(ClassTree.LoadResult.Failed, NewChild().LoadTree(sFile, "x"));
            Assert.Equal(ClassTree.LoadResult.Failed, NewChild().LoadTree(Path.Combine(m_sFolder, "missing.apw"), "x"));
        }

        [Fact]
        public void KeyFileFromThePasswordDialogOpensTheSafe()
        {
            // The generator is built with the encoding that the options name for their charset.
            ClassPasswordGenerator tGenerator = new ClassPasswordGenerator(m_tMain.GetOptions().GetCharsetEncodingName(m_tMain.GetOptions().m_sCharset));
            string sKeyFile = Path.Combine(m_sFolder, "safe" + ClassPasswordGenerator.PASSGEN_FILEEXTENSION_KEY);
            // The accented letters check that the key file gives back exactly the string the safe
            // was saved with.
            Assert.True(tGenerator.SavePasswordFile(sKeyFile, "Kéy-Pässword 1"));
            string sFile = SaveSampleSafe("Kéy-Pässword 1");

            Assert.Equal(ClassTree.LoadResult.Done, NewChild().LoadTree(sFile, tGenerator.LoadPasswordFile(sKeyFile)));
            // A missing key file reads back as an empty string.
            Assert.Equal("", tGenerator.LoadPasswordFile(Path.Combine(m_sFolder, "none.apwk")));
        }

        [Fact]
        public void RenameMovesAFolderWithItsItems()
        {
            FrmChild tChild = NewChild();
            ClassTree tTree = tChild.GetTree();
            tChild.NewTree();
            tChild.AddFolder(false);
            tChild.AddKey();
            // RenameSelected works on the selected node, so the folder node is selected first.
            tChild.GetTreeView().SelectedNode = tChild.GetTreeView().Nodes[0];

            Assert.True(tChild.RenameSelected("Mail"));
            Assert.Equal("Mail<>New key<>", tTree.GetCompleteFolder(Row(tTree, "New key")));
            Assert.Equal("Mail", tChild.GetTreeView().SelectedNode.Text);
            // Renaming marks the tree as modified.
            Assert.True(tTree.IsModified());
            // a name that is taken is refused by the tree
            tChild.AddFolder(false);
            // SetFolder returns false when another folder already has the name.
            Assert.False(tTree.SetFolder("Mail", Row(tTree, "New folder")));
        }

        [Fact]
        public void DeletingAFolderDeletesItsItems()
        {
            FrmChild tChild = NewChild();
            tChild.NewTree();
            tChild.AddFolder(false);
            // AddFolder(true) nests the new folder inside the current one, so the key and the
            // table land two levels deep, for four rows in all.
            tChild.AddFolder(true);
            tChild.AddKey();
            tChild.AddTable();
            Assert.Equal(4, tChild.GetTree().GetRows());

            tChild.GetTreeView().SelectedNode = tChild.GetTreeView().Nodes[0];
            // Deleting the top folder removes everything beneath it, from both the tree data and
            // the tree view.
            tChild.DeleteSelected();
            Assert.Equal(0, tChild.GetTree().GetRows());
            Assert.Empty(tChild.GetTreeView().Nodes);
        }
    }
}
