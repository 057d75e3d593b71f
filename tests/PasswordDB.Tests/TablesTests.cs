/*
 * Tests that create a table item through the main window and fill it with three headings and four
 * rows, as the OK of FrmTableOptions would. They then check how FrmChild shows, sorts, saves and
 * exports the table. NewSafeWithTable reads the table's heading and data parts with GetTableParts,
 * resizes and fills them, and writes them back with SetTableParts. One test drives FrmTableOptions
 * itself, raising button clicks through reflection, and checks that the row edits stay on a row
 * that still exists.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PasswordDB.Tests
{
    /// <summary>
    /// Table items: edited as FrmTableOptions edits them, shown, sorted, kept and exported.
    /// </summary>
    public class TablesTests : WindowTests
    {

        /// <summary>
        /// A new table given 3 headings and 4 rows, as the OK of FrmTableOptions hands them on.
        /// </summary>
        FrmChild NewSafeWithTable()
        {
            ClassTable tColumns, tData;
            int iWidth;
            FrmChild tChild = m_tMain.NewSafe();
            tChild.AddTable();
            int iRow = tChild.GetSelectedTableRow();
            tChild.GetTableParts(iRow, out tColumns, out tData, out iWidth);
            // A new table starts with 2 heading columns, 9 data rows and width 80; the one array
            // comparison checks all three.
            Assert.Equal(new[] { 2, 9, 80 }, new[] { tColumns.GetColumns(), tData.GetRows(), iWidth });

            // RedefineTable takes columns, then rows: one heading row of 3 columns, then 4 data
            // rows of 3 columns.
            tColumns.RedefineTable(3, 1);
            tData.RedefineTable(3, 4);
            // The first three cells are the headings, followed by four rows of name, age and city;
            // the ages of one to three digits are what the sort checks below rely on.
            string[] saCells = { "Name", "Age", "City", "Carol", "35", "Berlin", "alice", "9", "Rome", "Bob", "100", "Oslo", "dave", "42", "Paris" };
            for (int i = 0; i < 3; i++)
            {
                tColumns.SetValue(i, 0, saCells[i]);
                for (int j = 0; j < 4; j++)
                    tData.SetValue(i, j, saCells[3 + 3 * j + i]);
            }
            // The parts are written back with width 120 in place of the 80 that was read.
            tChild.SetTableParts(iRow, tColumns, tData, 120);
            return tChild;
        }

        /// <summary>
        /// Reads one column of the list view as its shown text, one item at a time.
        /// </summary>
        static string[] Column(ListView tListView, int iColumn)
        {
            return tListView.Items.Cast<ListViewItem>().Select(t => t.SubItems[iColumn].Text).ToArray();
        }

        [Fact]
        public void TableIsShownSortedAndKept()
        {
            FrmChild tChild = NewSafeWithTable();
            // The table's list view is found by control name, searching nested controls too.
            ListView tListView = (ListView)tChild.Controls.Find("LvwTable", true).Single();
            Assert.True(tListView.Visible);
            Assert.Equal(new[] { "Name", "Age", "City" }, tListView.Columns.Cast<ColumnHeader>().Select(c => c.Text));
            // Before any sort, the rows show in the order they were entered.
            Assert.Equal(new[] { "Carol", "alice", "Bob", "dave" }, Column(tListView, 0));

            tChild.SortTable(1);
            // Sorting on column 1 orders the ages as numbers, 9 before 35 before 100, where text
            // order would put "100" first.
            Assert.Equal(new[] { "9", "35", "42", "100" }, Column(tListView, 1));
            tChild.SortTable(1);
            // A second sort on the same column reverses the order.
            Assert.Equal(new[] { "100", "42", "35", "9" }, Column(tListView, 1));

            string sFile = Path.Combine(m_sFolder, "safe.apw");
            Assert.True(tChild.SaveTree(sFile, "pw"));
            // The first child is closed before the file is loaded into a new one.
            tChild.Close();
            FrmChild tLoaded = new FrmChild(m_tMain.Font, new ClassInit(false, "utf-8"), m_tMain.GetOptions());
            Assert.Equal(ClassTree.LoadResult.Done, tLoaded.LoadTree(sFile, "pw"));
            tLoaded.MdiParent = m_tMain;
            tLoaded.Show();
            // The loaded child is attached to the main window and shown, and selecting its table
            // node fills the list view.
            tLoaded.GetTreeView().SelectedNode = tLoaded.GetTreeView().Nodes[0];
            ListView tLoadedView = (ListView)tLoaded.Controls.Find("LvwTable", true).Single();
            Assert.Equal(new[] { "Name", "Age", "City" }, tLoadedView.Columns.Cast<ColumnHeader>().Select(c => c.Text));
            // The loaded table keeps the row order of the last sort, Bob 100, dave 42, Carol 35,
            // alice 9, and the cities move with their rows.
            Assert.Equal(new[] { "Bob", "dave", "Carol", "alice" }, Column(tLoadedView, 0));
            Assert.Equal(new[] { "Oslo", "Paris", "Berlin", "Rome" }, Column(tLoadedView, 2));
        }

        [Fact]
        public void RowEditsFollowDeletedAndDroppedRows()
        {
            FrmChild tChild = NewSafeWithTable();
            ClassTable tColumns, tData;
            int iWidth;
            tChild.GetTableParts(tChild.GetSelectedTableRow(), out tColumns, out tData, out iWidth);
            FrmTableOptions tDlg = new FrmTableOptions(tChild.Font, new ClassInit(false, "utf-8"), m_tMain.GetOptions());
            // The dialog gets the same ClassTable objects, so an edit in the dialog shows up in
            // tData directly, as the assertions below check.
            tDlg.SetTable(ref tColumns, ref tData, iWidth, 3);
            tDlg.SetDataEditMode();
            tDlg.Show();
            // OnClick is protected on Control, so it is invoked through reflection to raise each
            // button's Click as a press would.
            MethodInfo tClick = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
            Func<string, Control> Find = sName => tDlg.Controls.Find(sName, true).Single();

            // the last row deleted: the edits show the row before it
            tClick.Invoke(Find("BtnDeleteRow"), new object[] { EventArgs.Empty });
            // With the last of 4 rows deleted, 3 are left and the edit fields move to row 3, the
            // new last one.
            Assert.Equal("3/3", Find("LblRowValue").Text);
            Find("EdtData").Text = "Eve";
            // Typing into EdtData writes column 0 of the shown row, which is index 2.
            Assert.Equal("Eve", tData.GetValue(0, 2));

            // fewer rows applied: the edits show the last one left
            Find("CbbRows").Text = "2";
            // Applying 2 rows in the rows box shrinks the data; the shown row becomes 2 of 2, and
            // edits go to index 1.
            tClick.Invoke(Find("BtnTableSettingsApply"), new object[] { EventArgs.Empty });
            Assert.Equal("2/2", Find("LblRowValue").Text);
            Find("EdtData").Text = "Fay";
            Assert.Equal("Fay", tData.GetValue(0, 1));
            tDlg.Dispose();
        }

        [Fact]
        public void TableExportsAsCsvWithTheOptions()
        {
            ClassOptions tOptions = m_tMain.GetOptions();
            tOptions.m_sCSVSeparator = "|";
            tOptions.m_sCSVQuoteMark = "'";
            // The linefeed option is the two characters backslash and n, and the expected file
            // below shows it written as a real newline.
            tOptions.m_sCSVLinefeed = "\\n";
            FrmChild tChild = NewSafeWithTable();
            ClassTable tColumns, tData;
            int iWidth;
            tChild.GetTableParts(tChild.GetSelectedTableRow(), out tColumns, out tData, out iWidth);
            // A quote mark inside a value is written doubled in the export, as in 'Car''ol'.
            tData.SetValue(0, 0, "Car'ol");
            tChild.SetTableParts(tChild.GetSelectedTableRow(), tColumns, tData, iWidth);

            string sFile = Path.Combine(m_sFolder, "table.csv");
            Assert.True(tChild.ExportTableAsCsv(sFile));
            // Every cell is quoted, the headings come first, and every row, the last one too, ends
            // with the linefeed.
            Assert.Equal("'Name'|'Age'|'City'\n'Car''ol'|'35'|'Berlin'\n'alice'|'9'|'Rome'\n'Bob'|'100'|'Oslo'\n'dave'|'42'|'Paris'\n",
                File.ReadAllText(sFile));

            // a key is no table
            tChild.AddKey();
            // After AddKey the export no longer works on a table and returns false.
            Assert.False(tChild.ExportTableAsCsv(sFile));
        }
    }
}
