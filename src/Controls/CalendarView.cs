using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace caldeLor.Controls
{
    /// <summary>
    /// Day grid of 48 half-hour rows per day column, from 00:00 to 24:00. Appts.Appointments is
    /// indexed [day column, row], where row = hour * 2, plus 1 for the half hour; 16:30 is row 33.
    /// </summary>
    public class CalendarView : Control
    {
        #region Members

        private VScrollBar scrollbar = null;
		private ApptList m_Appointments;

        private int m_DayStart = 8;
        private int m_DayEnd = 18;
        private bool m_ExcludeSaturday = false;
        private bool m_ExcludeSunday = false;
        private int m_DaysToShow = 1;

        private bool m_boxSelected = false;

        /// <summary>
        /// Subtracted from the scrollbar Maximum in SetScrollbarMaxMin, so a larger offset stops
        /// scrolling earlier.
        /// </summary>
        private int m_scrollMaxOffset = 192;

        private int m_halfHourHeight = 18;
        private int m_HourLabelWidth = 40;
        private int m_HourLabelIndent = 2;
        private int m_HeaderHeight = 0;
        private int m_FieldIndent = 5;

        private Font m_hourFont = null;
        private Font m_minuteFont = null;

        private Point m_Coordinates;

		#endregion

        #region Properties

		public Appt SelectedAppt
		{
            get
            {
                return m_Appointments.SelectedAppt;
            }
			set
			{
				m_Appointments.SelectedAppt = value;
			}
		}

        [DefaultValue(8)]
        public int DayStart
        {
            get { return m_DayStart; }
            // Values outside 0..23 are dropped silently. A new start hour only moves the view the
            // next time SetScrollbarMaxMin runs.
            set 
            {
                // Make sure day start is between midnight and 11pm.
                if (value <= 23 && value >= 0)
                    m_DayStart = value;
            }
        }

        [DefaultValue(18)]
        public int DayEnd
        {
            get { return m_DayEnd; }
            // Compared with the current DayStart, so when moving both later, set DayStart first.
            set 
            {
                // Make sure day end is after start day and no later than 11pm.
                if (value > m_DayStart && value <= 23 && value >= 0)
                    m_DayEnd = value;
            }
        }

        [DefaultValue(false)]
        public bool ExcludeSaturday
        {
            get { return m_ExcludeSaturday; }
            set 
            {
                m_ExcludeSaturday = value;
                Invalidate();
            }
        }

        [DefaultValue(false)]
        public bool ExcludeSunday
        {
            get { return m_ExcludeSunday; }
            set 
            {
                m_ExcludeSunday = value;
                Invalidate();
            }
        }

        [DefaultValue(1)]
        public int DaysToShow
        {
			get { return m_DaysToShow; }
            // Must be at least 1, since column widths divide by it. Any change replaces the
            // appointment list, and the selection goes with it.
            set 
            {
                m_DaysToShow = value;
				NumOfDaysChanged();

                // Invoke repaint.
                Invalidate();
            }
        }

        public ApptList Appts
        {
            get { return m_Appointments; }
            // A list assigned here must hold at least DaysToShow by 48 entries, because drawing
            // and clearing index it that far. No repaint follows.
            set { m_Appointments = value; }
        }

        [DefaultValue(192)]
        public int ScrollMaxOffset
        {
            get { return m_scrollMaxOffset; }
            set
            {
                m_scrollMaxOffset = value;
                SetScrollbarMaxMin();
            }
        }

        [DefaultValue(18)]
        public int HalfHourHeight
        {
            get { return m_halfHourHeight; }
            // The scrollbar's SmallChange and LargeChange are taken from this value in the
            // constructor and do not follow later changes.
            set { m_halfHourHeight = value; }
        }

        [DefaultValue(40)]
        public int HourLabelWidth
        {
            get { return m_HourLabelWidth; }
            set { m_HourLabelWidth = value; }
        }

        [DefaultValue(0)]
        public int HeaderHeight
        {
            get { return m_HeaderHeight; }
            set { m_HeaderHeight = value; }
        }

        #endregion

        #region Readonly properties
        /// <summary>
        /// Gets the base font for the control.
        /// </summary>
        public virtual Font BaseFont
        {
            get
            {
                return Control.DefaultFont;
            }
        }

        /// <summary>
        /// Gets the font used to draw hours in calendar.
        /// </summary>
        public virtual Font HourFont
        {
            get
            {
                if (m_hourFont == null)
                {
                    // Created once on first use from BaseFont's family; later changes to BaseFont
                    // do not reach it.
                    m_hourFont = new Font(this.BaseFont.FontFamily, 14, FontStyle.Regular);
                }

                return m_hourFont;
            }
        }

        /// <summary>
        /// Gets the font used to draw minutes in calendar.
        /// </summary>
        public virtual Font MinuteFont
        {
            get
            {
                if (m_minuteFont == null)
                {
                    m_minuteFont = new Font(this.BaseFont.FontFamily, 8, FontStyle.Regular);

                }

                return m_minuteFont;
            }
        }

        /// <summary>
        /// Column and row of the last click inside the grid; mouse movement does not update it.
        /// </summary>
        public Point OverCoordinates
        {
            get { return m_Coordinates; }
        }
        #endregion

        #region Constructor
        public CalendarView()
        {
            // Double buffering keeps the full repaint from flickering while scrolling; Selectable
            // lets the control take focus and so receive wheel events.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, true);

            // Setup scrollbar
            scrollbar = new VScrollBar();
            scrollbar.SmallChange = HalfHourHeight;
            scrollbar.LargeChange = HalfHourHeight * 2;
            scrollbar.Dock = DockStyle.Right;
            scrollbar.Scroll += new ScrollEventHandler(scrollbar_Scroll);
            SetScrollbarMaxMin();
            Controls.Add(scrollbar);


            // Setup mouse stuff
            MouseDown += new MouseEventHandler(CalendarView_MouseDown);
            LostFocus += new EventHandler(CalendarView_LostFocus);
            MouseWheel += new MouseEventHandler(CalendarView_MouseWheel);
            MouseMove += new MouseEventHandler(CalendarView_MouseMove);

			// Initialize list of appointments with 48 half-hour rows per day shown.
            Appts = new ApptList(DaysToShow, 48);
        }

        private void CalendarView_MouseMove(object sender, MouseEventArgs e)
        {
            // Wheel events go to the focused control, so hovering takes focus and the wheel
            // scrolls without a click first.
            Focus();
        }

        private void CalendarView_MouseWheel(object sender, MouseEventArgs e)
        {
            // Scroll up.
            if (e.Delta > 0)
            {
                // Each notch moves one row, whatever the size of Delta. The guards keep Value
                // within 0..Maximum, so at Value 10 with rows of 18, scrolling up does nothing.
                if(scrollbar.Value >= this.HalfHourHeight)
					scrollbar.Value -= this.HalfHourHeight;
            }
            // Scroll down.
            else
            {
                if(scrollbar.Value <= scrollbar.Maximum - this.HalfHourHeight)
					scrollbar.Value += this.HalfHourHeight;
            }

            Invalidate();
        }

        private void CalendarView_LostFocus(object sender, EventArgs e)
        {
        }

        private void CalendarView_MouseDown(object sender, MouseEventArgs e)
        {
            // Create visible area.
			Rectangle rect = new Rectangle(HourLabelWidth, HeaderHeight, Width - scrollbar.Width,
                                            Height);

            // If the mouse was clicked inside the visible area,
            // calculate where the box should go and redraw!
            // Clicks past 24:00 or right of the last column hit no cell.
            Point coordinates = this.GetCoordinate(e.X, e.Y);
            if (rect.Contains(e.X, e.Y) && coordinates.X <= Appts.Appointments.GetUpperBound(0)
                && coordinates.Y <= Appts.Appointments.GetUpperBound(1))
            {
                m_boxSelected = true;
                // The clicked cell becomes both the highlighted box and the selected appointment.
                m_Coordinates = coordinates;
                Appts.SelectedAppt = Appts.Appointments[m_Coordinates.X, m_Coordinates.Y];
                Invalidate();
            }
        }

        /// <summary>
        /// Maps client pixels to (day column, row). Each column is (Width - scrollbar width -
        /// HourLabelWidth) / DaysToShow wide, as drawn, and rows are counted from the scrolled
        /// content top. With Width 457, a scrollbar 17 wide, label width 40 and 2 days, x 250
        /// gives column 1. With y 50, scroll 288, header 0 and rows of 18, the sum is 338, so row
        /// 18, which is 09:00.
        /// </summary>
        private Point GetCoordinate(int x, int y)
        {
            int columnWidth = (Width - scrollbar.Width - this.HourLabelWidth) / m_DaysToShow;

            int column = 0;
            int row = 0;

            // Find spot for x-coord.
			while (x - this.HourLabelWidth >= (column + 1) * columnWidth)
                column++;

            // Find spot for y-coord.
            while ((((y + scrollbar.Value) - HeaderHeight) >= (row + 1) * HalfHourHeight))
                row++;

            return new Point(column, row);
        }
        #endregion

		public bool SelectedApptExists()
		{
			// A null Name marks an empty slot; ClearAppointments resets Name to null.
			if (Appts.SelectedAppt.Name == null)
				return false;
			else
				return true;
		}

        #region Public Functions
        public void ClearAppointments()
        {
			for(int i = 0; i < m_DaysToShow; i ++)
			{
				for (int j = 0; j < 48; j++)
				{
                    Appts.Appointments[i, j].Name = null;
					// Slots with an ID of 0 or below are not drawn.
					Appts.Appointments[i, j].ID = -1;
				}
			}

			Invalidate();
        }

        /*
         * Adds an appointment at the given time in the given column; times that
         * are not on the hour or half hour are ignored.
         * Time should be in form of 16:30.
         **/
        public void AddAppointment(string time, int Column, string Name, int ID)
        {
            // Split string into the format 10:30 is [0] = 10, [1] = 30.
            string[] tokens;
			int   iRow = 0;
			int   iMinute = 0;

			tokens = time.Split(new Char[] {':'});

            // A string without ':' or with non-numeric parts throws here. The hour must be 0..23
            // and Column below DaysToShow, since both go straight into the array index.
            iRow = Convert.ToInt32(tokens[0]);
			// Two rows per hour, so hour 16 becomes row 32 before the half-hour step.
			iRow = iRow * 2;

			iMinute = Convert.ToInt32(tokens[1]);

            if (iMinute != 0 && iMinute != 30)
                return;

			if (iMinute == 30)
				iRow += 1;

			Appts.Appointments[Column, iRow].Name = Name;
			Appts.Appointments[Column, iRow].ID = ID;

			Invalidate();
        }

		/* 
		 * Adds an appointment to X, Y box on the screen.
		 **/
		public void AddAppointment(int x, int y, string Name, int ID)
		{
			// Positions past the upper bounds are ignored without a repaint.
			if (x <= Appts.Appointments.GetUpperBound(0) && y <= Appts.Appointments.GetUpperBound(1))
			{
				Appts.Appointments[x, y].Name = Name;
				Appts.Appointments[x, y].ID = ID;

				Invalidate();
			}
		}

        /*
         * Adds an appointment at the given date and time in the given column.
         **/
        public void AddAppointment(DateTime d, int Column, string Name, int ID)
        {
			Appts.AddAppt(d, Column, Name, ID);

			Invalidate();
        }
        #endregion

        #region Private Functions
        /*
         * Function: 
         *      Sets maximum and minimum value of scrollbar based on control height.
         **/
        private void SetScrollbarMaxMin()
        {
            scrollbar.Minimum = 0;
            // Uses Height as it is when this runs. With rows of 18, offset 192 and Height 300,
            // Maximum is 46 * 18 - 300 - 192 = 336.
            scrollbar.Maximum = (46 * HalfHourHeight) - Height - m_scrollMaxOffset;
            // Puts DayStart at the top, so 8 * 18 * 2 = 288, or as far down as Maximum allows,
            // since ScrollBar.Value must lie between Minimum and Maximum.
            scrollbar.Value = Math.Min(DayStart * HalfHourHeight * 2, scrollbar.Maximum);
		}
		
		private void NumOfDaysChanged()
		{
			// Reinitialize list of appointments.
			Appts = new ApptList(m_DaysToShow, 48);
		}
		#endregion

        #region Event Handlers
        private void scrollbar_Scroll(object sender, ScrollEventArgs e)
        {
            // Dragging the scrollbar hides the highlight box but keeps SelectedAppt; wheel
            // scrolling keeps both.
            m_boxSelected = false;
            Invalidate();
        }
        #endregion

        protected override void OnPaint(PaintEventArgs e)
		{
			// Clear rectangle with parent's BackColor so we get a match of colors
			using (SolidBrush sb = new SolidBrush(Parent.BackColor))
			{
				e.Graphics.FillRectangle(sb, this.ClientRectangle);
			}

			// Apply AntiAliasing to graphics
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			// Setup rect
			Rectangle bounds = new Rectangle(0, 0, Width - scrollbar.Width, Height);

			// Draw hour labels
			Rectangle clipRect = bounds;
			// Later steps paint over earlier ones, and each sets its own clip. The selection box
			// comes before the appointments so names stay on top of it.
			DrawHourLabels(e, clipRect);

			// Draw hour fields (boxes)
			clipRect = bounds;
			DrawHourFields(e.Graphics, clipRect);

			// Draw Headers for days.
			clipRect = bounds;
			DrawHeaderDays(e.Graphics, clipRect);

			// Draw selection box if need be.
			if (m_boxSelected)
				DrawSelectionBox(e.Graphics);

			// Draw Appointments.
			DrawAppointments(e.Graphics);

			base.OnPaint(e);
		}

		#region Draw Methods

		private void DrawHeaderDays(Graphics g, Rectangle rect)
		{ 
			// Setup scaled rectangle to draw text.
			rect.X += m_FieldIndent + HourLabelWidth;
			// With the default HeaderHeight of 0 no headers appear. Under 2 pixels the lower half
			// below is empty, which a gradient brush cannot fill, so nothing is drawn.
			if (HeaderHeight < 2)
				return;
			rect.Height = HeaderHeight;

			g.SetClip(rect);

			Rectangle top = new Rectangle(rect.Left, rect.Top, rect.Width, rect.Height / 2 + 4);
			Rectangle lower = new Rectangle(rect.Left, rect.Top + (rect.Height / 2), rect.Width, rect.Height / 2);

			// Setup gradients.
			LinearGradientBrush brush = new LinearGradientBrush(top, Color.FromArgb(228, 236, 246),
																Color.FromArgb(214, 226, 241),
																LinearGradientMode.Vertical);
			try
			{
				g.FillRectangle(brush, top);
			}
			finally
			{
				if (brush != null)
					brush.Dispose();
			}

			brush = new LinearGradientBrush(lower, Color.FromArgb(194, 212, 235),
					Color.FromArgb(208, 222, 239),
					LinearGradientMode.Vertical);
			try
			{
				g.FillRectangle(brush, lower);
			}
			finally
			{
				if (brush != null)
					brush.Dispose();
			}

			int columnWidth = (rect.Width - HourLabelWidth) / m_DaysToShow;

			Rectangle drawRect = rect;
			int xFirstCell = drawRect.X;
			// Headers count from today, or the first day after it that is not excluded. Excluding
			// a weekend day changes only the label text;
			// appointment columns stay indexed by position.
			DateTime day = DateTime.Now;

			// Draw headers for each day.
			for (int i = 0; i < m_DaysToShow; i++)
			{
				// Check if we are to ignore the weekend, today included.
				if (m_ExcludeSaturday && day.DayOfWeek == DayOfWeek.Saturday)
					day = day.AddDays(1);

				if (m_ExcludeSunday && day.DayOfWeek == DayOfWeek.Sunday)
					day = day.AddDays(1);

				drawRect.X = xFirstCell + i * columnWidth;
				drawRect.Width = columnWidth;
				DrawHeader(g, drawRect, day.DayOfWeek.ToString());
				day = day.AddDays(1);
			}
		}

		/**
		 * R:    iterates through each row and column to see if appt exist there,
		 *		 draws appointment if so. Appt stored in array of ApptList.
		 * @g:   graphics object to draw with.
		 **/
		private void DrawAppointments(Graphics g)
		{
			// Create visible area.
			Rectangle rect = new Rectangle(HourLabelWidth, HeaderHeight, Width - scrollbar.Width,
											 Height - HeaderHeight);
			g.SetClip(rect);

			// Determine the width of each column from the number of days
			// we are to show.
			int columnWidth = (Width - scrollbar.Width - this.HourLabelWidth) / m_DaysToShow;

			// We first need to find which box we are to draw in. This will be calculated
			// from the y-coordinate.
			Rectangle drawRect = new Rectangle(1, 1, columnWidth - 1, this.HalfHourHeight - 1);

			// Create string format to center string in box.
			StringFormat strFormat = new StringFormat();
			strFormat.Alignment = StringAlignment.Center;
			strFormat.FormatFlags = StringFormatFlags.NoWrap;
			strFormat.LineAlignment = StringAlignment.Center;

			// Create brush to draw string.
			SolidBrush sb = new SolidBrush(Color.Black);

			for (int x = 0; x < m_DaysToShow; x++)
			{
				for (int y = 0; y < 48; y++)
				{
					if (Appts.Appointments[x, y].ID > 0)
					{
						// Find X position to draw in.
						drawRect.X = x * columnWidth + this.HourLabelWidth;

						// Find which box to draw in based on y-coord.
						drawRect.Y = y * this.HalfHourHeight + this.HeaderHeight - scrollbar.Value;

						g.DrawString(Appts.Appointments[x, y].Name, this.BaseFont, sb, drawRect,
							strFormat);
					}
				}
			}
			sb.Dispose();
			strFormat.Dispose();
		}

        private void DrawSelectionBox(Graphics g)
        {
            // Create visible area.
			Rectangle rect = new Rectangle(HourLabelWidth, HeaderHeight, Width - scrollbar.Width,
                                            Height - HeaderHeight);
            g.SetClip(rect);

            // Determine the width of each column from the number of days
            // we are to show.
            int columnWidth = (Width - scrollbar.Width - this.HourLabelWidth) / m_DaysToShow;

            // We first need to find which box we are to draw in. This will be calculated
            // from the y-coordinate.
            Rectangle drawRect = new Rectangle(this.HourLabelWidth + m_FieldIndent + 1,
                                               this.HeaderHeight + 1,
                                               columnWidth - 1, this.HalfHourHeight - 1);
            drawRect.Offset(m_Coordinates.X * columnWidth, 
                            m_Coordinates.Y * this.HalfHourHeight - scrollbar.Value);

            // Draw box.
            using (SolidBrush sb = new SolidBrush(Color.Gray))
            {
                g.FillRectangle(sb, drawRect);
            }
        }

		/**
		 * R:		Draws the background and the 24-hour labels.
		 **/
		private void DrawHourLabels(PaintEventArgs e, Rectangle rect)
		{
			e.Graphics.SetClip(rect);

			// Clear the background.
			using (SolidBrush sb = new SolidBrush(Color.FromArgb(228, 236, 246)))
			{
                e.Graphics.FillRectangle(sb, ClientRectangle);
			}

			// Labels start below the header and move with the scroll. Hour h sits at h * 2 *
			// m_halfHourHeight, so 09 is 324 pixels into the content with rows of 18.
			rect.Y += this.HeaderHeight;
			e.Graphics.SetClip(rect);

			for (int hour = 0; hour < 24; hour++)
			{
				Rectangle drawRect = rect;
				drawRect.Y = rect.Y + (hour * 2) * m_halfHourHeight - scrollbar.Value;
				drawRect.X += m_HourLabelIndent;
				drawRect.Width = m_HourLabelWidth;
				DrawHourLabel(e.Graphics, drawRect, hour);
			}
		}

		/** 
		 * @g	:	Graphics Object to draw with.
		 * @hour:	Hour to be displayed.
		 **/
        private void DrawHourLabel(Graphics g, Rectangle rect, int hour)
        {
			Color color = Color.Black;
            // Draw line for fields.
            using (Pen pen = new Pen(color))
            {
                g.DrawLine(pen, rect.Left, rect.Y, rect.Width, rect.Y);
            }

            using (SolidBrush sb = new SolidBrush(color))
            {
                // "##00" pads to two digits, so 9 prints as 09; the minutes always read 00.
                g.DrawString(hour.ToString("##00"), HourFont, sb, rect);
                rect.X += HourLabelWidth / 2 + 5;
                g.DrawString("00", MinuteFont, sb, rect);
            }
        }

		/**
		 * R:	Draws the fields where appointments can be made.
		 **/
		private void DrawHourFields(Graphics g, Rectangle rect)
		{
            rect.X += HourLabelWidth;
            rect.Y += HeaderHeight;
            g.SetClip(rect);

            rect.X += m_FieldIndent;

            // Fill the background.
            using (SolidBrush sb = new SolidBrush(Color.White))
            {
                g.FillRectangle(sb, rect);
            }

            // The fill above covers only the visible area; the lines drawn after this shift move
            // with the scroll.
            rect.Y -= scrollbar.Value;

            // Create pens to draw with.
			Pen   pen = new Pen(Color.Black);
			Pen   penLight = new Pen(Color.LightGray);
            
			// Draw each line across.
			int x = 0;
			// 49 lines bound the 48 rows, and the last one closes the day at 24:00.
			for (int i = 0; i < 49; i++)
			{
				x = i * HalfHourHeight;

                // Draw lighter lines for half hours (i.e. on the odd number).
                if (i %2 == 1)
				    g.DrawLine(penLight, rect.X, rect.Y + x, rect.Width, rect.Y + x);
                else
                    g.DrawLine(pen, rect.X, rect.Y + x, rect.Width, rect.Y + x);
			}

            // Draw a column line for each day to be displayed.
            for (int i = 0; i < m_DaysToShow; i++)
                g.DrawLine(pen, rect.X + i * ((rect.Width - this.HourLabelWidth) / m_DaysToShow), rect.Top,
                    rect.X + i * ((rect.Width - this.HourLabelWidth) / m_DaysToShow), rect.Bottom + scrollbar.Value);

            pen.Dispose();
            penLight.Dispose();
		}

		/*
         * Draws the day headers at the top of the calendar. 
         */
        private void DrawHeader(Graphics g, Rectangle rect, string HeaderStr)
        {
            using (Font font = new Font("Segoe UI", 8.0f, FontStyle.Bold))
            {
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.FormatFlags = StringFormatFlags.NoWrap;
                format.LineAlignment = StringAlignment.Center;

                SolidBrush sb = new SolidBrush(Color.Black);
                g.DrawString(HeaderStr, font, sb, rect, format);
                sb.Dispose();
                format.Dispose();
            }

            // Draw line between vertices.
            using (Pen pen = new Pen(Color.Black))
            {
                g.DrawLine(pen, rect.Right, rect.Top, rect.Right, rect.Bottom);
            }
        }
		#endregion
    }
}
