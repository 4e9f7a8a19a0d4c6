using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace caldeLor.Controls
{
	/// <summary>
	/// A standard page has a header strip; welcome and finish pages have an image down their left
	/// side. A Finish page turns the TreePages cancel button into Finish.
	/// </summary>
	public enum WizardPageStyle
	{
		Standard,
		Welcome,
		Finish
	}

	/// <summary>
	/// One page of a TreePages. It paints its title and description with the images and fonts of
	/// the TreePages that holds it.
	/// </summary>
	public class WizardPage : System.Windows.Forms.Panel
	{
		private const	int				HEADER_AREA_HEIGHT	= 64;
		private const	int				TEXT_INDENT			= 8;
		private	WizardPageStyle			style				= WizardPageStyle.Standard;
		private	string					title				= String.Empty;
		private	string					description			= String.Empty;

		public WizardPage()
		{
			this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
		}

		[DefaultValue(WizardPageStyle.Standard), Category("Wizard"), Description("Gets or sets the style of the wizard page.")]
		public WizardPageStyle Style
		{
			get
			{
				return style;
			}
			set
			{
				style	= value;
				Invalidate();
			}
		}

		[DefaultValue(""), Category("Wizard"), Description("Gets or sets the title of the wizard page.")]
		public string Title
		{
			get
			{
				return title;
			}
			set
			{
				title	= value;
				Invalidate();
			}
		}

		[DefaultValue(""), Category("Wizard"), Description("Gets or sets the description of the wizard page.")]
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description	= value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			TreePages	wizard	= Parent as TreePages;
			if (wizard == null)
			{
				return;
			}
			Graphics	g		= e.Graphics;
			if (style == WizardPageStyle.Standard)
			{
				// The header strip runs along the top, with the header image at its right.
				int	textWidth	= Width;
				g.FillRectangle(SystemBrushes.Window, 0, 0, Width, HEADER_AREA_HEIGHT);
				if (wizard.HeaderImage != null)
				{
					Image	image	= wizard.HeaderImage;
					textWidth	-= image.Width;
					g.DrawImage(image, textWidth, (HEADER_AREA_HEIGHT - image.Height) / 2, image.Width, image.Height);
				}
				DrawText(g, wizard.HeaderTitleFont, wizard.HeaderFont, new Rectangle(0, 0, textWidth, HEADER_AREA_HEIGHT));
				g.DrawLine(SystemPens.ControlDark, 0, HEADER_AREA_HEIGHT - 1, Width, HEADER_AREA_HEIGHT - 1);
			}
			else
			{
				// Welcome and finish pages have the welcome image down their left side.
				int	imageWidth	= 0;
				if (wizard.WelcomeImage != null)
				{
					imageWidth	= wizard.WelcomeImage.Width;
					g.DrawImage(wizard.WelcomeImage, 0, 0, imageWidth, Height);
				}
				DrawText(g, wizard.WelcomeTitleFont, wizard.WelcomeFont, new Rectangle(imageWidth, 0, Width - imageWidth, Height));
			}
		}

		/// <summary>
		/// Draws the title at the top of the area and the description below it.
		/// </summary>
		private void DrawText(Graphics g, Font titleFont, Font descriptionFont, Rectangle area)
		{
			area.Inflate(-TEXT_INDENT, -TEXT_INDENT);
			g.DrawString(title, titleFont, SystemBrushes.WindowText, area);
			int	titleHeight	= titleFont.Height + TEXT_INDENT / 2;
			area.Y		+= titleHeight;
			area.Height	-= titleHeight;
			g.DrawString(description, descriptionFont, SystemBrushes.WindowText, area);
		}
	}
}
