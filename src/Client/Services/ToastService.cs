/*
 * Relays toast messages to OnShow subscribers; with no subscriber, nothing happens.
 */
namespace ValdeBex.MyAccount.Client.Services
{
    public class ToastService
    {
        public event Action<string, string> OnShow;

        public void ShowToast(string message, string level)
        {
            OnShow?.Invoke(message, level);
        }
    }
}
