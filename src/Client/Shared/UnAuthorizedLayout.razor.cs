/*
 * Layout that renders only the routed page body, with no sidebar, header or other surrounding
 * markup.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ValdeBex.MyAccount.Client.Shared
{
    public class UnAuthorizedLayout : LayoutComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddContent(0, Body);
        }
    }
}
