using System;
using System.Globalization;

namespace DataAccessLayer
{
    /// <summary>
    /// Main data access: the server's clock.
    /// </summary>
    public class DL_Main
    {
        private readonly DL_General dl = new DL_General();

        public DateTime GetServerDateTime()
        {
            return (DateTime)dl.ExecuteSqlScalar("sp_GetServerDateTime");
        }

        /// <summary>
        /// The server's date in the Persian calendar, as yyyy/MM/dd.
        /// </summary>
        public string GetDateFarsi()
        {
            var d = GetServerDateTime();
            var pc = new PersianCalendar();
            return string.Format("{0:0000}/{1:00}/{2:00}", pc.GetYear(d), pc.GetMonth(d), pc.GetDayOfMonth(d));
        }
    }
}
