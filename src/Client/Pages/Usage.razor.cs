namespace ValdeBex.MyAccount.Client.Pages
{
    public partial class Usage : DevicesPage
    {
        /// <summary>
        /// Days left in the bill cycle, which is the calendar month
        /// </summary>
        private int daysLeft = DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month) - DateTime.Today.Day;
    }
}
