/*
 * Result of a customer verification call: only whether it passed.
 */
namespace ValdeBex.Shared.DTOs.ABC.Customer
{
    public class VerifyCustomerResponse
    {
        public bool Verified { get; set; }
    }
}
