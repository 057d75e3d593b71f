/*
 * Checks ClassOptions on its own: its INI file is written and read back, unreadable values keep
 * their defaults, and charset names are resolved. The remaining tests check its effect on the
 * running main window from the base class. They cover names of new entries, locking and unlocking
 * a safe, and open safes converted when ApplyOptions is called after the storage modes and charset
 * change.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;

namespace PasswordDB.Tests
{
    /// <summary>
    /// The settings: their INI file, and their effect on the main window and its safes.
    /// </summary>
    public class OptionsTests : WindowTests
    {
        [Fact]
        public void SettingsWrittenAndReadBack()
        {
            // The file takes the usual settings file name, but inside the test folder.
            string sIniFile = Path.Combine(m_sFolder, ClassOptions.PASSDB_FILE);
            ClassOptions tOptions = new ClassOptions();
            tOptions.m_bShowButtons = false;
            tOptions.m_iLockInterval = 60000;
            tOptions.m_fFontSize = 10.5F;
            tOptions.m_sNewEntryValue = "%YYYY-%MM-%DD %HH:%NN";
            tOptions.m_sCharset = "utf-8";
            tOptions.m_tFormColors.SetColor(ClassFormColors.ColorType.Panel, Color.FromArgb(255, 1, 2, 3));
            tOptions.m_tFormColors.SetCustomColor(15, 0x123456);
            Assert.True(tOptions.SaveIniFile(sIniFile));

            ClassOptions tRead = new ClassOptions();
            Assert.True(tRead.LoadIniFile(sIniFile));
            Assert.False(tRead.m_bShowButtons);
            // m_bShowStatusBar was left untouched and must read back as true.
            Assert.True(tRead.m_bShowStatusBar);
            Assert.Equal(60000, tRead.m_iLockInterval);
            Assert.Equal(10.5F, tRead.m_fFontSize);
            Assert.Equal("%YYYY-%MM-%DD %HH:%NN", tRead.m_sNewEntryValue);
            Assert.Equal("utf-8", tRead.m_sCharset);
            // Colours are compared through ToArgb because Color equality also compares how the
            // colour was made, not just its value.
            Assert.Equal(Color.FromArgb(255, 1, 2, 3).ToArgb(), tRead.m_tFormColors.GetColor(ClassFormColors.ColorType.Panel).ToArgb());
            Assert.Equal(0x123456, tRead.m_tFormColors.GetCustomColor(15));
        }

        [Fact]
        public void UnreadableSettingsKeepTheirDefaults()
        {
            string sIniFile = Path.Combine(m_sFolder, ClassOptions.PASSDB_FILE);
            // The hand-written file holds a non-number, a valid 0 and an unparsable colour.
            // Loading still succeeds: the row count keeps its default of 5 and the colour its
            // default, while the 0 turns the tray icon off.
            File.WriteAllText(sIniFile, "m_iTableRows=many\r\nm_bShowTrayIcon=0\r\nColor.Edit=red\r\n");
            ClassOptions tRead = new ClassOptions();
            Assert.True(tRead.LoadIniFile(sIniFile));
            Assert.Equal(5, tRead.m_iTableRows);
            Assert.False(tRead.m_bShowTrayIcon);
            Assert.Equal(new ClassFormColors().GetColor(ClassFormColors.ColorType.Edit), tRead.m_tFormColors.GetColor(ClassFormColors.ColorType.Edit));
            Assert.False(new ClassOptions().LoadIniFile(sIniFile + ".missing"));
        }

        [Fact]
        public void CharsetNamesFallBackToTheSystemDefault()
        {
            ClassOptions tOptions = new ClassOptions();
            // A known name passes unchanged and the system-default marker becomes an empty string.
            // An unknown name is shown as the system default, and an empty name resolves to
            // Encoding.Default.WebName.
            Assert.Equal("utf-8", tOptions.CheckCharset("utf-8"));
            Assert.Equal("", tOptions.CheckCharset(ClassOptions.PASSDB_CHARSET_SYSTEMDEF));
            Assert.Equal(ClassOptions.PASSDB_CHARSET_SYSTEMDEF, tOptions.GetCharsetDisplayName("no such charset"));
            Assert.Equal(System.Text.Encoding.Default.WebName, tOptions.GetCharsetEncodingName(""));
        }

        [Fact]
        public void NewEntriesAreNamedFromTheNewEntryValue()
        {
            m_tMain.GetOptions().m_bEnableNewEntryValues = true;
            m_tMain.GetOptions().m_sNewEntryValue = "Log %YYYY-%MM-%DD %HH:%NN";
            // Times are taken before and after the entry is added, so a change of minute in
            // between still matches one of them.
            DateTime tBefore = DateTime.Now;
            FrmChild tChild = m_tMain.NewSafe();
            tChild.AddSimpleEntry();
            DateTime tAfter = DateTime.Now;

            string sName = tChild.GetTree().GetEntryName(0);
            // %YYYY, %MM, %DD, %HH and %NN are expected as the year, month, day, 24-hour hour and
            // minute of yyyy-MM-dd HH:mm.
            Assert.Contains(sName, new[] { tBefore, tAfter }.Select(t => "Log " + t.ToString("yyyy-MM-dd HH:mm")));
        }

        [Fact]
        public void LockedSafeShowsAgainOnlyWithItsPassword()
        {
            FrmChild tChild = m_tMain.NewSafe();
            // Saving gives the safe the password that UnlockChild later checks.
            Assert.True(tChild.SaveTree(Path.Combine(m_sFolder, "safe.apw"), "right"));

            // Lock hides the child. A wrong password keeps it hidden and the right one shows it
            // again; unlocking a child that is already shown returns false.
            m_tMain.Lock();
            Assert.False(tChild.Visible);
            Assert.False(m_tMain.UnlockChild(tChild, "wrong"));
            Assert.False(tChild.Visible);
            Assert.True(m_tMain.UnlockChild(tChild, "right"));
            Assert.True(tChild.Visible);
            Assert.False(m_tMain.UnlockChild(tChild, "right"));
        }

        [Fact]
        public void OpenSafesTakeNewStorageModesAndCharset()
        {
            string sAttachment = Path.Combine(m_sFolder, "data.bin");
            // All 256 byte values make any text or charset conversion of binary data show as a
            // difference.
            byte[] baContent = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(sAttachment, baContent);

            ClassOptions tOptions = m_tMain.GetOptions();
            FrmChild tChild = m_tMain.NewSafe();
            ClassTree tTree = tChild.GetTree();
            // Added straight to the tree, the attachment is row 0 and the table added next is row
            // 1.
            ClassTreeData tNodeData = tTree.AddFileToTreeViewBegin("data.bin", sAttachment, false);
            tTree.AddFileToTreeViewEnd(tNodeData.Folder, sAttachment, ref tNodeData);
            tChild.AddTable();
            ClassTable tTable = tTree.GetTable(1);
            // Ü is outside ASCII but inside iso-8859-1, so it must survive the change of charset.
            // The cell is written into row SPECIAL_ROWS.
            tTable.SetValue(0, ClassTree.SPECIAL_ROWS, "Über");
            tTree.SetTable(tTable, 1);

            // The old encoding name is read before the settings change and passed to ApplyOptions
            // with the new settings.
            string sOldCharset = tOptions.GetCharsetEncodingName(tOptions.m_sCharset);
            tOptions.m_bBase64Strings = false;
            tOptions.m_bBinarySaving = false;
            tOptions.m_sCharset = "iso-8859-1";
            // The open tree must take the new charset and text saving mode while the attachment
            // bytes stay the same.
            m_tMain.ApplyOptions(true, sOldCharset);
            Assert.Equal("iso-8859-1", tTree.GetCharset());
            Assert.False(tTree.GetBinarySaveMode());
            Assert.Equal(baContent, tTree.GetData(0));

            string sFile = Path.Combine(m_sFolder, "safe.apw");
            // Saving and loading into a fresh child under the new settings must keep both the
            // bytes and the non-ASCII cell.
            Assert.True(tChild.SaveTree(sFile, "pw"));
            FrmChild tLoaded = new FrmChild(m_tMain.Font, new ClassInit(false, "utf-8"), tOptions);
            Assert.Equal(ClassTree.LoadResult.Done, tLoaded.LoadTree(sFile, "pw"));
            Assert.Equal(baContent, tLoaded.GetTree().GetData(0));
            Assert.Equal("Über", tLoaded.GetTree().GetTable(1).GetValue(0, ClassTree.SPECIAL_ROWS));

            tOptions.m_bBase64Strings = true;
            // The previous charset is now iso-8859-1. With Base64 strings on, row 0 must hold the
            // attachment in TREE_INDEX_DATA as the Base64 text of its bytes.
            m_tMain.ApplyOptions(false, "iso-8859-1");
            Assert.Equal(baContent, tTree.GetData(0));
            Assert.Equal(Convert.ToBase64String(baContent), tTree.GetValue(ClassTree.TREE_INDEX_DATA, 0));
        }
    }
}
