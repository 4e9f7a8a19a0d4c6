/*
 * Hosts a set of wizard pages beside a TreeView, shows one page at a time in the area to the right
 * of the tree, and provides Next, Back, Cancel/Finish and Help buttons. Next, Back, SelectPage and
 * a tree selection all go through OnBeforeSwitchPages, where handlers may cancel or redirect the
 * switch. ActivatePage then swaps the visible page and recomputes the button states, and
 * AfterSwitchPages runs last. The SelectedPage and SelectedIndex setters call ActivatePage
 * directly and raise no events. A tree node's Tag is read as the index of its page, both at run
 * time and by the nested designer, which turns design-time clicks on nodes into page switches.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.VisualBasic;

namespace caldeLor.Controls
{
	/// <summary>
	/// Design-time behaviour comes from TreePagesDesigner below.
	/// </summary>
	[Designer(typeof(TreePages.TreePagesDesigner))]
	public class TreePages : System.Windows.Forms.UserControl
	{


		/// <summary>
		/// ParentControlDesigner lets controls be dropped onto the control in the designer; this
		/// class adds a "Select Page" verb and reroutes left clicks over tree nodes to page
		/// activation.
		/// </summary>
		internal class TreePagesDesigner : System.Windows.Forms.Design.ParentControlDesigner
		{
			/// <summary>
			/// Set from the primary selection on each handled click and read by SelectNode; it
			/// stays null until the first such click.
			/// </summary>
			private TreePages wizard;
			private DesignerVerbCollection verbs = new DesignerVerbCollection();

			public TreePagesDesigner()
			{
				verbs.Add(new DesignerVerb("Select Page", new EventHandler(SelectDesignPage)));
			}

			public void SelectDesignPage(object sender, System.EventArgs e)
			{
				// The prompt defaults to "0" and is placed at the control's screen position.
				string pageNumber = Interaction.InputBox("Enter Page Number?", "Select Page Number", "0", this.Control.PointToScreen(this.Control.Location).X, this.Control.PointToScreen(this.Control.Location).Y);
				// Empty or non-numeric input makes Convert.ToInt32 throw, and the exception is
				// swallowed; an out-of-range number is ignored by SelectPage, so nothing changes
				// in either case.
				try
				{
					((TreePages)this.Control).SelectPage(System.Convert.ToInt32(pageNumber));

				}
				catch
				{
				}

			}

			public override DesignerVerbCollection Verbs
			{
				get { return verbs; }
			}

			/// <summary>
			/// Depth-first search: a node whose Bounds contain the point activates the page in its
			/// Tag, and children are searched only under nodes that miss. A null Tag converts to 0,
			/// and a Tag that won't convert is skipped by the per-node catch. No switch events are
			/// raised here.
			/// </summary>
			private void SelectNode(TreeNodeCollection nodes, Point mousePos)
			{
				foreach (TreeNode node in nodes)
				{
					try
					{
						if (node.Bounds.Contains(mousePos))
						{
							wizard.ActivatePage(System.Convert.ToInt32(node.Tag));
						}
						else
						{
							if (node.Nodes.Count > 0)
							{
								SelectNode(node.Nodes, mousePos);
							}
						}
					}
					catch
					{
					}
				}
			}

			protected override void WndProc(ref System.Windows.Forms.Message msg)
			{
				// intercept left mouse clicks 
				switch (msg.Msg)
				{
					case 513: // WM_LBUTTONDOWN
					case 515: // WM_LBUTTONDBLCLK
						{
							System.ComponentModel.Design.ISelectionService selectionService = (ISelectionService)GetService(typeof(ISelectionService));
							// Only clicks made while the TreePages itself is the primary selection
							// are taken over; all other clicks reach the base designer as usual.
							if (selectionService.PrimarySelection is TreePages)
							{
								wizard = (TreePages)selectionService.PrimarySelection;
								// extract the x-coordinate from the lParam
								int x = (short)(unchecked((int)(long)msg.LParam) & 0xFFFF);
								// extract the y-coordinate from the lParam
								int y = (unchecked((int)(long)msg.LParam) & unchecked((int)0xFFFF0000)) >> 16;
								// The low word of lParam is x and the high word is y; for an
								// lParam of 0x00320064, x is 0x64 = 100 and y is 0x32 = 50.
								Point mousePos = new Point(x, y);
								// Expanding every node first makes nested nodes visible, so their
								// Bounds can be hit by the point.
								wizard.tv.ExpandAll();
								SelectNode(wizard.tv.Nodes, mousePos);
								// Returning without calling base.WndProc keeps the base designer
								// from also acting on this click.
								return;
							}
						}
						break;
				}

				// call base WndProc. 
				base.WndProc(ref msg);

			}

			/// <summary>
			/// Turns off the designer's dot grid for this control.
			/// </summary>
			protected override bool DrawGrid
			{
				get
				{
					return false;
				}
			}
		}

		#region Event Classes
		/// <summary>
		/// Reports the page index before and after a switch; newIndex is protected so that
		/// BeforeSwitchPagesEventArgs can make it writable.
		/// </summary>
		public class AfterSwitchPagesEventArgs : System.EventArgs
		{
			private	int				oldIndex;
			protected	int				newIndex;
			internal AfterSwitchPagesEventArgs(int	oldIndex, int newIndex)
			{
				this.oldIndex	= oldIndex;
				this.newIndex	= newIndex;
			}
			public int OldIndex
			{
				get { return oldIndex;	}
			}
			public int NewIndex
			{
				get { return newIndex;	}
			}
		}

		/// <summary>
		/// OnBeforeSwitchPages passes the same object on to AfterSwitchPages, so a NewIndex set by
		/// a handler here is the index that is activated and the one that after-handlers see.
		/// </summary>
		public class BeforeSwitchPagesEventArgs : AfterSwitchPagesEventArgs
		{
			private	bool			cancel = false;
			public BeforeSwitchPagesEventArgs(int	oldIndex, int newIndex) : base(oldIndex, newIndex)
			{
			}
			public bool	Cancel
			{
				get { return cancel;	}
				set { cancel = value;	}
			}
			/// <summary>
			/// Hides the base property only to add a setter; both properties read the same field.
			/// </summary>
			public int NewIndex
			{
				get { return newIndex;	}
				set {newIndex	= value;	}
			}	
		}

		/// <summary>
		/// A handler sets Cancel to keep the form open after Finish is clicked.
		/// </summary>
		public class FinishEventArgs : System.EventArgs
		{
			private	bool			_cancel = false;

			public FinishEventArgs(bool Cancel)
			{
				_cancel	= Cancel;
			}
			public FinishEventArgs()
			{

			}
			public bool Cancel
			{
				get { return _cancel; }
				set { _cancel = value; }
			}
		}


		public delegate void AfterSwitchPagesEventHandler(object sender, AfterSwitchPagesEventArgs e);
		public delegate void BeforeSwitchPagesEventHandler(object sender, BeforeSwitchPagesEventArgs e);
		public delegate void FinishEventHandler(object sender, FinishEventArgs e);
		#endregion

		
		private const	int				FOOTER_AREA_HEIGHT	= 0;
		private	System.Windows.Forms.Button buttonCancel;
		public			System.Windows.Forms.Button buttonNext;
		private	System.Windows.Forms.Button buttonBack;
		private readonly	Point			offsetCancel		= new Point(84, 36);
		private readonly	Point			offsetNext			= new Point(168, 36);
		private readonly	Point			offsetBack			= new Point(244, 36);
		private	System.Windows.Forms.Button buttonHelp;
		/// <summary>
		/// The page on show, or null before any activation; SelectedIndex is derived from it rather
		/// than stored.
		/// </summary>
		private	WizardPage				selectedPage			= null;
		private	TreePagesViewCollection	pages					= null;
		private System.Windows.Forms.TreeNodeCollection nodes = null;
		private	Image					headerImage				= null;
		private	Image					welcomeImage			= null;
		private	Font					headerFont				= null;
		private	Font					headerTitleFont			= null;
		private	Font					welcomeFont				= null;
		private	Font					welcomeTitleFont		= null;
		/// <summary>
		/// Backing delegates for the five custom events below; each one is null while it has no
		/// subscribers.
		/// </summary>
		private	BeforeSwitchPagesEventHandler beforeSwitchPagesHandler	= null;
		private	AfterSwitchPagesEventHandler afterSwitchPagesHandler		= null;
		private	CancelEventHandler	cancelHandler			= null;
		private	FinishEventHandler	finishHandler			= null;
		private	EventHandler		helpHandler				= null;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TreeView tv;

		/// <summary>
		/// Creates a new TreePages instance.
		/// </summary>
		public TreePages()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Set the Styles
			this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
			// All painting in WM_PAINT plus double buffering avoids flicker, and ResizeRedraw
			// repaints on every size change.
			this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
			
			Dock		= DockStyle.Fill;
			// Created after InitializeComponent and never replaced afterwards; ActivatePage and
			// SelectedIndex both read it.
			pages		= new TreePagesViewCollection(this);
		}

		/// <summary>
		/// Setting the width re-selects the current page so that its bounds are recomputed from the
		/// new tree width. This raises BeforeSwitchPages with equal old and new indices, and it
		/// does nothing when SelectedIndex is out of range.
		/// </summary>
		[Description("Gets or sets the width of the TreeView control."), Category("Wizard")]
		public int TreeViewWidth
		{
			get
			{
				return this.tv.Width;
			}
			set
			{
				this.tv.Width = value;
				try
				{
					SelectPage(this.SelectedIndex);
				}
				catch
				{
				}
			}
		}
		
		/// <summary>
		/// Serialized as content so the designer writes out the nodes; each node's Tag is expected
		/// to be convertible to a page index.
		/// </summary>
		[Category("Wizard"), Description("Gets the collection of tree nodes that are assigned to the TreeView Control.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public System.Windows.Forms.TreeNodeCollection Nodes
		{
			get
			{
				return this.tv.Nodes;
			}
		}

		/// <summary>
		/// Redeclared only to attach DefaultValue(Fill), which matches the value set in the
		/// constructor.
		/// </summary>
		[Category("Layout"), DefaultValue(DockStyle.Fill), Description("Gets or sets which edge of the parent container a control is docked to.")]
		new public DockStyle Dock
		{
			get
			{
				return base.Dock;
			}
			set
			{
				base.Dock	= value;
			}
		}

		[Category("Wizard"), Description("Gets the collection of wizard pages in this tab control."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TreePagesViewCollection Pages
		{
			get
			{
				return pages;
			}
		}

		/// <summary>
		/// Activates the page directly, with no switch events; a page that is not in Pages is
		/// ignored.
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public WizardPage SelectedPage
		{
			get
			{
				return selectedPage;
			}
			set
			{
				ActivatePage(value);
			}
		}

		/// <summary>
		/// With pages present, -1 passes the range check and is then ignored by ActivatePage; with
		/// 3 pages, a value of 3 throws and the message reads "between 0 and 2".
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal int SelectedIndex
		{
			get
			{
				return pages.IndexOf(selectedPage);
			}
			set
			{
				// With no pages, any value is accepted and nothing happens.
				if (pages.Count == 0)
				{
					ActivatePage(-1);
				}
				else if (value < -1 || value >= pages.Count)
				{
					throw new ArgumentOutOfRangeException("SelectedIndex", value, "The page index must be between 0 and " 
						+ Convert.ToString(pages.Count -1));
				}
				else
				{
					ActivatePage(value);
				}
			}
		}
		
		/// <summary>
		/// Repaints only when the reference actually changes.
		/// </summary>
		[DefaultValue((string)null), Category("Wizard"), Description("Gets or sets the image displayed on the header of the standard pages.")]
		public Image HeaderImage
		{
			get
			{
				return headerImage;
			}
			set
			{
				if (headerImage != value)
				{
					headerImage		= value;
					Invalidate();
				}
			}
		}

		[DefaultValue((string)null), Category("Wizard"), Description("Gets or sets the image displayed on the welcome and finish pages.")]
		public Image WelcomeImage
		{
			get
			{
				return welcomeImage;
			}
			set
			{
				if (welcomeImage != value)
				{
					welcomeImage	= value;
					Invalidate();
				}
			}
		}


		/// <summary>
		/// Falls back to the control's own Font while unset.
		/// </summary>
		[Category("Appearance"), Description("Gets or sets the font used to display the description of a standard page.")]
		public Font HeaderFont 
		{
			get
			{
				if (headerFont == null)
				{
					return Font;
				}
				else
				{
					return headerFont;
				}
			}
			set
			{
				if (headerFont != value)
				{
					headerFont	= value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Following the designer's ShouldSerialize naming rule, the property is persisted only
		/// when set explicitly, so the fallback font is never written out.
		/// </summary>
		protected bool ShouldSerializeHeaderFont()
		{
			return (headerFont != null);
		}


		/// <summary>
		/// While unset, each get builds a new font 2 points larger and bold, so an 8.25 pt Font
		/// gives 10.25 pt bold.
		/// </summary>
		[Category("Appearance"), Description("Gets or sets the font used to display the title of a standard page.")]
		public Font HeaderTitleFont 
		{
			get
			{
				if (headerTitleFont == null)
				{
					return new Font(Font.FontFamily, Font.Size + 2, System.Drawing.FontStyle.Bold);
				}
				else
				{
					return headerTitleFont;
				}
			}
			set
			{
				if (headerTitleFont != value)
				{
					headerTitleFont	= value;
					Invalidate();
				}
			}
		}

		protected bool ShouldSerializeHeaderTitleFont()
		{
			return (headerTitleFont != null);
		}


		[Category("Appearance"), Description("Gets or sets the font used to display the description of a welcome of finish page.")]
		public Font WelcomeFont 
		{
			get
			{
				if (welcomeFont == null)
				{
					return Font;
				}
				else
				{
					return welcomeFont;
				}
			}
			set
			{
				if (welcomeFont != value)
				{
					welcomeFont	= value;
					Invalidate();
				}
			}
		}

		protected bool ShouldSerializeWelcomeFont()
		{
			return (welcomeFont != null);
		}

		[Category("Appearance"), Description("Gets or sets the font used to display the title of a welcome of finish page.")]
		public Font WelcomeTitleFont 
		{
			get
			{
				if (welcomeTitleFont == null)
				{
					// Same scheme with 10 extra points: 8.25 pt becomes 18.25 pt bold.
					return new Font(Font.FontFamily, Font.Size + 10, System.Drawing.FontStyle.Bold);
				}
				else
				{
					return welcomeTitleFont;
				}
			}
			set
			{
				if (welcomeTitleFont != value)
				{
					welcomeTitleFont	= value;
					Invalidate();
				}
			}
		}


		protected bool ShouldSerializeWelcomeTitleFont()
		{
			return (welcomeTitleFont != null);
		}


		/// <summary>
		/// Passes straight through to the button; ActivatePage overwrites the Next and Back enabled
		/// states on every switch.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool NextEnabled
		{
			get
			{
				return buttonNext.Enabled;
			}
			set
			{
				buttonNext.Enabled = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool BackEnabled
		{
			get
			{
				return buttonBack.Enabled;
			}
			set
			{
				buttonBack.Enabled = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool CancelEnabled
		{
			get
			{
				return buttonCancel.Enabled;
			}
			set
			{
				buttonCancel.Enabled = value;
			}
		}

		/// <summary>
		/// The Help button starts hidden, and this is its only switch.
		/// </summary>
		[DefaultValue(false), Category("Behavior"), Description("Gets or sets the visible state of the help button. ")]
		public bool HelpVisible
		{
			get
			{
				return buttonHelp.Visible;
			}
			set
			{
				buttonHelp.Visible = value;
			}
		}



		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public string NextText
		{
			get
			{
				return buttonNext.Text;
			}
			set
			{
				buttonNext.Text	= value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public string BackText
		{
			get
			{
				return buttonBack.Text;
			}
			set
			{
				buttonBack.Text	= value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public string CancelText
		{
			get
			{
				return buttonCancel.Text;
			}
			set
			{
				buttonCancel.Text	= value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public string HelpText
		{
			get
			{
				return buttonHelp.Text;
			}
			set
			{
				buttonHelp.Text	= value;
			}
		}

		/// <summary>
		/// Makes Enter press Next on whatever form ends up containing the control.
		/// </summary>
		private void Wizard_ParentChanged(object sender, System.EventArgs e)
		{
			if (ParentForm != null)
			{
				ParentForm.AcceptButton	= buttonNext;
			}
		}

		/// <summary>
		/// Indices outside 0..Count-1 are ignored without events; the current index is accepted and
		/// raises both events again.
		/// </summary>
		public void SelectPage(int pageNum)
		{
			if (pageNum >= 0 && pageNum <= pages.Count - 1)
			{
				OnBeforeSwitchPages(new BeforeSwitchPagesEventArgs(SelectedIndex, pageNum));
			}
		}

		/// <summary>
		/// On the last page (index 2 of 3), Next only disables its button instead of switching.
		/// </summary>
		public void Next()
		{
			if (SelectedIndex == pages.Count - 1)
			{
				buttonNext.Enabled	= false;
			}
			else
			{
				OnBeforeSwitchPages(new BeforeSwitchPagesEventArgs(SelectedIndex, SelectedIndex + 1));
			}
		}

		/// <summary>
		/// On the first page, Back only disables its button.
		/// </summary>
		public void Back()
		{
			if (SelectedIndex == 0)
			{
				buttonBack.Enabled	= false;
			}
			else
			{
				OnBeforeSwitchPages(new BeforeSwitchPagesEventArgs(SelectedIndex, SelectedIndex - 1));
			}
		}

		/// <summary>
		/// Out-of-range indices, including -1, return without touching the current page.
		/// </summary>
		private void ActivatePage(int index)
		{
			if (index < 0 || index >= pages.Count)
			{
				return;
			}
			ActivatePage(pages[index]);
		}

		/// <summary>
		/// Shows the page and lays it out, sets the Cancel/Finish role, focuses the page and
		/// recomputes Back and Next; a page that is not in Pages is ignored.
		/// </summary>
		private void ActivatePage(WizardPage page)
		{
			if (!pages.Contains(page))
			{
				return;
			}
			// The previous page is hidden, not removed, so its control state survives a later
			// return to it.
			if (selectedPage != null)
			{
				selectedPage.Visible	= false;
			}
			selectedPage = page;
			if (selectedPage != null)
			{
				selectedPage.Parent	= this;
				if (!Contains(selectedPage))
				{
					Container.Add(selectedPage);
				}
				// buttonCancel_Click picks OnFinish or OnCancel from DialogResult, so the text and
				// DialogResult have to change together.
				if (selectedPage.Style == WizardPageStyle.Finish)
				{
					buttonCancel.Text		= "Finish";
					buttonCancel.DialogResult	= DialogResult.OK;
				}
				else
				{
					buttonCancel.Text		= "Cancel";
					buttonCancel.DialogResult	= DialogResult.Cancel;
				}
				// The page fills the space right of the tree: with a 592x376 control and a
				// 176-wide tree, it sits at (176,0) and is 416x376.
				selectedPage.SetBounds(tv.Width, 0, Width - this.tv.Width, Height);
				selectedPage.Visible	= true;
				selectedPage.BringToFront();
				FocusFirstTabIndex(selectedPage);
			}
			// Back is enabled only after the first page and Next only before the last; with 3
			// pages and index 1, both are enabled.
			if (SelectedIndex > 0)
			{
				buttonBack.Enabled = true;
			}
			else
			{
				buttonBack.Enabled = false;
			}
			if (SelectedIndex < pages.Count - 1)
			{
				buttonNext.Enabled = true;
			}
			else
			{
				buttonNext.Enabled = false;

			}

			if (selectedPage != null)
			{
				selectedPage.Invalidate();
			}
			else
			{
				this.Invalidate();
			}
		}

		/// <summary>
		/// Picks the focusable direct child with the lowest TabIndex; on a tie the earlier one in
		/// Controls wins because the comparison is strict. Nested controls are not searched, and
		/// the container itself gets focus when no child can take it.
		/// </summary>
		private void FocusFirstTabIndex(System.Windows.Forms.Control container)
		{
			System.Windows.Forms.Control	candidate	= null;

			foreach (System.Windows.Forms.Control ctrl in container.Controls)
			{
				if (ctrl.CanFocus && (candidate == null || ctrl.TabIndex < candidate.TabIndex))
				{
					candidate	= ctrl;
				}
			}

			if (candidate != null)
			{
				candidate.Focus();
			}
			else
			{
				container.Focus();
			}
		}

		/// <summary>
		/// Handlers can cancel or redirect the switch; ActivatePage range-checks e.NewIndex, and
		/// AfterSwitchPages is raised even when that index activated nothing.
		/// </summary>
		protected virtual void OnBeforeSwitchPages(BeforeSwitchPagesEventArgs e)
		{
			if (beforeSwitchPagesHandler != null)
			{
				beforeSwitchPagesHandler(this, e);
			}
			if (e.Cancel)
			{
				return;
			}
			ActivatePage(e.NewIndex);
			OnAfterSwitchPages(e);
		}

		protected virtual void OnAfterSwitchPages(AfterSwitchPagesEventArgs e)
		{
			if (afterSwitchPagesHandler != null)
			{
				afterSwitchPagesHandler(this, e);
			}
		}

		protected virtual void OnCancel(CancelEventArgs e)
		{
			if (cancelHandler != null)
			{
				cancelHandler(this, e);
			}
			if (e.Cancel)
			{
				// By the time Click runs, the button has already given the form its DialogResult;
				// resetting it to None keeps a modal form open.
				ParentForm.DialogResult = DialogResult.None;
			}
			else
			{
				ParentForm.Close();
			}
		}

		protected virtual void OnFinish(FinishEventArgs e)
		{
			if (finishHandler != null)
			{
				finishHandler(this, e);
			}
			// As in OnCancel, DialogResult.None keeps the form open although the button carries
			// DialogResult.OK.
			if (e.Cancel)
			{
				ParentForm.DialogResult = DialogResult.None;
			}
			else
			{
				ParentForm.Close();
			}
			

		}

		protected virtual void OnHelp(EventArgs e)
		{
			if (helpHandler != null)
			{
				helpHandler(this, e);
			}
		}

		/// <summary>
		/// Shows the first page when there is one; the AcceptButton is set only at run time and
		/// only when the direct parent is a Form.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (pages.Count > 0)
			{
				ActivatePage(0);
			}
			if (!DesignMode)
			if (Parent is System.Windows.Forms.Form)
			{
				Form	form	= (Form)Parent;
				form.AcceptButton	= buttonNext;
			}
		}

		/// <summary>
		/// Keeps the tree at full height and re-lays out the page; nothing is resized while no page
		/// is selected.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (selectedPage != null)
			{

				this.tv.Height = this.Height;
				selectedPage.SetBounds(tv.Width, 0, Width - this.tv.Width, Height);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
		}

		/// <summary>
		/// Controls other than pages and the three buttons are moved into the selected page, since
		/// a control can have only one parent. For those controls the base handler is skipped, so
		/// ControlAdded is raised only for pages and the three buttons.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			if (!(e.Control is WizardPage) && e.Control != buttonCancel && e.Control != buttonNext && e.Control != buttonBack)
			{
				if (selectedPage != null)
				{
					selectedPage.Controls.Add(e.Control);
				}
			}
			else
			{
				base.OnControlAdded (e);
			}
		}

		/// <summary>
		/// The accessors are Synchronized, so adding and removing handlers lock the instance.
		/// </summary>
		[
		Description("Occurs before the wizard pages are switched, giving the user a chance to validate."),
		Category("Wizard")
		]
		public event BeforeSwitchPagesEventHandler BeforeSwitchPages
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				beforeSwitchPagesHandler	+= value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				beforeSwitchPagesHandler	-= value;
			}
		}
		[
		Description("Occurs after the wizard pages are switched, giving the user a chance to setup the new page."),
		Category("Wizard")
		]
		public event AfterSwitchPagesEventHandler AfterSwitchPages
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				afterSwitchPagesHandler	+= value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				afterSwitchPagesHandler	-= value;
			}
		}

		[
		Category("Wizard"),
		Description("Occurs when wizard is canceled, giving the user a chance to validate.")
		]
		public event CancelEventHandler Cancel
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				cancelHandler	+= value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				cancelHandler	-= value;
			}
		}

		[
		Category("Wizard"),
		Description("Occurs when wizard is finished, giving the user a chance to do extra stuff.")
		]
		public event FinishEventHandler Finish
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				finishHandler	+= value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				finishHandler	-= value;
			}
		}

		[
		Category("Wizard"),
		Description("Occurs when the user clicks the help button.")
		]
		public event EventHandler Help
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				helpHandler	+= value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				helpHandler	-= value;
			}
		}



		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			Next();
		}

		private void buttonBack_Click(object sender, System.EventArgs e)
		{
			Back();
		}

		/// <summary>
		/// DialogResult, which ActivatePage sets from the page style, decides whether this click
		/// means Finish or Cancel.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			if (buttonCancel.DialogResult == DialogResult.Cancel)
			{
				OnCancel(new CancelEventArgs());
			}
			else
			{
				if (buttonCancel.DialogResult == DialogResult.OK)
				{
					OnFinish(new FinishEventArgs());
				}
			}
		}

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			OnHelp(EventArgs.Empty);	
		}

		private void tv_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			try
			{
				// Tag is read as a page index; Convert.ToInt32 turns a null Tag into 0, and a
				// non-numeric Tag is ignored. SelectPage raises the switch events, as Next does.
				this.SelectPage(Convert.ToInt32(tv.SelectedNode.Tag));

			}
			catch
			{
			}
		}

		/// <summary>
		/// Only the components container is released here; child controls are disposed by the base
		/// call.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing && components != null){
				components.Dispose();
			}
			base.Dispose (disposing);
		}

		#region Designer Code
		/// <summary>
		/// The Next, Back, Cancel and Help buttons all start hidden; the tree is 176 pixels wide at
		/// (0,0), anchored to the top, bottom and left, inside a 592x376 control.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonNext = new System.Windows.Forms.Button();
			this.buttonBack = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.tv = new System.Windows.Forms.TreeView();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(508, 344);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 8;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Visible = false;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonNext
			// 
			this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonNext.Location = new System.Drawing.Point(424, 344);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(75, 23);
			this.buttonNext.TabIndex = 7;
			this.buttonNext.Text = "&Next >";
			this.buttonNext.Visible = false;
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// buttonBack
			// 
			this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonBack.Location = new System.Drawing.Point(348, 344);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Size = new System.Drawing.Size(75, 23);
			this.buttonBack.TabIndex = 6;
			this.buttonBack.Text = "< &Back";
			this.buttonBack.Visible = false;
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonHelp.Location = new System.Drawing.Point(308, 344);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(34, 23);
			this.buttonHelp.TabIndex = 9;
			this.buttonHelp.Text = "&Help";
			this.buttonHelp.Visible = false;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// tv
			// 
			this.tv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)));
			this.tv.Location = new System.Drawing.Point(0, 0);
			this.tv.Name = "tv";
			this.tv.Size = new System.Drawing.Size(176, 376);
			this.tv.TabIndex = 10;
			this.tv.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_AfterSelect);
			// 
			// TreePages
			// 
			this.Controls.Add(this.tv);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.buttonBack);
			this.Name = "TreePages";
			this.Size = new System.Drawing.Size(592, 376);
			this.ParentChanged += new System.EventHandler(this.Wizard_ParentChanged);
			this.ResumeLayout(false);

		}
        #endregion
    }
}
