/*
 * A dialog that edits two tables and a width value: a one-row table of column headings and a data
 * table shown one row at a time. After construction, SetTable must be called, because InitForm
 * reads both tables to size the combo boxes and to build one label and text box per column on the
 * Columns and Data tabs. Text edits are written back into the tables on every keystroke, and the
 * m_bLoading flag stops this write-back while the code fills the boxes itself. Apply reshapes both
 * tables and rebuilds every control. The row buttons move m_iSelectedRow and refill the data
 * boxes, and the caller reads the width back through GetTableWidth.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PasswordDB
{
public class FrmTableOptions : Form
{
private ClassInit m_tLanguage;

private ClassOptions m_tOptions;

private ClassTable m_tTableData;
private ClassTable m_tTableColumns;

/// <summary>
/// In each of these four lists, index 0 holds the designer-made control and later entries are
/// created at run time, one per extra column.
/// </summary>
private List<Label> m_tlColumnLabels;
private List<TextBox> m_tlColumnEdits;

private List<Label> m_tlDataLabels;
private List<TextBox> m_tlDataEdits;

/// <summary>
/// Localized prefix for the generated heading labels, such as "Column 2".
/// </summary>
private string m_sMColumn;

/// <summary>
/// Zero-based index of the data row shown on the Data tab; FillDataEdits displays it one-based.
/// </summary>
private int m_iSelectedRow;
private int m_iWidth;

/// <summary>
/// Set while code fills or rebuilds the text boxes, so that the TextChanged handlers do not copy
/// partial values back into the tables.
/// </summary>
private bool m_bLoading;

private IContainer components;
private Button BtnCancel;
private Button BtnOK;
private TabPage TabData;
private TabPage TabTableSettings;
private ComboBox CbbWidth;
private Label LblWidth;
private ComboBox CbbRows;
private Label LblRows;
private ComboBox CbbColumns;
private Label LblColumns;
private TabControl TabControl;
private TabPage TabColumns;
private TextBox EdtData;
private Label LblData;
private TextBox EdtColumn;
private Label LblColumn;
private Button BtnNextRow;
private Button BtnLastRow;
private Label LblRowValue;
private Label LblRow;
private Button BtnTableSettingsApply;
private Button BtnDeleteRow;
private Button BtnAddRow;
private ToolTip TolTip;


public FrmTableOptions(Font tFont, ClassInit tLanguage, ClassOptions tOptions)
{
InitializeComponent();


this.Font = tFont;


m_tLanguage = tLanguage;


m_tOptions = tOptions;


m_iSelectedRow = -1;
m_iWidth = 100;


m_tlColumnLabels = null;
m_tlColumnEdits = null;


m_bLoading = false;


// This runs after InitializeComponent because it sets text on the designer controls.
this.SetLanguage();
}


public void SetDataEditMode()
{
this.TabControl.SelectedTab = this.TabData;
}


public void SetTable(ref ClassTable tTableColumns,
ref ClassTable tTableData, int iWidth, int iSelectedRow)
{
m_tTableColumns = tTableColumns;
m_tTableData = tTableData;
m_iWidth = iWidth;
m_iSelectedRow = iSelectedRow;


// An out-of-range start row falls back to the first row; for example, row 7 of a 5-row table
// becomes 0.
if((m_iSelectedRow < 0) || (iSelectedRow >= m_tTableData.GetRows()))
{
m_iSelectedRow = 0;
}


this.InitForm();
}


public int GetTableWidth()
{
return m_iWidth;
}


private void BtnTableSettingsApply_Click(object sender,
EventArgs e)
{
int iColumns = 0;
int iRows = 0;


// Text that does not parse leaves 0, which the checks below raise to 1 column, 1 row or a width of
// 60; for example, "abc" as the width gives 60.
int.TryParse(this.CbbColumns.Text, out iColumns);


if(iColumns <= 0)
{
iColumns = 1;
}

int.TryParse(this.CbbRows.Text, out iRows);


if(iRows <= 0)
{
iRows = 1;
}

int.TryParse(this.CbbWidth.Text, out m_iWidth);


if(m_iWidth < 60)
{
m_iWidth = 60;
}


// The heading table always keeps exactly one row, with one cell per column.
m_tTableColumns.RedefineTable(iColumns, 1);
m_tTableData.RedefineTable(iColumns, iRows);
// Keeps the selection inside the new row count; for example, row 9 with 5 rows becomes 4.
if(m_iSelectedRow >= iRows)
{
m_iSelectedRow = iRows - 1;
}


this.InitForm();
}


private void EdtColumn_TextChanged(object sender,
EventArgs e)
{
if(m_bLoading == true)
{
return;
}


// All heading boxes share this handler, so it copies every box into row 0 rather than only the one
// that changed.
for(int i = 0; i < m_tlColumnEdits.Count; i++)
{
m_tTableColumns.SetValue(i, 0, m_tlColumnEdits[i].Text);
}
}


private void BtnAddRow_Click(object sender, EventArgs e)
{
// On any row but the last, InsertRow is called with the selected index; on the last row, one row
// is appended instead. The selected index does not change.
if(m_iSelectedRow < (m_tTableData.GetRows() - 1))
{
m_tTableData.InsertRow(m_iSelectedRow);
}
else
{
m_tTableData.AddRows(1);
}
this.FillDataEdits();
}


private void BtnDeleteRow_Click(object sender,
EventArgs e)
{
// The index stays the same after the delete, so the row that followed the deleted one comes into
// view.
if(m_iSelectedRow < m_tTableData.GetRows())
{
m_tTableData.DeleteRow(m_iSelectedRow);
// Deleting the last row selects the one before it.
if((m_iSelectedRow > 0) && (m_iSelectedRow >= m_tTableData.GetRows()))
{
m_iSelectedRow--;
}
this.FillDataEdits();
}
}


private void BtnLastRow_Click(object sender, EventArgs e)
{
// Steps back one row and wraps from the first row to the last; for example, row 0 of 5 goes to row
// 4.
m_iSelectedRow--;
if(m_iSelectedRow < 0)
{
m_iSelectedRow = m_tTableData.GetRows() - 1;
}
this.FillDataEdits();
}


private void BtnNextRow_Click(object sender, EventArgs e)
{
// Steps forward and wraps from the last row back to row 0.
m_iSelectedRow++;
if(m_iSelectedRow >= m_tTableData.GetRows())
{
m_iSelectedRow = 0;
}
this.FillDataEdits();
}


private void EdtData_TextChanged(object sender,
EventArgs e)
{
if(m_bLoading == true)
{
return;
}


// Writes every box into the currently selected row.
for(int i = 0; i < m_tlDataEdits.Count; i++)
{
m_tTableData.SetValue(i, m_iSelectedRow,
 m_tlDataEdits[i].Text);
}
}


private void TabControl_SelectedIndexChanged(object sender,
EventArgs e)
{
// Refreshes the data labels so heading text typed on the Columns tab shows on the Data tab.
this.FillDataLabels();
}


private void InitForm()
{
// Clearing the selection first lets the combo show the table's actual value even when that value
// is not one of its list items.
this.CbbColumns.SelectedIndex = -1;
this.CbbColumns.Text = m_tTableData.GetColumns().ToString();


this.CbbRows.SelectedIndex = -1;
this.CbbRows.Text = m_tTableData.GetRows().ToString();


this.CbbWidth.SelectedIndex = -1;
this.CbbWidth.Text = m_iWidth.ToString();


// Controls are built before they are filled, because the fill loops index into the freshly built
// lists.
this.BuildColumnControls();
this.FillColumnControls();


this.BuildDataControls();
this.FillDataEdits();
}


private void BuildColumnControls()
{
m_bLoading = true;

Label tNewLabel;
TextBox tNewEdit;


if(m_tlColumnLabels != null)
{
// Starts at 1 so the designer control at index 0 is kept while every generated one is removed and
// disposed.
for(int i = 1; i < m_tlColumnLabels.Count; i++)
{
this.TabColumns.Controls.Remove(m_tlColumnLabels[i]);
m_tlColumnLabels[i].Dispose();
}
}


if(m_tlColumnEdits != null)
{
for(int i = 1; i < m_tlColumnEdits.Count; i++)
{
this.TabColumns.Controls.Remove(m_tlColumnEdits[i]);
m_tlColumnEdits[i].Dispose();
}
}


m_tlColumnLabels = new List<Label>();
m_tlColumnLabels.Add(this.LblColumn);


for(int i = 1; i < m_tTableColumns.GetColumns(); i++)
{
tNewLabel = new Label();
// Each extra row sits 35 units lower than the one before, scaled by CalcDPIValue; for example, i =
// 2 places it 70 scaled units below the first label.
tNewLabel.Location = new Point(LblColumn.Location.X, LblColumn.Location.Y +
m_tOptions.CalcDPIValue(i * 35));
tNewLabel.Text = m_sMColumn + " " + (i + 1).ToString();
tNewLabel.AutoSize = true;
this.TabColumns.Controls.Add(tNewLabel);
m_tlColumnLabels.Add(tNewLabel);
}


m_tlColumnEdits = new List<TextBox>();
m_tlColumnEdits.Add(this.EdtColumn);


for(int i = 1; i < m_tTableColumns.GetColumns(); i++)
{
tNewEdit = new TextBox();
tNewEdit.Location = new Point(EdtColumn.Location.X, EdtColumn.Location.Y +
m_tOptions.CalcDPIValue(i * 35));
tNewEdit.Width = EdtColumn.Width;
tNewEdit.TextChanged += new EventHandler(EdtColumn_TextChanged);
this.TabColumns.Controls.Add(tNewEdit);
m_tlColumnEdits.Add(tNewEdit);
}


// Colors are applied again so the newly created controls match the form.
m_tOptions.m_tFormColors.AssignColorsToForm(this);


m_bLoading = false;
}


private void FillColumnControls()
{
m_bLoading = true;


for(int i = 0; i < m_tTableColumns.GetColumns(); i++)
{
// Guards against a table with more columns than there are built boxes.
if(i < m_tlColumnEdits.Count)
{
m_tlColumnEdits[i].Text = m_tTableColumns.GetValue(i, 0);
}
}


m_bLoading = false;
}


private void BuildDataControls()
{
m_bLoading = true;

Label tNewLabel;
TextBox tNewEdit;


if(m_tlDataLabels != null)
{
for(int i = 1; i < m_tlDataLabels.Count; i++)
{
this.TabData.Controls.Remove(m_tlDataLabels[i]);
m_tlDataLabels[i].Dispose();
}
}


if(m_tlDataEdits != null)
{
for(int i = 1; i < m_tlDataEdits.Count; i++)
{
this.TabData.Controls.Remove(m_tlDataEdits[i]);
m_tlDataEdits[i].Dispose();
}
}


m_tlDataLabels = new List<Label>();
m_tlDataLabels.Add(this.LblData);
this.LblData.Text = m_tTableColumns.GetValue(0, 0);


for(int i = 1; i < m_tTableColumns.GetColumns(); i++)
{
tNewLabel = new Label();
tNewLabel.Location = new Point(LblData.Location.X, LblData.Location.Y +
m_tOptions.CalcDPIValue(i * 35));
tNewLabel.Text = m_tTableColumns.GetValue(i, 0);
tNewLabel.AutoSize = true;
this.TabData.Controls.Add(tNewLabel);
m_tlDataLabels.Add(tNewLabel);
}


m_tlDataEdits = new List<TextBox>();
m_tlDataEdits.Add(this.EdtData);


for(int i = 1; i < m_tTableColumns.GetColumns(); i++)
{
tNewEdit = new TextBox();
// The generated boxes copy EdtData's anchor, so they stretch with the tab the same way it does.
tNewEdit.Anchor = EdtData.Anchor;
tNewEdit.Location = new Point(EdtData.Location.X, EdtData.Location.Y +
m_tOptions.CalcDPIValue(i * 35));
tNewEdit.Width = EdtData.Width;
tNewEdit.TextChanged += new EventHandler(this.EdtData_TextChanged);
this.TabData.Controls.Add(tNewEdit);
m_tlDataEdits.Add(tNewEdit);
}


m_tOptions.m_tFormColors.AssignColorsToForm(this);


m_bLoading = false;
}


private void FillDataLabels()
{
for(int i = 0; i < m_tlDataLabels.Count; i++)
{
m_tlDataLabels[i].Text = m_tTableColumns.GetValue(i, 0);
}
}


private void FillDataEdits()
{
m_bLoading = true;


// Shows the position as a one-based fraction; for example, index 2 of 5 rows gives "3/5".
this.LblRowValue.Text = (m_iSelectedRow + 1).ToString() + "/" +
 m_tTableData.GetRows().ToString();


for(int i = 0; i < m_tTableColumns.GetColumns(); i++)
{
if(i < m_tlDataEdits.Count)
{
m_tlDataEdits[i].Text = m_tTableData.GetValue(i, m_iSelectedRow);
}
}


m_bLoading = false;
}


private void SetLanguage()
{
// Each string is looked up by key, and the English default is passed in as the fallback text.
this.Text = m_tLanguage.EntryGetString("FrmTableOptions.Caption",
 "Table options");

this.TabTableSettings.Text = m_tLanguage.EntryGetString(
 "FrmTableOptions.TabTableSettings", "Table settings");

this.LblColumns.Text = m_tLanguage.EntryGetString("FrmTableOptions.LblColumns",
 "Columns");
this.LblRows.Text = m_tLanguage.EntryGetString("FrmTableOptions.LblRows",
 "Rows");
this.LblWidth.Text = m_tLanguage.EntryGetString("FrmTableOptions.LblWidth",
 "Width");

this.BtnTableSettingsApply.Text = m_tLanguage.EntryGetString(
 "FrmTableOptions.BtnTableSettingsApply", "Apply");

this.TabColumns.Text = m_tLanguage.EntryGetString(
 "FrmTableOptions.TabColumns", "Columns");

this.TabData.Text = m_tLanguage.EntryGetString("FrmTableOptions.TabData",
 "Data");

this.LblRow.Text = m_tLanguage.EntryGetString("FrmTableOptions.LblRow",
 "Row");

this.BtnOK.Text = m_tLanguage.EntryGetString("FrmTableOptions.BtnOK", "OK");
this.BtnCancel.Text = m_tLanguage.EntryGetString("FrmTableOptions.BtnCancel",
 "Cancel");


m_sMColumn = m_tLanguage.EntryGetString("FrmTableOptions.m_sMColumn",
 "Column");
this.LblColumn.Text = m_sMColumn + " 1";


TolTip.SetToolTip(BtnAddRow, m_tLanguage.EntryGetString(
 "FrmTableOptions.BtnAddRow", "Add row"));

TolTip.SetToolTip(BtnDeleteRow, m_tLanguage.EntryGetString(
 "FrmTableOptions.BtnDeleteRow", "Delete row"));

TolTip.SetToolTip(BtnLastRow, m_tLanguage.EntryGetString(
 "FrmTableOptions.BtnLastRow", "Last row"));

TolTip.SetToolTip(BtnNextRow, m_tLanguage.EntryGetString(
 "FrmTableOptions.BtnNextRow", "Next row"));
}


/// <summary>
/// Releases the designer container and the tooltip it owns, then lets the base form dispose of its
/// controls.
/// </summary>
protected override void Dispose(bool disposing)
{
if(disposing && (components != null))
{
components.Dispose();
}
base.Dispose(disposing);
}


/// <summary>
/// Designer layout. The combo box lists are only suggestions, and typed values are parsed by the
/// Apply handler.
/// </summary>
private void InitializeComponent()
{
this.components = new Container();
this.BtnCancel = new Button();
this.BtnOK = new Button();
this.TabData = new TabPage();
this.BtnDeleteRow = new Button();
this.BtnAddRow = new Button();
this.BtnNextRow = new Button();
this.BtnLastRow = new Button();
this.LblRowValue = new Label();
this.LblRow = new Label();
this.EdtData = new TextBox();
this.LblData = new Label();
this.TabTableSettings = new TabPage();
this.BtnTableSettingsApply = new Button();
this.CbbWidth = new ComboBox();
this.LblWidth = new Label();
this.CbbRows = new ComboBox();
this.LblRows = new Label();
this.CbbColumns = new ComboBox();
this.LblColumns = new Label();
this.TabControl = new TabControl();
this.TabColumns = new TabPage();
this.EdtColumn = new TextBox();
this.LblColumn = new Label();
this.TolTip = new ToolTip(this.components);
this.TabData.SuspendLayout();
this.TabTableSettings.SuspendLayout();
this.TabControl.SuspendLayout();
this.TabColumns.SuspendLayout();
this.SuspendLayout();

this.BtnCancel.Anchor = AnchorStyles.Bottom;
this.BtnCancel.DialogResult = DialogResult.Cancel;
this.BtnCancel.Location = new Point(312, 351);
this.BtnCancel.Name = "BtnCancel";
this.BtnCancel.Size = new Size(110, 26);
this.BtnCancel.TabIndex = 2;
this.BtnCancel.Text = "Cancel";
this.BtnCancel.UseVisualStyleBackColor = true;

this.BtnOK.Anchor = AnchorStyles.Bottom;
this.BtnOK.DialogResult = DialogResult.OK;
this.BtnOK.Location = new Point(196, 351);
this.BtnOK.Name = "BtnOK";
this.BtnOK.Size = new Size(110, 26);
this.BtnOK.TabIndex = 1;
this.BtnOK.Text = "OK";
this.BtnOK.UseVisualStyleBackColor = true;

this.TabData.AutoScroll = true;
this.TabData.BackColor = Color.White;
this.TabData.Controls.Add(this.BtnDeleteRow);
this.TabData.Controls.Add(this.BtnAddRow);
this.TabData.Controls.Add(this.BtnNextRow);
this.TabData.Controls.Add(this.BtnLastRow);
this.TabData.Controls.Add(this.LblRowValue);
this.TabData.Controls.Add(this.LblRow);
this.TabData.Controls.Add(this.EdtData);
this.TabData.Controls.Add(this.LblData);
this.TabData.Location = new Point(4, 24);
this.TabData.Name = "TabData";
this.TabData.Padding = new Padding(3);
this.TabData.Size = new Size(611, 317);
this.TabData.TabIndex = 1;
this.TabData.Text = "Data";

this.BtnDeleteRow.Location = new Point(423, 20);
this.BtnDeleteRow.Name = "BtnDeleteRow";
this.BtnDeleteRow.Size = new Size(46, 26);
this.BtnDeleteRow.TabIndex = 3;
this.BtnDeleteRow.Text = "-";
this.BtnDeleteRow.UseVisualStyleBackColor = true;
this.BtnDeleteRow.Click += new EventHandler(this.BtnDeleteRow_Click);

this.BtnAddRow.Location = new Point(372, 20);
this.BtnAddRow.Name = "BtnAddRow";
this.BtnAddRow.Size = new Size(46, 26);
this.BtnAddRow.TabIndex = 2;
this.BtnAddRow.Text = "+";
this.BtnAddRow.UseVisualStyleBackColor = true;
this.BtnAddRow.Click += new EventHandler(this.BtnAddRow_Click);

this.BtnNextRow.Location = new Point(532, 20);
this.BtnNextRow.Name = "BtnNextRow";
this.BtnNextRow.Size = new Size(46, 26);
this.BtnNextRow.TabIndex = 5;
this.BtnNextRow.Text = ">";
this.BtnNextRow.UseVisualStyleBackColor = true;
this.BtnNextRow.Click += new EventHandler(this.BtnNextRow_Click);

this.BtnLastRow.Location = new Point(480, 20);
this.BtnLastRow.Name = "BtnLastRow";
this.BtnLastRow.Size = new Size(46, 26);
this.BtnLastRow.TabIndex = 4;
this.BtnLastRow.Text = "<";
this.BtnLastRow.UseVisualStyleBackColor = true;
this.BtnLastRow.Click += new EventHandler(this.BtnLastRow_Click);

this.LblRowValue.AutoSize = true;
this.LblRowValue.Location = new Point(155, 25);
this.LblRowValue.Name = "LblRowValue";
this.LblRowValue.Size = new Size(14, 15);
this.LblRowValue.TabIndex = 1;
this.LblRowValue.Text = "0";

this.LblRow.AutoSize = true;
this.LblRow.Location = new Point(18, 25);
this.LblRow.Name = "LblRow";
this.LblRow.Size = new Size(32, 15);
this.LblRow.TabIndex = 0;
this.LblRow.Text = "Row";

this.EdtData.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
this.EdtData.Location = new Point(158, 58);
this.EdtData.Name = "EdtData";
this.EdtData.Size = new Size(420, 21);
this.EdtData.TabIndex = 7;
this.EdtData.TextChanged += new EventHandler(this.EdtData_TextChanged);

this.LblData.AutoSize = true;
this.LblData.Location = new Point(18, 61);
this.LblData.Name = "LblData";
this.LblData.Size = new Size(43, 15);
this.LblData.TabIndex = 6;
this.LblData.Text = "Data 1";

this.TabTableSettings.AutoScroll = true;
this.TabTableSettings.BackColor = Color.White;
this.TabTableSettings.Controls.Add(this.BtnTableSettingsApply);
this.TabTableSettings.Controls.Add(this.CbbWidth);
this.TabTableSettings.Controls.Add(this.LblWidth);
this.TabTableSettings.Controls.Add(this.CbbRows);
this.TabTableSettings.Controls.Add(this.LblRows);
this.TabTableSettings.Controls.Add(this.CbbColumns);
this.TabTableSettings.Controls.Add(this.LblColumns);
this.TabTableSettings.Location = new Point(4, 24);
this.TabTableSettings.Name = "TabTableSettings";
this.TabTableSettings.Padding = new Padding(3);
this.TabTableSettings.Size = new Size(611, 317);
this.TabTableSettings.TabIndex = 0;
this.TabTableSettings.Text = "Table settings";

this.BtnTableSettingsApply.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
this.BtnTableSettingsApply.Location = new Point(445, 272);
this.BtnTableSettingsApply.Name = "BtnTableSettingsApply";
this.BtnTableSettingsApply.Size = new Size(148, 26);
this.BtnTableSettingsApply.TabIndex = 6;
this.BtnTableSettingsApply.Text = "Apply";
this.BtnTableSettingsApply.UseVisualStyleBackColor = true;
this.BtnTableSettingsApply.Click += new EventHandler(this.BtnTableSettingsApply_Click);

this.CbbWidth.FormattingEnabled = true;
this.CbbWidth.Items.AddRange(new object[] {
 "100", "150", "170", "180", "190", "200", "220", "230", "240"});
this.CbbWidth.Location = new Point(162, 98);
this.CbbWidth.Name = "CbbWidth";
this.CbbWidth.Size = new Size(69, 23);
this.CbbWidth.TabIndex = 5;

this.LblWidth.AutoSize = true;
this.LblWidth.Location = new Point(18, 101);
this.LblWidth.Name = "LblWidth";
this.LblWidth.Size = new Size(38, 15);
this.LblWidth.TabIndex = 4;
this.LblWidth.Text = "Width";

this.CbbRows.FormattingEnabled = true;
this.CbbRows.Items.AddRange(new object[] {
 "5", "10", "15", "20", "30", "40", "50"});
this.CbbRows.Location = new Point(162, 60);
this.CbbRows.Name = "CbbRows";
this.CbbRows.Size = new Size(69, 23);
this.CbbRows.TabIndex = 3;

this.LblRows.AutoSize = true;
this.LblRows.Location = new Point(18, 63);
this.LblRows.Name = "LblRows";
this.LblRows.Size = new Size(38, 15);
this.LblRows.TabIndex = 2;
this.LblRows.Text = "Rows";

this.CbbColumns.FormattingEnabled = true;
this.CbbColumns.Items.AddRange(new object[] {
 "2", "4", "6", "8", "10"});
this.CbbColumns.Location = new Point(162, 22);
this.CbbColumns.Name = "CbbColumns";
this.CbbColumns.Size = new Size(69, 23);
this.CbbColumns.TabIndex = 1;

this.LblColumns.AutoSize = true;
this.LblColumns.Location = new Point(18, 25);
this.LblColumns.Name = "LblColumns";
this.LblColumns.Size = new Size(56, 15);
this.LblColumns.TabIndex = 0;
this.LblColumns.Text = "Columns";

this.TabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom |
 AnchorStyles.Left | AnchorStyles.Right;
this.TabControl.Controls.Add(this.TabTableSettings);
this.TabControl.Controls.Add(this.TabColumns);
this.TabControl.Controls.Add(this.TabData);
this.TabControl.Location = new Point(0, 0);
this.TabControl.Name = "TabControl";
this.TabControl.SelectedIndex = 0;
this.TabControl.Size = new Size(619, 345);
this.TabControl.TabIndex = 0;
this.TabControl.SelectedIndexChanged += new EventHandler(this.TabControl_SelectedIndexChanged);

this.TabColumns.AutoScroll = true;
this.TabColumns.BackColor = Color.White;
this.TabColumns.Controls.Add(this.EdtColumn);
this.TabColumns.Controls.Add(this.LblColumn);
this.TabColumns.Location = new Point(4, 24);
this.TabColumns.Name = "TabColumns";
this.TabColumns.Size = new Size(611, 317);
this.TabColumns.TabIndex = 2;
this.TabColumns.Text = "Columns";

this.EdtColumn.Location = new Point(155, 22);
this.EdtColumn.Name = "EdtColumn";
this.EdtColumn.Size = new Size(226, 21);
this.EdtColumn.TabIndex = 1;
this.EdtColumn.TextChanged += new EventHandler(this.EdtColumn_TextChanged);

this.LblColumn.AutoSize = true;
this.LblColumn.Location = new Point(18, 25);
this.LblColumn.Name = "LblColumn";
this.LblColumn.Size = new Size(60, 15);
this.LblColumn.TabIndex = 0;
this.LblColumn.Text = "Column 1";

this.AutoScaleDimensions = new SizeF(96F, 96F);
this.AutoScaleMode = AutoScaleMode.Dpi;
this.ClientSize = new Size(619, 384);
this.Controls.Add(this.BtnCancel);
this.Controls.Add(this.BtnOK);
this.Controls.Add(this.TabControl);
this.Font = new Font("Microsoft Sans Serif", 9F);
this.MaximizeBox = false;
this.MinimizeBox = false;
this.Name = "FrmTableOptions";
this.ShowIcon = false;
this.ShowInTaskbar = false;
this.StartPosition = FormStartPosition.CenterParent;
this.Text = "Table options";
this.TabData.ResumeLayout(false);
this.TabData.PerformLayout();
this.TabTableSettings.ResumeLayout(false);
this.TabTableSettings.PerformLayout();
this.TabControl.ResumeLayout(false);
this.TabColumns.ResumeLayout(false);
this.TabColumns.PerformLayout();
this.ResumeLayout(false);
}
}
}
