using System.Windows.Forms;

namespace caldeLor.Controls
{
    public class ListViewEx : ListView
    {
        private ListViewColumnSorter m_lvSorter;

        public ListViewEx()
        {
            m_lvSorter = new ListViewColumnSorter();
            // The sorter is installed once here; column clicks change only its column and order.
            this.ListViewItemSorter = m_lvSorter;

            this.ColumnClick += new ColumnClickEventHandler(ListViewEx_ColumnClick);
        }

        protected override void OnEnabledChanged(System.EventArgs e)
        {
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// A newly clicked column always starts ascending, whatever order the previous column had.
        /// </summary>
        private void ListViewEx_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Determine if clicked column is already the column that is being sorted.
            if (e.Column == m_lvSorter.SortColumn)
            {
                // Reverse the current sort direction for this column.
                if (m_lvSorter.Order == SortOrder.Ascending)
                {
                    m_lvSorter.Order = SortOrder.Descending;
                }
                else
                {
                    m_lvSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                m_lvSorter.SortColumn = e.Column;
                m_lvSorter.Order = SortOrder.Ascending;
            }

            // Changing the sorter's fields does not reorder the items, so Sort() has to run after
            // them.
            this.Sort();
        }
    }
}
