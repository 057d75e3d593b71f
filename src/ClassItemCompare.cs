using System;
using System.Windows.Forms;

namespace PasswordDB
{
    /// <summary>
    /// this class implements the list view item comparer.
    /// </summary>
    public class ClassItemCompare : System.Collections.IComparer
    {
        public int Column { get; set; }
        public SortOrder Order { get; set; }
        public bool IncludeImageIndex { get; set; }
        public bool IgnoreEmpty { get; set; }

        /// <summary>
        /// constructor of class ClassItemCompare
        /// </summary>
        /// <param name="iColIndex">index of column</param>
        public ClassItemCompare(int iColIndex)
        {
            Column = iColIndex;
            Order = SortOrder.Ascending;
            IncludeImageIndex = false;
            IgnoreEmpty = false;
        }

        /// <summary>
        /// constructor for class ClassItemCompare
        /// </summary>
        /// <param name="iColIndex">index of column</param>
        /// <param name="bAscending">true for ascending sort</param>
        /// <param name="bIncludeImageIndex">true to also compare the image index</param>
        /// <param name="bIgnoreEmpty">true to ignore all entries that are empty</param>
        public ClassItemCompare(int iColIndex, bool bAscending, bool bIncludeImageIndex, bool bIgnoreEmpty)
        {
            Column = iColIndex;
            if (bAscending)
                Order = SortOrder.Ascending;
            else
                Order = SortOrder.Descending;
            IncludeImageIndex = bIncludeImageIndex;
            IgnoreEmpty = bIgnoreEmpty;
        }

        /// <summary>
        /// Compare function.
        /// this is hooked into the framework with the sort event (IComparer), so object a is always of type ListViewItem!!!
        /// </summary>
        /// <param name="a">object a</param>
        /// <param name="b">object b</param>
        /// <returns>negative if a is smaller than b, 0 if they are equal, positive if a is greater than b</returns>
        public int Compare(object a, object b)
        {
            int iResult = 0;
            bool bAlreadyCompared = false;
            ListViewItem tItemA = a as ListViewItem;
            ListViewItem tItemB = b as ListViewItem;

            // null checks
            if (tItemA == null && tItemB == null)
                iResult = 0;
            else if (tItemA == null)
                iResult = -1;
            else if (tItemB == null)
                iResult = 1;

            if (tItemA == tItemB)
                iResult = 0;

            // if col index is greater than the number of sub items, we cannot compare
            if (Column >= tItemA.SubItems.Count || Column >= tItemB.SubItems.Count)
                return 0;

            // handle empty strings (only when ascending)
            if (IgnoreEmpty && Order == SortOrder.Ascending)
            {
                if (IsRowEmpty(tItemA) && IsRowEmpty(tItemB))
                {
                    iResult = 0;
                    bAlreadyCompared = true;
                }
                else if (IsRowEmpty(tItemA))
                {
                    // An empty row sorts after any filled row, keeping empty rows at the end of an
                    // ascending list.
                    iResult = 1;
                    bAlreadyCompared = true;
                }
                else if (IsRowEmpty(tItemB))
                {
                    iResult = -1;
                    bAlreadyCompared = true;
                }
            }

            // The checks go in order: date, then number, then text. A later check runs only when
            // an earlier one could not parse both cells.
            if (!bAlreadyCompared)
            {
                // try to compare as DateTimes first
                DateTime tATime, tBTime;
                // A cell that is not a date becomes MinValue. If only one side parses, the result
                // from here still stands, so a dated row sorts above a row with text.
                if (!DateTime.TryParse(tItemA.SubItems[Column].Text, out tATime))
                    tATime = DateTime.MinValue;
                if (!DateTime.TryParse(tItemB.SubItems[Column].Text, out tBTime))
                    tBTime = DateTime.MinValue;
                iResult = DateTime.Compare(tATime, tBTime);
                // The date result is final only when both cells parse. A real MinValue date counts
                // as not parsed.
                if (tATime != DateTime.MinValue && tBTime != DateTime.MinValue)
                    bAlreadyCompared = true;
            }

            if (!bAlreadyCompared)
            {
                // try to compare as decimals
                decimal dA, dB;
                // This works the same way as the date step. For example, "10" against "9" gives a
                // positive result, whereas comparing them as text would give a negative one.
                if (!decimal.TryParse(tItemA.SubItems[Column].Text, out dA))
                    dA = decimal.MinValue;
                if (!decimal.TryParse(tItemB.SubItems[Column].Text, out dB))
                    dB = decimal.MinValue;
                iResult = decimal.Compare(dA, dB);
                if (dA != decimal.MinValue && dB != decimal.MinValue)
                    bAlreadyCompared = true;
            }

            // Text comparison is culture-sensitive. With the image index switched on, it is put in
            // front of the text, so "3abc" and "12abc" compare by their first character.
            if (!bAlreadyCompared)
            {
                // compare as strings
                if (IncludeImageIndex)
                    iResult = String.Compare(tItemA.ImageIndex + tItemA.SubItems[Column].Text,
                                             tItemB.ImageIndex + tItemB.SubItems[Column].Text);
                else
                    iResult = String.Compare(tItemA.SubItems[Column].Text,
                                             tItemB.SubItems[Column].Text);
            }

            // invert return value if descending sort order is selected
            if (Order == SortOrder.Descending)
                iResult *= -1;

            return iResult;
        }

        /// <summary>
        /// check, if all entries in the row are empty.
        /// </summary>
        /// <param name="tItem">the row</param>
        /// <returns>true, if all entries are empty</returns>
        private bool IsRowEmpty(ListViewItem tItem)
        {
            // A null item counts as empty. A row with no sub items also counts as empty.
            bool bResult = true;
            if (tItem != null)
            {
                for (int i = 0; i < tItem.SubItems.Count; i++)
                {
                    // Only an exact empty string counts as empty. Whitespace makes the row
                    // non-empty.
                    if (tItem.SubItems[i].Text != "")
                    {
                        bResult = false;
                        break;
                    }
                }
            }
            return bResult;
        }

    } // ClassItemCompare
}
