/*
 * Renders a usage card for one device from two parameters. On the left it shows the total data
 * used and its unit. On the right it shows a fixed plan label, the line's ICCID and the days left
 * in the bill cycle. The parameters are read only during rendering, so the card changes when the
 * parent passes new values, and UsageDto must be non-null before the first render.
 */
using ValdeBex.Shared.DTOs.Devices.Hotspots;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ValdeBex.MyAccount.Client.Shared.Usage
{
    public class WirelessDataUsage : ComponentBase
    {
        /// <summary>
        /// Its TotalDataUsage, UsageUnit and ICCID are read directly, so a null UsageDto makes
        /// rendering throw a NullReferenceException.
        /// </summary>
        [Parameter]
        public DeviceUsageDto UsageDto { get; set; }
        /// <summary>
        /// Printed exactly as given, with no clamping. For example, 12 renders "12 Days remaining
        /// in bill cycle", and 0 or a negative number is shown literally.
        /// </summary>
        [Parameter]
        public int DaysLeft { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "margin-top: 15px; margin-bottom: 30px;");
            builder.OpenElement(2, "div");
            // md:flex places the usage column and the plan section side by side from md upward.
            // Below md they stack vertically.
            builder.AddAttribute(3, "class", "overflow-hidden rounded-lg bg-slate-200 p-3 md:flex md:p-6");

            // Total usage
            builder.OpenElement(4, "div");
            // At md this column takes one fifth of the card's width.
            builder.AddAttribute(5, "class", "rounded-xl bg-gradient-to-t from-slate-200 to-slate-200 p-5 md:w-1/5");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "w-full pb-6");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "mx-auto w-full");
            builder.OpenElement(10, "h2");
            builder.AddAttribute(11, "class", "w-full text-center text-5xl font-semibold");
            // For example, TotalDataUsage 3.2 with UsageUnit "GB" shows a large "3.2" above "GB
            // Used".
            builder.AddContent(12, UsageDto.TotalDataUsage);
            builder.CloseElement();
            builder.AddMarkupContent(13, "\n                    ");
            builder.OpenElement(14, "h5");
            builder.AddAttribute(15, "class", "w-full pl-2 text-center text-2xl font-normal");
            builder.AddContent(16, UsageDto.UsageUnit);
            // The leading space separates the unit from the word "Used".
            builder.AddContent(17, " Used ");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(18, "\n\n        ");

            // Plan and bill cycle
            builder.OpenElement(19, "div");
            // The remaining four fifths are split into a three-fifths details block and an empty
            // two-fifths block added at the end.
            builder.AddAttribute(20, "class", "w-full md:flex md:w-4/5");
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "w-full md:w-3/5");
            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "m-4");
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "flex flex-col");
            builder.AddMarkupContent(27, "<span class=\"text-sm font-bold text-slate-500\">PLAN</span>\n                        ");
            // The plan name is a fixed string, not taken from UsageDto, so every device shows the
            // same plan.
            builder.AddMarkupContent(28, "<span class=\"text-2xl font-bold text-slate-600 md:text-3xl\">SecureLock Connection</span>\n                        ");
            builder.OpenElement(29, "span");
            builder.AddAttribute(30, "class", "text-2xl font-bold text-slate-500 md:text-xl");
            builder.AddContent(31, "LINE: ");
            // The ICCID follows the "LINE: " prefix in the same span.
            builder.AddContent(32, UsageDto.ICCID);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(33, "\n                    <hr class=\"my-3 h-1 w-full bg-slate-300\">\n                    ");
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class");
            builder.OpenElement(36, "div");
            builder.AddAttribute(37, "class", "flex content-center items-center");
            builder.AddMarkupContent(38, "<svg xmlns=\"http://www.w3.org/2000/svg\" viewBox=\"0 0 24 24\" fill=\"currentColor\" class=\"h-6 w-6 text-slate-500\"><path d=\"M12.75 12.75a.75.75 0 11-1.5 0 .75.75 0 011.5 0zM7.5 15.75a.75.75 0 100-1.5.75.75 0 000 1.5zM8.25 17.25a.75.75 0 11-1.5 0 .75.75 0 011.5 0zM9.75 15.75a.75.75 0 100-1.5.75.75 0 000 1.5zM10.5 17.25a.75.75 0 11-1.5 0 .75.75 0 011.5 0zM12 15.75a.75.75 0 100-1.5.75.75 0 000 1.5zM12.75 17.25a.75.75 0 11-1.5 0 .75.75 0 011.5 0zM14.25 15.75a.75.75 0 100-1.5.75.75 0 000 1.5zM15 17.25a.75.75 0 11-1.5 0 .75.75 0 011.5 0zM16.5 15.75a.75.75 0 100-1.5.75.75 0 000 1.5zM15 12.75a.75.75 0 11-1.5 0 .75.75 0 011.5 0zM16.5 13.5a.75.75 0 100-1.5.75.75 0 000 1.5z\"></path>\n                                <path fill-rule=\"evenodd\" d=\"M6.75 2.25A.75.75 0 017.5 3v1.5h9V3A.75.75 0 0118 3v1.5h.75a3 3 0 013 3v11.25a3 3 0 01-3 3H5.25a3 3 0 01-3-3V7.5a3 3 0 013-3H6V3a.75.75 0 01.75-.75zm13.5 9a1.5 1.5 0 00-1.5-1.5H5.25a1.5 1.5 0 00-1.5 1.5v7.5a1.5 1.5 0 001.5 1.5h13.5a1.5 1.5 0 001.5-1.5v-7.5z\" clip-rule=\"evenodd\"></path></svg>\n\n                            ");
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "px-3 text-slate-600");
            // The number comes first, followed by the static text from the next markup frame.
            builder.AddContent(41, DaysLeft);
            builder.AddMarkupContent(42, " Days remaining in bill cycle\n                            ");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            // The empty block only reserves the right two fifths of the width at md and above.
            builder.AddMarkupContent(43, "\n            <div class=\"w-full md:w-2/5\"></div>");
            builder.CloseElement();

            // Closes the card container and then the outer div that sets the vertical margins.
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
