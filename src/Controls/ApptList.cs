using System;

namespace caldeLor.Controls
{
    /// <summary>
    /// One appointment slot. An empty slot has a null Name; slots with an ID of 0 or below are not
    /// drawn.
    /// </summary>
    public struct Appt
    {
        public string Name;
        public int ID;
    }

    /// <summary>
    /// The appointments of a CalendarView, indexed [day column, half-hour row].
    /// </summary>
    public class ApptList
    {
        private Appt[,] m_Appointments;
        private Appt m_SelectedAppt;

        public ApptList(int days, int rows)
        {
            m_Appointments = new Appt[days, rows];
        }

        public Appt[,] Appointments
        {
            get { return m_Appointments; }
        }

        public Appt SelectedAppt
        {
            get { return m_SelectedAppt; }
            set { m_SelectedAppt = value; }
        }

        /*
         * Adds an appointment at the given time in the given column; times that
         * are not on the hour or half hour are ignored.
         **/
        public void AddAppt(DateTime d, int column, string name, int id)
        {
            if (d.Minute != 0 && d.Minute != 30)
                return;

            // Two rows per hour, plus one for the half hour, so 16:30 is row 33.
            int row = d.Hour * 2;
            if (d.Minute == 30)
                row += 1;

            m_Appointments[column, row].Name = name;
            m_Appointments[column, row].ID = id;
        }
    }
}
