/*
 * Customer as read from api/customer; its Id keys the balance and device lookups.
 */
namespace ValdeBex.Shared.DTOs.ABC.Customers
{
    public class Customer
    {
        public string Id { get; set; }
        public string Code { get; set; }
    }
}
