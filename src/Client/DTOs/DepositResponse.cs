/*
 * One entry of the customer's payment list, read from JSON.
 */
namespace ValdeBex.Shared.DTOs.ABC.Payments
{
    public class DepositResponse
    {
        public DateTime Date { get; set; }
        public decimal Amount { get; set; }
    }
}
