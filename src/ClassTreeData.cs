/*
 * Holds the data carried by one tree node: a display name, a folder string, a row index and a pair
 * of icon indices. Each InitAs method first resets every field, then sets the name with its date
 * and time placeholders expanded, then picks the icons for one kind of entry. The Is predicates
 * later read the entry kind back from ImageIndex alone, so the normal icon index also works as the
 * entry's type tag.
 */
using System;

namespace PasswordDB
{
    public class ClassTreeData
    {
        public static int TREEDATA_DPI_DEF = 96;

        public static string TREEDATA_DATEFORMAT = "yyyy-MM-dd HH:mm:ss";
        public static string TREEDATA_YEAR_STRING = "%YYYY";
        public static string TREEDATA_YEAR_STRING_SHORT = "%YY";
        public static string TREEDATA_MONTH_STRING = "%MM";
        public static string TREEDATA_DAY_STRING = "%DD";
        public static string TREEDATA_HOUR_STRING = "%HH";
        /// <summary>
        /// Minutes use %NN because %MM already stands for the month.
        /// </summary>
        public static string TREEDATA_MINUTE_STRING = "%NN";
        public static string TREEDATA_SECOND_STRING = "%SS";

        public string Name { get; set; }
        public string Folder { get; set; }
        public int RowIndex { get; set; }
        public int ImageIndex { get; set; }
        public int SelectedImageIndex { get; set; }

        public ClassTreeData()
        {
            InitData();
        }

        /// <summary>
        /// Sets the defaults that each InitAs method restores before applying its own values;
        /// RowIndex stays -1 until a caller sets it.
        /// </summary>
        private void InitData()
        {
            Name = "";
            Folder = "";
            RowIndex = -1;
            ImageIndex = 0;
            SelectedImageIndex = 0;
        }
        /// <summary>
        /// Copies all five instance properties from tSource, which must not be null.
        /// </summary>
        public void CopyFromSource(ClassTreeData tSource)
        {
            Name = tSource.Name;
            Folder = tSource.Folder;
            RowIndex = tSource.RowIndex;
            ImageIndex = tSource.ImageIndex;
            SelectedImageIndex = tSource.SelectedImageIndex;
        }

        public void InitEntry(string sName)
        {
            Name = DoNameReplacements(sName);
        }

        /// <summary>
        /// Names without a percent sign come back unchanged; sName must not be null, or IndexOf
        /// throws.
        /// </summary>
        public string DoNameReplacements(string sName)
        {
            string sReplaced = sName;
            if (sName.IndexOf("%") == -1)
            {
                return sName;
            }

            // %YYYY must be replaced before %YY, or %YY would consume its first half and leave the
            // trailing YY as text.
            sReplaced = sReplaced.Replace(TREEDATA_YEAR_STRING, DateTime.Now.ToString("yyyy"));
            sReplaced = sReplaced.Replace(TREEDATA_YEAR_STRING_SHORT, DateTime.Now.ToString("yy"));
            sReplaced = sReplaced.Replace(TREEDATA_MONTH_STRING, DateTime.Now.ToString("MM"));
            sReplaced = sReplaced.Replace(TREEDATA_DAY_STRING, DateTime.Now.ToString("dd"));
            sReplaced = sReplaced.Replace(TREEDATA_HOUR_STRING, DateTime.Now.ToString("HH"));
            sReplaced = sReplaced.Replace(TREEDATA_MINUTE_STRING, DateTime.Now.ToString("mm"));
            sReplaced = sReplaced.Replace(TREEDATA_SECOND_STRING, DateTime.Now.ToString("ss"));
            return sReplaced;
        }

        public void InitAsKeyEntry(string sName)
        {
            InitData();
            InitEntry(sName);
            ImageIndex = ClassTree.TREE_ICONINDEX_KEY;
            SelectedImageIndex = ClassTree.TREE_ICONINDEX_KEY;
        }
        public void InitAsSimpleEntry(string sName)
        {
            InitData();
            InitEntry(sName);
            ImageIndex = ClassTree.TREE_ICONINDEX_ENTRY;
            SelectedImageIndex = ClassTree.TREE_ICONINDEX_ENTRY;
        }
        /// <summary>
        /// Folders are the only kind whose selected icon differs from the normal one; the Is
        /// predicates check only ImageIndex, so this does not affect classification.
        /// </summary>
        public void InitAsFolderEntry(string sName)
        {
            InitData();
            InitEntry(sName);
            ImageIndex = ClassTree.TREE_ICONINDEX_FOLDER;
            SelectedImageIndex = ClassTree.TREE_ICONINDEX_FOLDER_SELECTED;
        }
        public void InitAsFileEntry(string sName)
        {
            InitData();
            InitEntry(sName);
            ImageIndex = ClassTree.TREE_ICONINDEX_FILE;
            SelectedImageIndex = ClassTree.TREE_ICONINDEX_FILE;
        }
        public void InitAsTableEntry(string sName)
        {
            InitData();
            InitEntry(sName);
            ImageIndex = ClassTree.TREE_ICONINDEX_TABLE;
            SelectedImageIndex = ClassTree.TREE_ICONINDEX_TABLE;
        }
        public bool IsFileEntry()
        {
            return ImageIndex == ClassTree.TREE_ICONINDEX_FILE;
        }
        public bool IsKeyEntry()
        {
            return ImageIndex == ClassTree.TREE_ICONINDEX_KEY;
        }
        public bool IsTableEntry()
        {
            return ImageIndex == ClassTree.TREE_ICONINDEX_TABLE;
        }
        /// <summary>
        /// Folders and simple entries both count as normal, while key, file and table entries do
        /// not.
        /// </summary>
        public bool IsNormalEntry()
        {
            return (ImageIndex == ClassTree.TREE_ICONINDEX_FOLDER || ImageIndex == ClassTree.TREE_ICONINDEX_ENTRY);
        }
    }
}
