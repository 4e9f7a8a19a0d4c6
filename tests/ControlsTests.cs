/*
 * Creates each control on a real Form of a known client size and checks its state after driving
 * it. Small subclasses expose the protected mouse and column-click handlers so the tests can click
 * without real input, while button paths use PerformClick. The tests cover calendar rows and hit
 * testing, TreePages page switching, switch events, the help and finish buttons, TiffViewer
 * paging, ListViewEx sorting and the Navigator's end stops.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using caldeLor.Controls;
using caldeLor.Database;
using Xunit;

namespace caldeLor.Tests
{
    public class ControlsTests
    {
        private class ClickableCalendar : CalendarView
        {
            public void ClickAt(int x, int y)
            {
                // Simulates a single left-button press at client coordinates, which is the input
                // the calendar uses to pick a cell.
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            }

            public void WheelDown()
            {
                // A delta of -120 is one wheel notch toward the user, which scrolls down, given at
                // point (250, 50) inside the control.
                OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 250, 50, -120));
            }
        }

        private class ClickableListView : ListViewEx
        {
            public void ClickColumn(int column)
            {
                // Raises the column-click path as if the header of that column had been clicked.
                OnColumnClick(new ColumnClickEventArgs(column));
            }
        }

        /// <summary>
        /// Sets both the client size and the control size so that pixel positions in the tests
        /// refer to a known layout. DoEvents lets the creation and paint messages run before any
        /// assertion. Callers dispose the returned form, which also disposes the control.
        /// </summary>
        private static Form Show(Control control, Size size)
        {
            Form form = new Form();
            form.ClientSize = size;
            control.Size = size;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void CalendarViewAddsAppointmentsInTheirRowsAndClears()
        {
            CalendarView calendar = new CalendarView();
            using (Show(calendar, new Size(440, 300)))
            {
                // The three overloads take a text time, a DateTime and a direct (column, row)
                // cell. 16:30 maps to 16*2+1 = 33 and 09:00 to 18, while the grid form writes row
                // 5 as given.
                calendar.AddAppointment("16:30", 0, "Text", 1);
                calendar.AddAppointment(new DateTime(2026, 12, 14, 9, 0, 0), 0, "Date", 2);
                calendar.AddAppointment(0, 5, "Grid", 3);

                Appt[,] slots = calendar.Appts.Appointments;
                Assert.Equal("Text", slots[0, 33].Name);
                Assert.Equal(1, slots[0, 33].ID);
                Assert.Equal("Date", slots[0, 18].Name);
                Assert.Equal("Grid", slots[0, 5].Name);
                using (Bitmap bitmap = new Bitmap(440, 300))
                {
                    // DrawToBitmap renders the control into the bitmap, so the pixel check does
                    // not depend on what is on screen.
                    calendar.DrawToBitmap(bitmap, new Rectangle(0, 0, 440, 300));
                    Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(100, 10).ToArgb());
                }

                // After clearing, every slot must have a null Name again, not just the three that
                // were filled.
                calendar.ClearAppointments();
                foreach (Appt slot in calendar.Appts.Appointments)
                    Assert.Null(slot.Name);
            }
        }

        [Fact]
        public void CalendarViewClickSelectsTheCell()
        {
            ClickableCalendar calendar = new ClickableCalendar();
            using (Show(calendar, new Size(440, 300)))
            {
                // Changing DaysToShow rebuilds the grid at 2 day columns by 48 half-hour rows (24
                // hours times 2).
                calendar.DaysToShow = 2;
                Assert.Equal(2, calendar.Appts.Appointments.GetLength(0));
                Assert.Equal(48, calendar.Appts.Appointments.GetLength(1));
                calendar.AddAppointment(1, 18, "Meeting", 4);

                // The view starts scrolled to DayStart, 08:00, so y 50 falls in row 18, 09:00.
                calendar.ClickAt(250, 50);
                // OverCoordinates is (column, row). x 250 falls in the second day column, and that
                // cell holds the "Meeting" appointment.
                Assert.Equal(new Point(1, 18), calendar.OverCoordinates);
                Assert.Equal("Meeting", calendar.SelectedAppt.Name);
                Assert.True(calendar.SelectedApptExists());

                // One row lower is 09:30 in row 19, which is empty, so no appointment is selected.
                calendar.ClickAt(250, 70);
                Assert.Equal(new Point(1, 19), calendar.OverCoordinates);
                Assert.False(calendar.SelectedApptExists());

                // Columns are as wide as drawn, left of the scrollbar.
                int column = (calendar.Width - calendar.Controls[0].Width - calendar.HourLabelWidth) / 2;
                // One pixel past the first column's right edge must already count as column 1.
                calendar.ClickAt(calendar.HourLabelWidth + column + 1, 50);
                Assert.Equal(new Point(1, 18), calendar.OverCoordinates);

                // Scrolled to the bottom, a click below 24:00 hits no cell.
                for (int i = 0; i < 50; i++)
                    calendar.WheelDown();
                // After scrolling to the bottom, y 295 lies below the last row. The miss keeps the
                // previous (1, 18) instead of picking a cell.
                calendar.ClickAt(250, 295);
                Assert.Equal(new Point(1, 18), calendar.OverCoordinates);

                // A larger offset leaves the view as far down as the new Maximum allows.
                calendar.ScrollMaxOffset = 300;
                calendar.ClickAt(250, 0);
                // With the larger offset, the top edge now maps to row 12, which is 06:00.
                Assert.Equal(new Point(1, 12), calendar.OverCoordinates);
            }
        }

        [Fact]
        public void CalendarViewIgnoresOtherTimesAndPositions()
        {
            CalendarView calendar = new CalendarView();
            using (Show(calendar, new Size(440, 300)))
            {
                // 16:15 fails the on-the-hour or half-hour check in both the text form and the
                // DateTime form. Column 1 does not exist with the default single day, and row 48
                // is past the last row, 47.
                calendar.AddAppointment("16:15", 0, "Quarter", 1);
                calendar.AddAppointment(new DateTime(2026, 12, 14, 16, 15, 0), 0, "Quarter", 1);
                calendar.AddAppointment(1, 0, "Outside", 1);
                calendar.AddAppointment(0, 48, "Outside", 1);
                foreach (Appt slot in calendar.Appts.Appointments)
                    Assert.Null(slot.Name);
            }
        }

        /// <summary>
        /// Appends a page and a node whose Tag is the new page's index, Count - 1 after the Add, so
        /// tags stay aligned with the Pages order.
        /// </summary>
        private static WizardPage Page(TreePages wizard, WizardPageStyle style)
        {
            WizardPage page = new WizardPage();
            page.Style = style;
            wizard.Pages.Add(page);
            wizard.Nodes.Add(new TreeNode("Page " + (wizard.Pages.Count - 1)) { Tag = wizard.Pages.Count - 1 });
            return page;
        }

        /// <summary>
        /// Checks that index is the selected page and the only one parented to the wizard and
        /// visible. Back must be enabled except on the first page, and Next except on the last; on
        /// page 2 of 3, Back is true and Next is false.
        /// </summary>
        private static void AssertShown(TreePages wizard, int index)
        {
            Assert.Same(wizard.Pages[index], wizard.SelectedPage);
            // A page is on screen once it has been shown, and only while it is visible.
            for (int i = 0; i < wizard.Pages.Count; i++)
                Assert.Equal(i == index, wizard.Pages[i].Parent == wizard && wizard.Pages[i].Visible);
            Assert.Equal(index > 0, wizard.BackEnabled);
            Assert.Equal(index < wizard.Pages.Count - 1, wizard.NextEnabled);
        }

        [Fact]
        public void TreePagesSwitchesPages()
        {
            TreePages wizard = new TreePages();
            for (int i = 0; i < 3; i++)
                Page(wizard, WizardPageStyle.Standard);
            using (Show(wizard, new Size(592, 376)))
            {
                // The first page is shown as soon as the wizard is displayed.
                AssertShown(wizard, 0);
                // Selecting the node through its owning TreeView switches to the page named by the
                // node's Tag.
                wizard.Nodes[2].TreeView.SelectedNode = wizard.Nodes[2];
                AssertShown(wizard, 2);
                // Back goes from 2 to 1 and Next returns to 2, while SelectPage jumps straight to
                // 0.
                wizard.Back();
                AssertShown(wizard, 1);
                wizard.Next();
                AssertShown(wizard, 2);
                wizard.SelectPage(0);
                AssertShown(wizard, 0);
            }
        }

        [Fact]
        public void TreePagesSwitchEventsCancelAndRedirect()
        {
            TreePages wizard = new TreePages();
            for (int i = 0; i < 3; i++)
                Page(wizard, WizardPageStyle.Standard);
            using (Show(wizard, new Size(592, 376)))
            {
                // -1 marks that AfterSwitchPages has not been raised.
                int after = -1;
                wizard.AfterSwitchPages += (sender, e) => after = e.NewIndex;
                TreePages.BeforeSwitchPagesEventHandler cancel = (sender, e) => e.Cancel = true;
                // A handler that sets Cancel blocks switches from the Next button and from tree
                // node selection alike.
                wizard.BeforeSwitchPages += cancel;
                wizard.Next();
                AssertShown(wizard, 0);
                wizard.Nodes[1].TreeView.SelectedNode = wizard.Nodes[1];
                AssertShown(wizard, 0);
                // A cancelled switch raises no AfterSwitchPages.
                Assert.Equal(-1, after);

                wizard.BeforeSwitchPages -= cancel;
                // A handler can redirect a switch by changing NewIndex. Next from page 0 lands on
                // 2, and the After event reports 2.
                wizard.BeforeSwitchPages += (sender, e) => e.NewIndex = 2;
                wizard.Next();
                AssertShown(wizard, 2);
                Assert.Equal(2, after);
            }
        }

        [Fact]
        public void TreePagesHelpAndFinishButtons()
        {
            TreePages wizard = new TreePages();
            Page(wizard, WizardPageStyle.Standard);
            Page(wizard, WizardPageStyle.Finish);
            using (Form form = Show(wizard, new Size(592, 376)))
            {
                bool help = false;
                wizard.Help += (sender, e) => help = true;
                // PerformClick only raises Click when the button can be selected, so the help
                // button has to be made visible first.
                wizard.HelpVisible = true;
                ((Button)wizard.Controls["buttonHelp"]).PerformClick();
                Assert.True(help);

                Assert.Equal("Cancel", wizard.CancelText);
                wizard.Next();
                // Moving onto the Finish-style page turns the cancel button into Finish, and Back
                // later restores "Cancel".
                Assert.Equal("Finish", wizard.CancelText);
                // A Finish handler's veto keeps the form open.
                wizard.Finish += (sender, e) => e.Cancel = true;
                Button finish = (Button)wizard.Controls["buttonCancel"];
                // The finish button is made visible for the same PerformClick reason as the help
                // button.
                finish.Visible = true;
                finish.PerformClick();
                // Because the Finish handler set Cancel, the form gets no DialogResult and stays
                // open.
                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.True(form.Visible);
                wizard.Back();
                Assert.Equal("Cancel", wizard.CancelText);
            }
        }

        [Fact]
        public void TiffViewerPagesThroughATiff()
        {
            TiffViewer viewer = new TiffViewer();
            using (Show(viewer, new Size(165, 236)))
            {
                // The file is expected in a data folder beside the test binaries, with page
                // centres red, lime and blue in that order.
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "three-pages.tif");
                viewer.Image = (Image)FileDB.ByteToObject(FileDB.FileToByte(path), "tif");
                Assert.Equal(3, viewer.PageCount);
                Button first = (Button)viewer.Controls["btnFirst"], prev = (Button)viewer.Controls["btnPrev"];
                Button next = (Button)viewer.Controls["btnNext"], last = (Button)viewer.Controls["btnLast"];
                PictureBox box = (PictureBox)viewer.Controls["pbox"];
                // Checks the page index and the colour at the centre of the displayed image. It
                // also checks that First and Prev are enabled only when a step back is possible,
                // and Next and Last only when a step forward is.
                Action<int, Color, bool, bool> shows = (page, color, back, forward) =>
                {
                    Assert.Equal(page, viewer.CurrentPage);
                    Assert.Equal(color.ToArgb(), ((Bitmap)box.Image).GetPixel(box.Image.Width / 2, box.Image.Height / 2).ToArgb());
                    Assert.Equal(back, first.Enabled);
                    Assert.Equal(back, prev.Enabled);
                    Assert.Equal(forward, next.Enabled);
                    Assert.Equal(forward, last.Enabled);
                };

                shows(0, Color.Red, false, true);
                next.PerformClick();
                shows(1, Color.Lime, true, true);
                last.PerformClick();
                shows(2, Color.Blue, true, false);
                prev.PerformClick();
                shows(1, Color.Lime, true, true);
                first.PerformClick();
                shows(0, Color.Red, false, true);

                // A new 32-bit Bitmap starts all zero, so its centre is ARGB 0. As a single frame
                // it gives one page, with every navigation button disabled.
                viewer.Image = new Bitmap(8, 8);
                Assert.Equal(1, viewer.PageCount);
                shows(0, Color.FromArgb(0), false, false);
            }
        }

        [Fact]
        public void ListViewExSortsByClickedColumn()
        {
            ClickableListView list = new ClickableListView();
            list.View = View.Details;
            list.Columns.Add("Name");
            list.Columns.Add("Qty");
            list.Items.Add(new ListViewItem(new[] { "b", "2" }));
            list.Items.Add(new ListViewItem(new[] { "c", "1" }));
            list.Items.Add(new ListViewItem(new[] { "a", "3" }));
            using (Show(list, new Size(200, 100)))
            {
                // Concatenates the first-column text in display order, so "abc" means sorted by
                // name.
                Func<string> order = () => list.Items[0].Text + list.Items[1].Text + list.Items[2].Text;
                // Before any click, the items keep their insertion order.
                Assert.Equal("bca", order());
                // The first click on a column sorts it ascending, and a second click on the same
                // column reverses it.
                list.ClickColumn(0);
                Assert.Equal("abc", order());
                list.ClickColumn(0);
                Assert.Equal("cba", order());
                // The Qty texts are c=1, b=2 and a=3, so ascending by Qty gives "cba", and a
                // second click gives "abc".
                list.ClickColumn(1);
                Assert.Equal("cba", order());
                list.ClickColumn(1);
                Assert.Equal("abc", order());
            }
        }

        [Fact]
        public void NavigatorMovesBetweenTabsAndStopsAtTheEnds()
        {
            Navigator navigator = new Navigator();
            for (int i = 0; i < 3; i++)
                navigator.TabPages.Add("Tab " + i);
            using (Show(navigator, new Size(200, 100)))
            {
                // From tab 0 of 3, the third Next has nowhere to go and leaves index 2. Likewise
                // the extra Back stays at 0.
                navigator.Next();
                navigator.Next();
                navigator.Next();
                Assert.Equal(2, navigator.SelectedIndex);
                navigator.Back();
                Assert.Equal(1, navigator.SelectedIndex);
                navigator.Back();
                navigator.Back();
                Assert.Equal(0, navigator.SelectedIndex);
            }
        }
    }
}
