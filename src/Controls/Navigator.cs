/*
 * Tab control that moves the selection one tab forward or back, and stays put at either end.
 */
using System.Windows.Forms;

namespace caldeLor.Controls
{
    public class Navigator : TabControl
    {
        public Navigator()
        {
        }

        public void Next()
        {
            // Stops at the last index, TabCount - 1.
            if (SelectedIndex < (TabCount - 1))
                SelectTab(SelectedIndex + 1);
        }

        public void Back()
        {
            if (SelectedIndex > 0)
                SelectTab(SelectedIndex - 1);
        }
    }
}
