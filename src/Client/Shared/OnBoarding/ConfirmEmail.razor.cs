/*
 * Renders the onboarding step telling a signed-in user that an account already exists for their
 * email, followed by a three-item progress list, a help link and two buttons. Fixed HTML fragments
 * are emitted as raw markup, while the user's email from the User parameter is inserted as text
 * between them. Continue increases State by one and reports the new value through OnStateChange,
 * so the parent can switch to the next step. Log Out sends the browser through the authentication
 * logout route.
 */
using System;
using ValdeBex.MyAccount.Client.Services;
using ValdeBex.MyAccount.Shared.Objects;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;

namespace ValdeBex.MyAccount.Client.Shared.OnBoarding;
public class ConfirmEmail : ComponentBase
{
    #region Toast Service
    [Inject]
    private ToastService ToastService { get; set; }
    #endregion

    [Inject]
    private NavigationManager Navigation { get; set; }
    [Inject]
    private AuthenticationStateProvider AuthenticationStateProvider { get; set; }

    /// <summary>
    /// The current state of user's account verification
    /// </summary>
    [Parameter]
    public int State { get; set; }
    /// <summary>
    /// Must be set before the first render, because BuildRenderTree reads User.Email without a null
    /// check.
    /// </summary>
    [Parameter]
    public SessionUser User { get; set; }
    /// <summary>
    /// Receives the already incremented State value, so the parent learns which step the user moved
    /// to rather than the one they left.
    /// </summary>
    [Parameter]
    public EventCallback<int> OnStateChange { get; set; }

    /// <summary>
    /// Inner content of the first list item: a filled teal marker, and a full-height vertical
    /// connector running down to the next item, which together show this step as done.
    /// </summary>
    private const string ActiveAccountHeader =
        "<div class=\"mb-1 flex items-center\">" +
        "<div class=\"absolute left-0 h-full -translate-x-1/2 translate-y-3 self-start bg-slate-200 w-0.5 ml-2.5\" aria-hidden=\"true\"></div>\n                    " +
        "<div class=\"absolute left-0 rounded-full bg-teal-800\" aria-hidden=\"true\"><svg class=\"h-5 w-5 fill-current text-white\" viewBox=\"0 0 20 20\"><path d=\"M14.4 8.4L13 7l-4 4-2-2-1.4 1.4L9 13.8z\"></path></svg></div>\n                    " +
        "<h3 class=\"pl-9 text-lg font-bold text-slate-800\">Active Account</h3></div>\n                ";

    /// <summary>
    /// A complete list item with a white, unfilled marker for a step not yet reached; it keeps the
    /// connector so the line continues to the final item.
    /// </summary>
    private const string SendCodeStep =
        "<li class=\"relative py-2\"><div class=\"mb-1 flex items-center\">" +
        "<div class=\"absolute left-0 h-full -translate-x-1/2 translate-y-3 self-start bg-slate-200 w-0.5 ml-2.5\" aria-hidden=\"true\"></div>\n                    " +
        "<div class=\"absolute left-0 rounded-full bg-white\" aria-hidden=\"true\"><svg class=\"h-5 w-5 fill-current text-slate-400\" viewBox=\"0 0 20 20\"><path d=\"M10 18a8 8 0 100-16 8 8 0 000 16zm0 2C4.477 20 0 15.523 0 10S4.477 0 10 0s10 4.477 10 10-4.477 10-10 10z\"></path></svg></div>\n                    " +
        "<h3 class=\"pl-9 text-lg font-bold text-slate-800\">Send a Security Code</h3></div>\n                " +
        "<div class=\"pl-9\">Select a contact method on the next screen</div></li>\n            \n            ";

    /// <summary>
    /// The last item has no connector div, so the vertical line stops at the marker above it.
    /// </summary>
    private const string CompleteStep =
        "<li class=\"relative py-2\"><div class=\"mb-1 flex items-center\">" +
        "<div class=\"absolute left-0 rounded-full bg-white\" aria-hidden=\"true\"><svg class=\"h-5 w-5 fill-current text-slate-400\" viewBox=\"0 0 20 20\"><path d=\"M10 18a8 8 0 100-16 8 8 0 000 16zm0 2C4.477 20 0 15.523 0 10S4.477 0 10 0s10 4.477 10 10-4.477 10-10 10z\"></path></svg></div>\n                    " +
        "<h3 class=\"pl-9 text-lg font-bold text-slate-800\">Verification Complete</h3></div>\n                " +
        "<div class=\"pl-9\">Enter the code you received to complete the verification process.</div></li>";

    private const string HelpLink =
        "<a class=\"text-teal-800 p-2 after:content-['_↗']\" href=\"https://docs.melritec.example\" target=\"_blank\">Need help?</a>\n        ";

    /// <summary>
    /// Each sequence number is tied to one call site and never changes between renders, which lets
    /// the renderer's diff match frames. Every OpenElement needs a matching CloseElement in the
    /// same nesting order.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "w-full px-4 pt-6 md:px-12");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "w-full");
        builder.OpenElement(4, "ul");
        builder.AddAttribute(5, "class", "-my-2");

        builder.OpenElement(6, "li");
        builder.AddAttribute(7, "class", "relative py-2");
        builder.AddMarkupContent(8, ActiveAccountHeader);
        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "pl-9");
        builder.AddContent(11, "There is an active account with your email ");
        builder.OpenElement(12, "span");
        builder.AddAttribute(13, "class", "rounded-md bg-slate-100 px-1 font-semibold text-slate-500");
        // AddContent emits a text frame, so the email is shown as literal text and any markup
        // characters in it are not parsed as HTML.
        builder.AddContent(14, User.Email);
        builder.CloseElement();
        builder.AddContent(15, " in our system.");
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(16, "\n            \n            ");
        builder.AddMarkupContent(17, SendCodeStep);
        builder.AddMarkupContent(18, CompleteStep);
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(19, "\n    ");
        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "pt-12");
        builder.AddMarkupContent(22, HelpLink);
        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "flex flex-col-reverse justify-between md:flex-row");

        builder.OpenElement(25, "button");
        builder.AddAttribute(26, "class", "mt-7 h-12 w-full rounded-lg border-2 border-teal-800 p-2 md:mt-0 md:w-32");
        // Creating the callback with this as receiver makes the component re-render after the
        // handler runs.
        builder.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, BeginLogOut));
        builder.AddContent(28, "Log Out");
        builder.CloseElement();

        builder.AddMarkupContent(29, "\n            ");
        builder.OpenElement(30, "button");
        builder.AddAttribute(31, "class", "mt-auto h-12 w-full rounded-lg bg-teal-800 p-2 text-white md:w-52");
        builder.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, confirmEmail));
        builder.AddContent(33, "Continue");
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Example: with State at 1, a click sets it to 2 and raises OnStateChange with 2. The field
    /// changes locally first, so the value passed matches what this instance now holds.
    /// </summary>
    private void confirmEmail()
    {
        Console.WriteLine("Clicked");
        State++;
        OnStateChange.InvokeAsync(State);
    }

    private void BeginLogOut()
    {
        // The WebAssembly authentication extension navigates to the given logout path and marks
        // the navigation as a logout the app itself started.
        Navigation.NavigateToLogout("authentication/logout");
    }
}
