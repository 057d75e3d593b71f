using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PasswordDB.Tests
{
    /// <summary>
    /// FrmFind on a safe, each hit shown by the safe's window.
    /// </summary>
    public class FindTests : WindowTests
    {
        [Fact]
        public void EachHitIsSelectedInItsField()
        {
            FrmChild tChild = m_tMain.NewSafe();
            ClassTree tTree = tChild.GetTree();
            ClassTable tColumns, tData;
            int iWidth;
            // After its hit the search looks at the table once more, so a hit must follow it.
            tChild.AddTable();
            tChild.GetTableParts(0, out tColumns, out tData, out iWidth);
            tData.SetValue(1, 2, "a Word in a cell");
            tChild.SetTableParts(0, tColumns, tData, iWidth);
            tChild.AddFolder(false);
            tChild.RenameSelected("Wordfolder");
            tChild.AddKey();
            int iKey = tTree.GetRows() - 1;
            tTree.SetUser(iKey, "myword");
            tTree.SetComment(iKey, "line one\nhas word");
            tChild.GetTreeView().SelectedNode = null;
            tChild.AddSimpleEntry();
            tTree.SetUser(tTree.GetRows() - 1, "a note\nwith the word in it");
            tChild.GetTreeView().SelectedNode = null;

            FrmFind tFind = m_tMain.OpenFind();
            List<string> lsHits = new List<string>();
            tFind.SelectInFindControl = (eType, sText, bCase, iIndex) =>
            {
                tChild.SelectInFindControl(eType, sText, bCase, iIndex);
                if (eType == FrmChild.FindControlType.Table)
                    lsHits.Add(eType + ":" + ((ListView)tChild.Controls.Find("LvwTable", true).Single()).SelectedItems[0].SubItems[1].Text);
                else
                    lsHits.Add(eType + ":" + ((TextBoxBase)tChild.Controls.Find(eType == FrmChild.FindControlType.Name ? "EdtName" :
                        eType == FrmChild.FindControlType.User ? "EdtUser" : "EdtComment", true).Single()).SelectedText);
            };
            tFind.SetFindText("word");
            for (int i = 0; i < 4; i++)
                Assert.True(tFind.FindNextTreeEntry(tFind.GetCurrentNodeIndex()));

            Assert.Equal(new[] { "Comment:word", "Table:a Word in a cell", "Name:Word", "User:word", "Comment:word" }, lsHits);

            // Enter in the box after the term is changed searches the new term from the start
            ComboBox tBox = (ComboBox)tFind.Controls.Find("CbbFind", true).Single();
            MethodInfo tKeyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
            tBox.Text = "line one";
            using (Timer tTimer = new Timer { Interval = 3000 })
            {
                // closes the not-found message, should it show, so that the test fails instead of waiting
                tTimer.Tick += (s, e) => { foreach (Form tForm in Application.OpenForms.Cast<Form>().Where(t => t.Modal).ToList()) tForm.Close(); };
                tTimer.Start();
                tKeyDown.Invoke(tBox, new object[] { new KeyEventArgs(Keys.Return) });
            }
            Assert.Equal("line one", tBox.Items[0]);
            Assert.Equal("Comment:line one", lsHits.Last());
        }
    }
}
