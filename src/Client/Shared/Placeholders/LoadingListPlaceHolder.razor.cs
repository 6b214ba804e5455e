/*
 * Draws a loading skeleton: a grey row holding five shimmering bars, followed by a "Loading..."
 * caption. It takes no parameters and has no state, so every render emits the same two markup
 * blocks.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ValdeBex.MyAccount.Client.Shared.Placeholders;
public class LoadingListPlaceHolder : ComponentBase
{
    private const string Shimmer =
        "<div class=\"h-full w-full rounded-xl bg-gradient-to-r from-slate-200 via-slate-100 to-slate-200 animate-shimmer\"></div>";

    /// <summary>
    /// overflow-hidden with rounded-lg clips the animated gradient to the bar's rounded outline.
    /// </summary>
    private const string Bar =
        "<div class=\"my-auto h-8 w-52 overflow-hidden rounded-lg border border-slate-300\">" + Shimmer + "</div>";

    /// <summary>
    /// Concatenating const strings yields a compile-time constant, so the five copies of Bar cost
    /// nothing at render. justify-evenly spreads them across the row.
    /// </summary>
    private const string List =
        "<div class=\"mt-5 h-11 w-full rounded-xl bg-slate-200\">" +
        "<div class=\"flex h-full w-full justify-evenly\">" +
        Bar + "\n        " +
        Bar + "\n        " +
        Bar + "\n        " +
        Bar + "\n        " +
        Bar +
        "</div></div>\n";

    private const string LoadingText =
        "<div class=\"p-6 flex justify-center\"><div class=\"font-semibold text-slate-500\">Loading...</div></div>";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, List);
        builder.AddMarkupContent(1, LoadingText);
    }
}
