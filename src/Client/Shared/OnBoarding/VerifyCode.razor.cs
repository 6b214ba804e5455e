/*
 * Collects a six-digit verification code through six single-character inputs and shows a
 * two-minute countdown. Each input stores its character in textBoxValues and asks page JavaScript
 * to move focus. Once the joined values reach six characters, it calls the linkaccount endpoint
 * with UserSub, UserEmail and the code. A verified response reloads the app at "/". Any other
 * outcome clears the boxes and shows a toast. A System.Threading.Timer set up in OnInitialized
 * ticks each second to shrink timeLeft and re-render, and Dispose stops it.
 */
using ValdeBex.MyAccount.Client.Services;
using ValdeBex.Shared.DTOs.ABC.Customer;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System.Timers;

namespace ValdeBex.MyAccount.Client.Shared.OnBoarding;

public class VerifyCode : ComponentBase, IDisposable
{
    [Parameter] public string UserSub { get; set; }
    [Parameter] public string UserEmail { get; set; }
    [Parameter] public EventCallback<string> OnBack { get; set; }
    [Inject] private NavigationManager NavigationManager { get; set; }
    [Inject] private GlobalStateService GlobalStateService { get; set; }
    [Inject] private ToastService ToastService { get; set; }
    [Inject] private SecureApi SecureApi { get; set; }
    [Inject] private IJSRuntime JS { get; set; } // Inject IJSRuntime


    /// <summary>
    /// The countdown starts at 2:00 and drops by one second per timer tick until it reaches zero.
    /// </summary>
    private TimeSpan timeLeft = TimeSpan.FromMinutes(2);
    private System.Threading.Timer timer;
    /// <summary>
    /// When true, the six inputs are replaced by the loader image, so they leave the DOM until
    /// ClearTextBoxes sets this back to false.
    /// </summary>
    private bool pleaseWait = false;


    /// <summary>
    /// The value is shown as minutes and seconds, so 90 seconds left displays as "01:30".
    /// </summary>
    private string timeLeftFormatted => timeLeft.ToString(@"mm\:ss");


    /// <summary>
    /// There is one slot per box. Each box has maxlength 1, so the joined string reaches length 6
    /// only once every slot holds a character.
    /// </summary>
    private List<string> textBoxValues = Enumerable.Repeat(string.Empty, 6).ToList();


    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "w-full pt-12");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "space-y-3 mb-8 md:w-96 mx-auto");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "p-4");
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "flex justify-center");
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "space-x-2 ");
        builder.AddMarkupContent(10, "<div class=\"mx-2 sm:invisible\"><p class=\"text-sm md:text-base text-slate-400\">Enter code</p></div>");

        if (pleaseWait)
        {
            builder.AddMarkupContent(11, "<div class=\"w-full\"><img class=\"mx-auto w-32 lg:w-40\" src=\"images/circle-loader.gif\" alt=\"loading...please_wait\"></div>");
        }
        else
        {
            for (int index = 0; index < 6; index++)
            {
                // The copy gives each lambda its own index. A C# for loop shares one variable, so
                // capturing index would leave every handler seeing 6.
                int boxIndex = index;
                builder.OpenElement(12, "input");
                builder.AddAttribute(13, "type", "text");
                builder.AddAttribute(14, "inputmode", "numeric");
                builder.AddAttribute(15, "maxlength", "1");
                // The code-input class is what the Backspace handler selects with
                // querySelectorAll, so the DOM order of the boxes has to match boxIndex.
                builder.AddAttribute(16, "class", index + " code-input w-10 h-10 sm:w-12 sm:h-12 text-center text-xl border-2 border-gray-300 rounded-lg focus:outline-none focus:border-teal-600");
                builder.AddAttribute(17, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, e => HandleKeyDown(e, boxIndex)));
                builder.AddAttribute(18, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => HandleInput(e, boxIndex)));
                builder.CloseElement();
            }
        }

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(19, "\n\n    ");

        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "pt-12 md:pt-6");
        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "class", "flex justify-between p-2");
        builder.AddMarkupContent(24, "<a class=\"text-teal-800 after:content-['_↗']\" href=\"https://docs.vendor.example\" target=\"_blank\">Need help?</a>\n            ");
        builder.OpenElement(25, "a");
        builder.AddAttribute(26, "class", "text-teal-800 my-auto");
        builder.AddContent(27, "Request new code in ");
        // The value is re-read on every render, and the timer's StateHasChanged calls are what
        // make the text tick down.
        builder.AddContent(28, timeLeftFormatted);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(29, "\n        ");

        builder.OpenElement(30, "div");
        builder.AddAttribute(31, "class", "flex flex-col-reverse justify-between md:flex-row");
        builder.OpenElement(32, "button");
        builder.AddAttribute(33, "class", "mt-7 h-12 w-full rounded-lg border-2 border-teal-800 p-2 md:mt-0 md:w-32");
        builder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleOnBack));
        builder.AddContent(35, "← Back ");
        builder.CloseElement();
        builder.AddMarkupContent(36, "\n            ");
        builder.AddMarkupContent(37, "<button class=\"mt-auto h-12 w-full rounded-lg bg-teal-800 p-2 text-white md:w-52\" disabled=\"true\">Request new code</button>");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }


    /// <summary>
    /// Focus is set only after the first render, because before then the inputs are not in the DOM.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            await JS.InvokeVoidAsync("setFocusToFirstInput");

        }
    }


    protected override void OnInitialized()
    {
        // dueTime is zero, so the first tick runs at once and the display starts at 01:59. Later
        // ticks come every second.
        timer = new System.Threading.Timer(new TimerCallback(UpdateCountdown), null, TimeSpan.Zero, TimeSpan.FromSeconds(1));
    }

    private async Task HandleKeyDown(KeyboardEventArgs e, int currentIndex)
    {
        if (e.Key == "Backspace")
        {
            // Check if current text box is empty and we are not at the first text box
            var currentTextBoxValue = await JS.InvokeAsync<string>("eval", $"document.querySelectorAll('.code-input')[{currentIndex}].value");
            // Focus moves back only when the box is empty and is not the first one, so Backspace
            // in box 0 never calls regressFocus.
            if (string.IsNullOrEmpty(currentTextBoxValue) && currentIndex > 0)
            {
                await JS.InvokeVoidAsync("regressFocus", currentIndex);
            }
        }
    }

    private async Task HandleInput(ChangeEventArgs e, int currentIndex)
    {
        var value = e.Value?.ToString();
        // A null value is ignored. An empty string still gets stored, so clearing a box empties
        // its slot again.
        if (value != null)
        {
            // If there's a character, move focus to the next input
            if (!string.IsNullOrEmpty(value))
            {
                await JS.InvokeVoidAsync("advanceFocus", currentIndex);
            }

            textBoxValues[currentIndex] = value;

            // Slots "1","2","3","","5","6" join to "12356", length 5, so nothing is sent. Once all
            // six are filled, each further input that keeps them all filled sends the code again.
            var code = string.Join("", textBoxValues);
            if (code.Length == 6)
            {
                Console.WriteLine("Value: " + code);
                await HandleOnCodeEntered(code);
            }
        }
    }

    private async Task HandleOnCodeEntered(string code)
    {

        // An empty or null UserSub skips the request entirely, and the entered digits stay in the
        // boxes.
        if (!string.IsNullOrEmpty(UserSub))
        {
            // Each query value is escaped, and a null UserEmail is sent as an empty email
            // parameter.
            var response = await SecureApi.GetSecureData($"api/setup/linkaccount?userSub={Uri.EscapeDataString(UserSub)}&email={Uri.EscapeDataString(UserEmail ?? string.Empty)}&twoFactor={Uri.EscapeDataString(code)}");

            if (response.IsSuccessStatusCode)
            {
                try
                {
                    // The loader appears only after a success status, while the body is read and
                    // parsed.
                    pleaseWait = true;
                    StateHasChanged();

                    var responseObj = JsonConvert.DeserializeObject<VerifyCustomerResponse>(await response.Content.ReadAsStringAsync());

                    if (responseObj != null && responseObj.Verified)
                    {
                        // forceLoad true makes a full page reload, so this component and its timer
                        // go away with the old page.
                        NavigationManager.NavigateTo("/", true);
                    }
                    else
                    {
                        // A null body or Verified false both count as a wrong code. The boxes are
                        // cleared so the user can retype.
                        await ClearTextBoxes();
                        ToastService.ShowToast("Incorrect code, try again", "info");
                    }
                }
                catch (Exception ex)
                {
                    await ClearTextBoxes();
                    ToastService.ShowToast("Verification Error : Error 500-011", "info");
                    // The boxes are cleared and the toast shown first, and then the exception is
                    // rethrown to the caller of the input handler.
                    throw;
                }
            }
            else
            {
                // A non-success status also clears the boxes, but it shows a different toast from
                // a wrong code.
                await ClearTextBoxes();
                ToastService.ShowToast("Server Error 500 : Error 500-012", "info");
            }
        }

    }

    private void HandleOnBack()
    {
        // Calling InvokeAsync with no argument invokes the string callback with null.
        OnBack.InvokeAsync();
    }

    private void UpdateCountdown(object? state)
    {
        // At 00:00 the timer is stopped with Change(Infinite, 0), and timeLeft stays at zero. For
        // example, 120 ticks take 2:00 to 0:00, and the next tick stops the timer.
        if (timeLeft.TotalSeconds > 0)
        {
            timeLeft = timeLeft.Add(TimeSpan.FromSeconds(-1));
            // The callback runs on a thread-pool thread, so the re-render is marshalled back to
            // the renderer through InvokeAsync.
            InvokeAsync(StateHasChanged);
        }
        else
        {
            // Countdown has ended
            timer?.Change(Timeout.Infinite, 0);
        }
    }


    public void Dispose()
    {
        // Disposing the timer stops ticks from calling StateHasChanged after the component has
        // been removed.
        timer?.Dispose();
    }


    private async Task ClearTextBoxes()
    {
        // This brings the inputs back after the loader, so that the clearTextBoxes and focus calls
        // have boxes to act on.
        pleaseWait = false;
        StateHasChanged();

        await JS.InvokeVoidAsync("clearTextBoxes");
        // Without resetting the list, the old digits would still count toward length 6, and the
        // next single keystroke would resubmit them.
        textBoxValues = Enumerable.Repeat(string.Empty, 6).ToList(); // Reset the bound values as well

        await JS.InvokeVoidAsync("setFocusToFirstInput");
    }

}
