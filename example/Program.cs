/*
 * Builds a demo window that shows the library's controls. It first sets a principal on the thread
 * that gives "Calendar" limited modify rights and gives "Staff" with no level. It then fills a
 * calendar, loads the image named by the first argument into the TIFF viewer when one is given,
 * and fills a three-column list. It wires a three-tab navigator to Back and Next buttons. Each
 * control goes on a WizardPage of a TreePages, and the page's tree node carries the page index in
 * Tag. The form title reads the user name and calendar level back from the principal.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using caldeLor.Controls;
using caldeLor.Database;
using caldeLor.Security;

namespace Example
{
    /// <summary>
    /// Shows the library's controls on the four pages of a TreePages. The first argument names a
    /// TIFF for the TiffViewer page.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Roles use the "Area:Level" form. SecurityTests shows that a bare "Staff" gives
            // UnlimitedModify and that an area not listed gives NoAccess.
            CustomPrincipal user = new CustomPrincipal(new cIdentity(Environment.UserName, "caldeLor"),
                new[] { "Calendar:LimitedModify", "Staff" });
            // The form title reads the user name through Thread.CurrentPrincipal, so the principal
            // must be set before the title is built.
            Thread.CurrentPrincipal = user;

            CalendarView calendar = new CalendarView();
            // By ApptList's row rule (hour times two, plus one for :30), "09:00" lands in row 18
            // and "12:30" in row 25 of column 0.
            calendar.AddAppointment("09:00", 0, "Stand-up", 1);
            calendar.AddAppointment("12:30", 0, "Lunch", 2);
            // The DateTime form works the same way. Today at 15:00 goes to row 30, and the date
            // part plays no role in the row.
            calendar.AddAppointment(DateTime.Today.AddHours(15), 0, "Review", 3);

            TiffViewer viewer = new TiffViewer();
            // With no argument the viewer stays empty. Path.GetExtension keeps the dot, as in
            // ".tif", and DatabaseTests shows that ByteToObject accepts the extension with or
            // without it.
            if (args.Length > 0)
                viewer.Image = (Image)FileDB.ByteToObject(FileDB.FileToByte(args[0]), Path.GetExtension(args[0]));

            ListViewEx list = new ListViewEx();
            list.View = View.Details;
            list.Columns.Add("Item", 120);
            list.Columns.Add("Qty", 60);
            list.Items.Add(new ListViewItem(new[] { "Paper", "12" }));
            list.Items.Add(new ListViewItem(new[] { "Ink", "3" }));
            list.Items.Add(new ListViewItem(new[] { "Binders", "7" }));

            Navigator navigator = new Navigator();
            navigator.Dock = DockStyle.Fill;
            // These three tabs are the ones the Back and Next buttons step through.
            for (int i = 1; i <= 3; i++)
                navigator.TabPages.Add("Step " + i);
            Button back = new Button();
            back.Text = "Back";
            back.Dock = DockStyle.Left;
            // The handlers capture the navigator. ControlsTests shows that Back and Next stop at
            // the first and last tab.
            back.Click += delegate { navigator.Back(); };
            Button next = new Button();
            next.Text = "Next";
            next.Dock = DockStyle.Right;
            next.Click += delegate { navigator.Next(); };
            Panel buttons = new Panel();
            buttons.Height = 30;
            buttons.Dock = DockStyle.Bottom;
            buttons.Controls.Add(back);
            buttons.Controls.Add(next);
            Panel steps = new Panel();
            steps.Controls.Add(navigator);
            // The bottom panel is added after the Fill-docked navigator, so the navigator takes
            // the space the 30-pixel button strip leaves.
            steps.Controls.Add(buttons);

            TreePages pages = new TreePages();
            string[] titles = { "CalendarView", "TiffViewer", "ListViewEx", "Navigator" };
            // This array is parallel to titles: entry i is the control for page i.
            Control[] controls = { calendar, viewer, list, steps };
            for (int i = 0; i < titles.Length; i++)
            {
                WizardPage page = new WizardPage();
                page.Title = titles[i];
                // The standard page paints its header in the top 64 pixels.
                page.Padding = new Padding(0, 64, 0, 0);
                controls[i].Dock = DockStyle.Fill;
                page.Controls.Add(controls[i]);
                pages.Pages.Add(page);
                TreeNode node = new TreeNode(titles[i]);
                // The Tag must equal the page's index in Pages. ControlsTests shows that selecting
                // a node shows the page its Tag names.
                node.Tag = i;
                pages.Nodes.Add(node);
            }

            Form form = new Form();
            form.Text = "caldeLor - " + Thread.CurrentPrincipal.Identity.Name + ", Calendar: "
                + user.AccessLevel("Calendar");
            form.Size = new Size(800, 500);
            form.Controls.Add(pages);
            Application.Run(form);
        }
    }
}
