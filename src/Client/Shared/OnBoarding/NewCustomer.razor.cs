/*
 * Renders the page shown to a signed-in user who is not yet a customer: a heading, an explanation,
 * sales phone and email links, a support note, and a bar holding a Log Out button and an FAQ link.
 * Everything except the button is fixed markup. The button is built as a real element because it
 * needs a click handler, and that handler sends the browser through the logout route.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;

namespace ValdeBex.MyAccount.Client.Shared.OnBoarding;
public class NewCustomer : ComponentBase
{
    /// <summary>
    /// Emitted before the wrapper div, so the heading sits outside the wrapper's horizontal
    /// padding.
    /// </summary>
    private const string Title =
        "<h1 class=\"text-3xl md:text-4xl 2xl:text-6xl text-teal-800 font-semibold pt-12 lg:pt-0\">Let's Get Started</h1>\n";

    private const string Intro =
        "<h5 class=\"lg:text-xl 2xl:text-2xl py-5\">You must be an existing melriTec customer to access MyAccount. Contact our sales team to get you started with one or more of our services.</h5>\n    ";

    /// <summary>
    /// Uses tel: and mailto: links, so a click lets the device dial the number or open a new email.
    /// </summary>
    private const string SalesContact =
        "<div class=\"font-semibold\">" +
        "<div class=\"flex\"><div class=\"my-auto\"><svg xmlns=\"http://www.w3.org/2000/svg\" fill=\"none\" viewBox=\"0 0 24 24\" stroke-width=\"1.5\" stroke=\"currentColor\" class=\"w-6 h-6\"><path stroke-linecap=\"round\" stroke-linejoin=\"round\" d=\"M2.25 6.75c0 8.284 6.716 15 15 15h2.25a2.25 2.25 0 0 0 2.25-2.25v-1.372c0-.516-.351-.966-.852-1.091l-4.423-1.106c-.44-.11-.902.055-1.173.417l-.97 1.293c-.282.376-.769.542-1.21.38a12.035 12.035 0 0 1-7.143-7.143c-.162-.441.004-.928.38-1.21l1.293-.97c.363-.271.527-.734.417-1.173L6.963 3.102a1.125 1.125 0 0 0-1.091-.852H4.5A2.25 2.25 0 0 0 2.25 4.5v2.25Z\"></path></svg></div>\n            " +
        "<a href=\"tel:5555550100\" class=\"p-2\">555.555.0100</a></div>\n        " +
        "<div class=\"flex\"><div class=\"my-auto\"><svg xmlns=\"http://www.w3.org/2000/svg\" fill=\"none\" viewBox=\"0 0 24 24\" stroke-width=\"1.5\" stroke=\"currentColor\" class=\"w-6 h-6\"><path stroke-linecap=\"round\" stroke-linejoin=\"round\" d=\"M16.5 12a4.5 4.5 0 1 1-9 0 4.5 4.5 0 0 1 9 0Zm0 0c0 1.657 1.007 3 2.25 3S21 13.657 21 12a9 9 0 1 0-2.636 6.364M16.5 12V8.25\"></path></svg></div>\n            " +
        "<a href=\"mailto:sales@melritec.example\" class=\"p-2\">sales@melritec.example</a></div></div>\n\n    ";

    private const string SupportNote =
        "<div class=\"py-8\"><span>\n            Already a customer but still seeing this? " +
        "<a class=\"text-teal-800 underline font-bold\" href=\"https://docs.melritec.example\" target=\"_blank\">Contact</a>\n" +
        "            our support team and we will get you connected.\n        </span></div>\n    ";

    private const string FaqLink =
        "<a class=\"text-teal-800 p-2 after:content-['_↗']\" href=\"https://docs.melritec.example\" target=\"_blank\">FAQ Documents</a>";

    /// <summary>
    /// The order of the Add calls sets the DOM order. The sequence numbers stay fixed per call so
    /// the diff can match frames between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, Title);
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "md:px-12 lg:px-18 xl:px-32");
        builder.AddAttribute(3, "px-6");
        builder.AddMarkupContent(4, Intro);
        builder.AddMarkupContent(5, SalesContact);
        builder.AddMarkupContent(6, SupportNote);

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "pt-4");
        builder.OpenElement(9, "div");
        // flex-col-reverse stacks the FAQ link above the Log Out button on narrow screens. From
        // the md breakpoint up, md:flex-row places them side by side at opposite ends.
        builder.AddAttribute(10, "class", "flex flex-col-reverse justify-between md:flex-row");
        builder.OpenElement(11, "button");
        builder.AddAttribute(12, "class", "h-12 w-full rounded-lg border-2 border-teal-800 p-2 md:mt-0 md:w-32");
        builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, BeginLogOut));
        builder.AddContent(14, "Log Out");
        builder.CloseElement();
        builder.AddMarkupContent(15, "\n            ");
        // target _blank opens the documentation in a new tab, so the onboarding page stays open.
        builder.AddMarkupContent(16, FaqLink);
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Same logout navigation as the confirm step: the authentication extension routes to the
    /// logout path relative to the app base.
    /// </summary>
    private void BeginLogOut()
    {
        Navigation.NavigateToLogout("authentication/logout");
    }

    /// <summary>
    /// Set by the framework's injection before the component's first render, so BeginLogOut can
    /// rely on it.
    /// </summary>
    [Inject]
    private NavigationManager Navigation { get; set; }
}
