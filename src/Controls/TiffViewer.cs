/*
 * Shows one page of a multi-page image as a thumbnail in a picture box, with four buttons that
 * step through the pages. Setting Image calls InitImageInfo, which reads the frame dimension and
 * page count, resets the page to 0 and sets which buttons are enabled. Each click handler moves
 * _CurrentPage, updates the back and forward buttons, selects that frame on img and swaps in a new
 * thumbnail. The handlers rely on img and frameDimension having been set through a non-null Image
 * first.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;

namespace caldeLor.Controls
{
	/// <summary>
	/// This is an image control to view a TIFF image.
	/// </summary>
	public class TiffViewer : System.Windows.Forms.UserControl
	{
		#region " Internal Variables "

		//Total Page Count of the image displayed
		private int  _PageCount;

		//Current page being viewed
		private int _CurrentPage;

		//image object itself
		private System.Drawing.Image img;

		//to store the image's frame dimension, along which its pages are counted
		private System.Drawing.Imaging.FrameDimension frameDimension;

		#endregion " Internal Variables"

		#region " Controls "

		internal System.Windows.Forms.Button btnPrev;
		private System.Windows.Forms.ImageList imageList1;
		internal System.Windows.Forms.Button btnFirst;
		internal System.Windows.Forms.Button btnNext;
		internal System.Windows.Forms.Button btnLast;
		internal System.Windows.Forms.PictureBox pbox;

		#endregion " Controls "
		
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// to view the tiff image control
		/// </summary>
		public TiffViewer()
		{
			// Builds the buttons disabled, so no handler can run before an image is assigned.
			InitializeComponent();
		}

		#region " Properties " 

		/// <summary>
		/// Image object to set or retrieve
		/// </summary>
		public System.Drawing.Image Image
		{
			get
			{
				return img;
			}
			set
			{
				img = value;
				if(img != null)
				{
					pbox.BorderStyle = BorderStyle.FixedSingle;
					// The thumbnail is rendered at the box's current pixel size, and StretchImage
					// scales it when the anchored box is resized later.
					pbox.Image = img.GetThumbnailImage(pbox.Width,pbox.Height,null,IntPtr.Zero);
					InitImageInfo();
				}
				else 
				{
					if(pbox.Image != null) pbox.Image = null;
					pbox.BorderStyle = BorderStyle.None;
					// Disabling every button keeps the click handlers from touching a null img.
					Buttons(false);
				}
			}
		}

		/// <summary>
		/// Total Pages in the tiff image
		/// </summary>
		public int PageCount
		{
			get
			{
				return _PageCount;
			}
		}

		/// <summary>
		/// Current page being viewed
		/// </summary>
		public int CurrentPage
		{
			get
			{
				return _CurrentPage;
			}
		}

		#endregion " Properties"

		#region " Page Navigation "

		private void btnFirst_Click(object sender, System.EventArgs e)
		{
			_CurrentPage = 0;
			backButtons(false);
			// With a single page there is nothing ahead, so the forward buttons stay disabled.
			if(_PageCount > 1) forwardButtons(true);
			img.SelectActiveFrame(frameDimension,_CurrentPage);
			// The last page's thumbnail is disposed once the new one is shown.
			System.Drawing.Image old = pbox.Image;
            pbox.Image = img.GetThumbnailImage(pbox.Width, pbox.Height, null, IntPtr.Zero);
			old.Dispose();
		}

		private void btnPrev_Click(object sender, System.EventArgs e)
		{
			// The guard keeps the page at 0 or above. For example, with 3 pages on page 1, Prev
			// moves to page 0 and disables First and Prev.
			if(_CurrentPage > 0) _CurrentPage --;
			if(_CurrentPage == 0) backButtons(false);
			if(_PageCount > 1) forwardButtons(true);
			img.SelectActiveFrame(frameDimension,_CurrentPage);
			System.Drawing.Image old = pbox.Image;
            pbox.Image = img.GetThumbnailImage(pbox.Width, pbox.Height, null, IntPtr.Zero);
			old.Dispose();
		}

		private void btnNext_Click(object sender, System.EventArgs e)
		{
			// With 3 pages on page 1, Next moves to page 2, which equals _PageCount-1, so Next and
			// Last are disabled.
			if(_CurrentPage < _PageCount-1) _CurrentPage ++;
			if(_CurrentPage == _PageCount-1) forwardButtons(false);
			backButtons(true);
			img.SelectActiveFrame(frameDimension,_CurrentPage);
			System.Drawing.Image old = pbox.Image;
            pbox.Image = img.GetThumbnailImage(pbox.Width, pbox.Height, null, IntPtr.Zero);
			old.Dispose();
		}

		private void btnLast_Click(object sender, System.EventArgs e)
		{
			// The last page index is one less than the count.
			_CurrentPage = _PageCount-1;
			backButtons(true);
			forwardButtons(false);
			img.SelectActiveFrame(frameDimension,_CurrentPage);
			System.Drawing.Image old = pbox.Image;
            pbox.Image = img.GetThumbnailImage(pbox.Width, pbox.Height, null, IntPtr.Zero);
			old.Dispose();
		}

		#endregion " Page Navigation "

		#region " Support Procedures " 
		private void InitImageInfo()
		{
			if(img != null)
			{
				// Pages are counted along the first frame dimension the image lists.
				frameDimension = new System.Drawing.Imaging.FrameDimension(img.FrameDimensionsList[0]);
				_PageCount = img.GetFrameCount(frameDimension);
				_CurrentPage = 0;
				Buttons(false);
				// A one-page image leaves all four buttons disabled.
				if(_PageCount > 1)
				{
					forwardButtons(true);		
				}
			}
		}

		private void Buttons(bool enable)
		{
			btnFirst.Enabled = enable;
			btnPrev.Enabled = enable;
			btnNext.Enabled = enable;
			btnLast.Enabled = enable;
		}

		private void backButtons(bool enable)
		{
			btnFirst.Enabled = enable;
			btnPrev.Enabled = enable;
		}

		private void forwardButtons(bool enable)
		{
			btnNext.Enabled = enable;
			btnLast.Enabled = enable;
		}

		#endregion " Support Procedures " 

		#region " UI Handlers " 

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components owns imageList1, so disposing it releases the button bitmaps.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// The button images come from imageList1 by index, and each button's Click event is wired
		/// to its handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TiffViewer));
			this.btnPrev = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.btnFirst = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnLast = new System.Windows.Forms.Button();
			this.pbox = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pbox)).BeginInit();
			this.SuspendLayout();
			// 
			// btnPrev
			// 
			this.btnPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnPrev.Enabled = false;
			this.btnPrev.ImageIndex = 3;
			this.btnPrev.ImageList = this.imageList1;
			this.btnPrev.Location = new System.Drawing.Point(36, 210);
			this.btnPrev.Name = "btnPrev";
			this.btnPrev.Size = new System.Drawing.Size(27, 23);
			this.btnPrev.TabIndex = 27;
			this.btnPrev.UseVisualStyleBackColor = true;
			this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.White;
			this.imageList1.Images.SetKeyName(0, "first.bmp");
			this.imageList1.Images.SetKeyName(1, "last.bmp");
			this.imageList1.Images.SetKeyName(2, "next.bmp");
			this.imageList1.Images.SetKeyName(3, "prev.bmp");
			// 
			// btnFirst
			// 
			this.btnFirst.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnFirst.Enabled = false;
			this.btnFirst.ImageIndex = 0;
			this.btnFirst.ImageList = this.imageList1;
			this.btnFirst.Location = new System.Drawing.Point(3, 210);
			this.btnFirst.Name = "btnFirst";
			this.btnFirst.Size = new System.Drawing.Size(27, 23);
			this.btnFirst.TabIndex = 25;
			this.btnFirst.UseVisualStyleBackColor = true;
			this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
			// 
			// btnNext
			// 
			this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNext.Enabled = false;
			this.btnNext.ImageIndex = 2;
			this.btnNext.ImageList = this.imageList1;
			this.btnNext.Location = new System.Drawing.Point(102, 210);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(27, 23);
			this.btnNext.TabIndex = 26;
			this.btnNext.UseVisualStyleBackColor = true;
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnLast
			// 
			this.btnLast.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnLast.Enabled = false;
			this.btnLast.ImageIndex = 1;
			this.btnLast.ImageList = this.imageList1;
			this.btnLast.Location = new System.Drawing.Point(135, 210);
			this.btnLast.Name = "btnLast";
			this.btnLast.Size = new System.Drawing.Size(27, 23);
			this.btnLast.TabIndex = 28;
			this.btnLast.UseVisualStyleBackColor = true;
			this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
			// 
			// pbox
			// 
			this.pbox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.pbox.Location = new System.Drawing.Point(3, 3);
			this.pbox.Name = "pbox";
			this.pbox.Size = new System.Drawing.Size(159, 201);
			this.pbox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbox.TabIndex = 24;
			this.pbox.TabStop = false;
			// 
			// TiffViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnPrev);
			this.Controls.Add(this.btnFirst);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.btnLast);
			this.Controls.Add(this.pbox);
			this.Name = "TiffViewer";
			this.Size = new System.Drawing.Size(165, 236);
			((System.ComponentModel.ISupportInitialize)(this.pbox)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion " UI Handlers "
	}
}
