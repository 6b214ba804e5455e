/*
 * Draws a skeleton shaped like a data-usage card while real data loads. A square block stands in
 * for the left-hand image, two stacked bars stand in for headings, and a rule and one smaller bar
 * come below them. The right-hand column is left empty. The whole card is one constant string
 * added in a single frame.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ValdeBex.MyAccount.Client.Shared.Placeholders;
public class WirelessDataUsagePlaceholder : ComponentBase
{
    private const string Shimmer =
        "<div class=\"h-full w-full rounded-xl bg-gradient-to-r from-slate-200 via-slate-100 to-slate-200 animate-shimmer\"></div>";

    /// <summary>
    /// Below the md breakpoint the image block and text area stack vertically. From md up they
    /// split the width one fifth to four fifths, and the text area splits again three fifths to two
    /// fifths, with the last part left blank. Every placeholder box nests Shimmer inside an
    /// overflow-hidden bordered box so the animated gradient is clipped to its rounded corners.
    /// </summary>
    private const string Markup =
        "<div style=\"margin-top: 15px; margin-bottom: 30px;\">" +
        "<div class=\"overflow-hidden rounded-lg bg-slate-200 p-3 md:flex md:p-6\">" +
        "<div class=\"rounded-xl bg-gradient-to-t from-slate-200 to-slate-200 p-5 md:w-1/5\">" +
        "<div class=\"w-full pb-6\"><div class=\"mx-auto flex w-full justify-center\">" +
        "<div class=\"my-auto h-32 w-32 overflow-hidden rounded-lg border border-slate-100\">" + Shimmer +
        "</div></div></div></div>\n\n        " +
        "<div class=\"w-full md:flex md:w-4/5\"><div class=\"w-full md:w-3/5\"><div class=\"m-4\"><div class=\"flex w-full flex-col\">" +
        "<div class=\"my-1 h-10 w-9/12 overflow-hidden rounded-lg border border-slate-100\">" + Shimmer + "</div>\n                        " +
        "<div class=\"my-1 h-8 w-7/12 overflow-hidden rounded-lg border border-slate-100\">" + Shimmer + "</div></div>\n                    " +
        "<hr class=\"my-3 h-1 w-full bg-slate-300\">\n                    " +
        "<div class><div class=\"flex content-center items-center\">" +
        "<div class=\"my-1 h-8 w-32 overflow-hidden rounded-lg border border-slate-100\">" + Shimmer +
        "</div></div></div></div></div>\n            " +
        "<div class=\"w-full md:w-2/5\"></div></div></div></div>";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, Markup);
    }
}
