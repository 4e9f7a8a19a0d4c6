/*
 * Hosts a TreePages with three pages in a design surface and shows the designer view on a form. It
 * checks that the control's designer offers a "Select Page" verb and that a left-button press on a
 * node's bounds, fed to the designer, selects that node's page.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using caldeLor.Controls;
using Xunit;

namespace caldeLor.Tests
{
    public class DesignerTests
    {
        [Fact]
        public void TreePagesDesignerSelectsThePageOfAClickedNode()
        {
            using (DesignSurface surface = new DesignSurface(typeof(Form)))
            using (Form form = new Form())
            {
                IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
                TreePages wizard = (TreePages)host.CreateComponent(typeof(TreePages));
                for (int i = 0; i < 3; i++)
                {
                    // Creating the pages through the host sites them as design components, as the
                    // designer expects.
                    wizard.Pages.Add((WizardPage)host.CreateComponent(typeof(WizardPage)));
                    wizard.Nodes.Add(new TreeNode("Page " + i) { Tag = i });
                }
                ((Form)host.RootComponent).Controls.Add(wizard);
                Control view = (Control)surface.View;
                view.Dock = DockStyle.Fill;
                form.Controls.Add(view);
                form.Show();
                Application.DoEvents();

                ControlDesigner designer = (ControlDesigner)host.GetDesigner(wizard);
                Assert.Equal("Select Page", designer.Verbs[0].Text);
                ((ISelectionService)surface.GetService(typeof(ISelectionService))).SetSelectedComponents(new[] { wizard });
                Assert.NotSame(wizard.Pages[2], wizard.SelectedPage);
                // A left click on the node's bounds, as WM_LBUTTONDOWN reaches the designer.
                Rectangle bounds = wizard.Nodes[2].Bounds;
                // lParam packs the client y into the high word and x into the low word. Adding 2
                // puts the point just inside the node's bounds.
                int lParam = ((bounds.Y + 2) << 16) | (bounds.X + 2);
                object[] args = { Message.Create(wizard.Handle, 513, IntPtr.Zero, (IntPtr)lParam) };
                // ControlDesigner.WndProc is protected, so it is called by reflection with the
                // message in the argument array.
                typeof(ControlDesigner).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(designer, args);
                Assert.Same(wizard.Pages[2], wizard.SelectedPage);
            }
        }
    }
}
