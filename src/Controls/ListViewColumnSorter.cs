using System;
using System.Collections;
using System.Windows.Forms;

namespace caldeLor.Controls
{
    /// <summary>
    /// Compares two ListViewItems by their text in SortColumn. It starts at column 0 with Order
    /// None, which leaves the items in their order.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        private int m_SortColumn = 0;
        private SortOrder m_Order = SortOrder.None;

        public int SortColumn
        {
            get { return m_SortColumn; }
            set { m_SortColumn = value; }
        }

        public SortOrder Order
        {
            get { return m_Order; }
            set { m_Order = value; }
        }

        public int Compare(object x, object y)
        {
            if (m_Order == SortOrder.None)
                return 0;

            int result = String.Compare(((ListViewItem)x).SubItems[m_SortColumn].Text,
                                        ((ListViewItem)y).SubItems[m_SortColumn].Text);

            if (m_Order == SortOrder.Descending)
                return -result;
            return result;
        }
    }
}
