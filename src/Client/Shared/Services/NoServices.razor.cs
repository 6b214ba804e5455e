/*
 * Shows an empty-state panel, an illustration above a message saying the user has no services. It
 * takes no input and always renders the same markup.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ValdeBex.MyAccount.Client.Shared.Services;
public class NoServices : ComponentBase
{
    /// <summary>
    /// The image path is relative to the app's base address. The panel's height grows from h-48 to
    /// xl:h-72 while the content stays centered both ways.
    /// </summary>
    private const string Markup =
        "<div class=\"flex h-48 flex-grow items-center justify-center xl:h-72\">" +
        "<div class=\"my-auto flex-row justify-center items-center\">" +
        "<img class=\"w-32 md:w-52 lg:w-72 mx-auto\" src=\"images/disconnected.svg\" alt=\"no_usage_services_illustration\">\n        " +
        "<p class=\"text-center font-semibold md:text-lg w-full\">You are not subscribed to any services</p>" +
        "</div></div>";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, Markup);
    }
}
