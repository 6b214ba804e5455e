/*
 * Renders a fixed empty-state panel with an illustration and a line saying there are no services
 * with usage to show. It has no parameters or state, and the panel grows from h-48 to h-72 at xl.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ValdeBex.MyAccount.Client.Shared.Usage
{
    public class NoUsageServices : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<div class=\"flex h-48 flex-grow items-center justify-center xl:h-72\"><div class=\"my-auto flex-row justify-center items-center\"><img class=\"w-32 md:w-52 lg:w-72 mx-auto\" src=\"images/empty-box.svg\" alt=\"no_usage_services_illustration\">\n        <p class=\"text-center font-semibold md:text-lg w-full\"> No services with usage to show</p></div></div>");
        }
    }
}
