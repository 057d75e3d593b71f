/*
 * Checks the model classes without any window. ClassTable round trips through its binary and text
 * forms, rejects damaged input, handles edge cells, and inserts, redefines, searches and sorts.
 * ClassBlowfish is tested on empty, cut and wrong-password data. ClassInit writes and reads
 * entries in both styles, and ClassPasswordGenerator checks and generates passwords. SampleTable
 * builds one 3-column, 2-row table, and AssertSample checks every cell of it, so each loader test
 * compares against the same content.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace PasswordDB.Tests
{
    /// <summary>
    /// The classes a safe rests on: its table, its cipher, the INI lists and the password check.
    /// </summary>
    public class ModelTests
    {
        static ClassTable SampleTable()
        {
            ClassTable tTable = new ClassTable("utf-8");
            tTable.InitTable(3, 2);
            // Angle brackets, CRLF, quotes, colons and a non-ASCII letter in cell text catch any
            // serial form that breaks on such characters.
            tTable.SetValue(0, 0, "Mail<>Login<>");
            tTable.SetValue(1, 0, "line 1\r\nline 2: \"ü\" 12:3");
            tTable.SetValue(2, 1, 42);
            // The bytes include a zero, values above 127 and a line feed, all of which the text
            // form must keep.
            tTable.SetValueAsByteArray(0, 1, new byte[] { 0, 200, 255, 10 });
            return tTable;
        }

        static void AssertSample(ClassTable tTable)
        {
            Assert.Equal(3, tTable.GetColumns());
            Assert.Equal(2, tTable.GetRows());
            Assert.Equal("Mail<>Login<>", tTable.GetValue(0, 0));
            Assert.Equal("line 1\r\nline 2: \"ü\" 12:3", tTable.GetValue(1, 0));
            // Cell (2,0) is never set, so it must read back as an empty string.
            Assert.Equal("", tTable.GetValue(2, 0));
            Assert.Equal(42, tTable.GetValueAsInt(2, 1));
            Assert.Equal(new byte[] { 0, 200, 255, 10 }, tTable.GetValueAsByteArray(0, 1));
        }

        [Fact]
        public void TableSerialFormsKeepEveryCell()
        {
            ClassTable tBinary = new ClassTable("utf-8");
            // Each form is loaded into a fresh table, so only the serialised data can supply the
            // values.
            Assert.True(tBinary.LoadFromStream(SampleTable().SaveToStream()));
            AssertSample(tBinary);

            ClassTable tText = new ClassTable("utf-8");
            Assert.True(tText.LoadFromString(SampleTable().SaveToString()));
            AssertSample(tText);
        }

        [Fact]
        public void TableLoadersRefuseOtherDataAndKeepTheTable()
        {
            byte[] baStream = SampleTable().SaveToStream();
            string sText = SampleTable().SaveToString();
            ClassTable tTable = SampleTable();

            // Each loader gets the other form, a copy one byte or character short, an empty array,
            // or trailing extra text. Every load must fail, and AssertSample then shows that the
            // failed loads left the table unchanged.
            Assert.False(tTable.LoadFromStream(Encoding.UTF8.GetBytes(sText)));
            Assert.False(tTable.LoadFromStream(baStream.Take(baStream.Length - 1).ToArray()));
            Assert.False(tTable.LoadFromStream(new byte[0]));
            Assert.False(tTable.LoadFromString(Encoding.UTF8.GetString(baStream)));
            Assert.False(tTable.LoadFromString(sText.Substring(0, sText.Length - 1)));
            Assert.False(tTable.LoadFromString(sText + "x"));
            AssertSample(tTable);
        }

        [Fact]
        public void TableCellsOutsideTheTable()
        {
            ClassTable tTable = SampleTable();
            tTable.UnsetModified();
            // Reads outside the table give an empty string, for example row -1 or column 3 of
            // three columns. A write to row 2 of two rows returns false and leaves the modified
            // flag clear.
            Assert.Equal("", tTable.GetValue(0, -1));
            Assert.Equal("", tTable.GetValue(3, 0));
            Assert.False(tTable.SetValue(0, 2, "x"));
            Assert.False(tTable.IsModified());
            Assert.True(tTable.SetValue(0, 0, "x"));
            Assert.True(tTable.IsModified());
        }

        [Fact]
        public void TableRowsAndRedefine()
        {
            ClassTable tTable = SampleTable();
            // InsertRow(0) pushes the old first row down to row 1. After it is deleted again,
            // RedefineTable(2, 3) keeps cell (0,0), drops column 2 and adds an empty row 2.
            tTable.InsertRow(0);
            Assert.Equal("", tTable.GetValue(0, 0));
            Assert.Equal("Mail<>Login<>", tTable.GetValue(0, 1));
            tTable.DeleteRow(0);
            tTable.RedefineTable(2, 3);
            Assert.Equal("Mail<>Login<>", tTable.GetValue(0, 0));
            Assert.Equal("", tTable.GetValue(2, 1));
            Assert.Equal("", tTable.GetValue(1, 2));
            Assert.Equal(3, tTable.GetRows());
        }

        [Fact]
        public void TableFindAndSort()
        {
            ClassTable tTable = new ClassTable("utf-8");
            tTable.InitTable(2, 4);
            string[] saNames = { "beta", "Alpha", "10", "9" };
            for (int j = 0; j < 4; j++)
                tTable.SetValue(1, j, saNames[j]);

            // Alpha is in row 1. With the third flag set, ALP finds it as part of the cell;
            // setting the fourth flag makes the same search fail. Lower-case alp with the third
            // flag clear fails, so that flag decides whether case is ignored.
            Assert.Equal(1, tTable.FindValue(0, "ALP", true, false));
            Assert.Equal(-1, tTable.FindValue(0, "ALP", true, true));
            Assert.Equal(-1, tTable.FindValue(2, "alpha", false, false));
            Assert.Equal(-1, tTable.FindValue(0, "alp", false, false));

            // The ascending sort compares as text, so 10 comes before 9. The second call gives
            // exactly the reverse order.
            tTable.TableSort(1, true, false, false);
            Assert.Equal(new[] { "10", "9", "Alpha", "beta" }, Enumerable.Range(0, 4).Select(j => tTable.GetValue(1, j)));
            tTable.TableSort(1, false, true, false);
            Assert.Equal(new[] { "beta", "Alpha", "10", "9" }, Enumerable.Range(0, 4).Select(j => tTable.GetValue(1, j)));
        }

        [Fact]
        public void TableBase64Cells()
        {
            ClassTable tTable = SampleTable();
            // Cell (1,0) holds ordinary text, so reading it as Base64 yields null, while bytes
            // written through SetValueAsByteArrayBase64 read back unchanged.
            Assert.Null(tTable.GetValueAsByteArrayBase64(1, 0));
            tTable.SetValueAsByteArrayBase64(1, 1, new byte[] { 1, 2, 3 });
            Assert.Equal(new byte[] { 1, 2, 3 }, tTable.GetValueAsByteArrayBase64(1, 1));
        }

        [Fact]
        public void CipherRefusesArraysWithoutWholeBlocks()
        {
            ClassBlowfish tCipher = new ClassBlowfish();
            // Even an empty input with an empty password must decode back to an empty array. One
            // byte less, or 5 bytes, does not fill whole cipher blocks, so decoding returns null.
            byte[] baCoded = tCipher.EncodeStreamToByteArray(new byte[0], "");
            Assert.Equal(new byte[0], tCipher.DecodeStreamToByteArray(baCoded, ""));
            Assert.Null(tCipher.DecodeStreamToByteArray(baCoded.Take(baCoded.Length - 1).ToArray(), ""));
            Assert.Null(tCipher.DecodeStreamToByteArray(new byte[5], ""));

            byte[] baPlain = Encoding.UTF8.GetBytes("sixteen bytes!!!");
            byte[] baCoded2 = tCipher.EncodeStreamToByteArray(baPlain, "pw");
            // Two encodings of the same 16 bytes under one password differ, yet both decode. A
            // password that differs only in letter case must not give back the plain text.
            Assert.NotEqual(baCoded2, tCipher.EncodeStreamToByteArray(baPlain, "pw"));
            Assert.Equal(baPlain, tCipher.DecodeStreamToByteArray(baCoded2, "pw"));
            Assert.NotEqual(baPlain, tCipher.DecodeStreamToByteArray(baCoded2, "pW"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void IniEntriesWrittenAndReadBack(bool bXMLStyle)
        {
            string sFile = Path.GetTempFileName();
            try
            {
                ClassInit tIni = new ClassInit(bXMLStyle, "utf-8");
                tIni.EntryAddString("Name", "a=b <c> ü");
                tIni.EntryAddBool("Flag", true);
                tIni.EntryAddString("File", "one");
                // The key File is added twice. EntryGetString returns the first value,
                // EntryGetNextString the second, and then an empty string once none is left.
                tIni.EntryAddString("File", "two");
                Assert.True(tIni.SaveToFile(sFile, false));

                ClassInit tRead = new ClassInit(bXMLStyle, "utf-8");
                // The entry added before loading must be gone afterwards, so LoadFromFile replaces
                // the content instead of merging.
                tRead.EntryAddString("Old", "gone");
                Assert.True(tRead.LoadFromFile(sFile, false));
                Assert.Equal("a=b <c> ü", tRead.EntryGetString("Name", ""));
                Assert.True(tRead.EntryGetBool("Flag", false));
                Assert.Equal("one", tRead.EntryGetString("File", ""));
                Assert.Equal("two", tRead.EntryGetNextString("File"));
                Assert.Equal("", tRead.EntryGetNextString("File"));
                Assert.Equal("default", tRead.EntryGetString("Old", "default"));
                Assert.False(tRead.LoadFromFile(sFile + ".missing", false));
            }
            finally
            {
                File.Delete(sFile);
            }
        }

        [Fact]
        public void PasswordCheckNamesWhatIsMissing()
        {
            ClassPasswordGenerator tGenerator = new ClassPasswordGenerator("utf-8");
            // The failed rules come back in a fixed order. abc lacks upper case, digits and
            // special characters and is too short. Eight characters that have every kind are
            // enough for Secure.
            Assert.Equal("UppercaseMissing NumbersMissing SpecialMissing TooShort", string.Join(" ", tGenerator.CheckPassword("abc")));
            Assert.Equal("LowercaseMissing", string.Join(" ", tGenerator.CheckPassword("ÄBCDEF1!")));
            Assert.Equal("Secure", string.Join(" ", tGenerator.CheckPassword("Abcdef1!")));
        }

        [Fact]
        public void GeneratedPasswordHasTheChosenKinds()
        {
            ClassPasswordGenerator tGenerator = new ClassPasswordGenerator("utf-8");
            // All four kinds at length 12 must pass the check. Only the third flag gives digits
            // only, and with no kind chosen the result is empty.
            string sPassword = tGenerator.GeneratePassword(12, true, true, true, true);
            Assert.Equal(12, sPassword.Length);
            Assert.Equal("Secure", string.Join(" ", tGenerator.CheckPassword(sPassword)));
            Assert.True(tGenerator.GeneratePassword(20, false, false, true, false).All(char.IsDigit));
            Assert.Equal("", tGenerator.GeneratePassword(8, false, false, false, false));
        }
    }
}
