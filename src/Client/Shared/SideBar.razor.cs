/*
 * Renders the navigation sidebar as static markup plus five NavLink items: overview, services,
 * usage, billing and profile. Each link uses MenuItemClass and exact matching, so only the link
 * for the current route gets NavLink's active class. Opening, closing and collapsing are driven by
 * a browser-side ToggleSidebar() function, called from plain onclick attributes, and by a
 * sidebar-expanded CSS variant, not by C# state. ClickedOutside only writes a line to the browser
 * console.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;

namespace ValdeBex.MyAccount.Client.Shared
{
    public class SideBar : ComponentBase
    {
        /// <summary>
        /// Shared by all five links. NavLink appends its active class to this string when the
        /// link's href matches the current URI.
        /// </summary>
        private const string MenuItemClass = "block rounded-lg px-3 py-2 text-slate-800 mb-0.5 menu-item";

        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        /// <summary>
        /// Writes a fixed line to the browser console and changes no state.
        /// </summary>
        public void ClickedOutside()
        {
            Console.WriteLine("CLICKED OUTSIDE");
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The outer wrapper holds two siblings: the backdrop overlay and the sidebar panel.
            builder.OpenElement(0, "div");
            // The full-screen backdrop is transparent and ignores clicks until the
            // sidebar-expanded variant applies, and it is always hidden at lg. Clicking it calls
            // ToggleSidebar() to close the panel. Because onclick sits inside raw markup, it calls
            // JavaScript directly and raises no Blazor event.
            builder.AddMarkupContent(1, "<div class=\"fixed inset-0 bg-slate-900 bg-opacity-30 z-40 lg:hidden lg:z-auto transition-opacity duration-200 opacity-0 pointer-events-none sidebar-expanded:pointer-events-auto sidebar-expanded:opacity-100\" onclick=\"ToggleSidebar()\"></div>\n    \n    ");
            builder.OpenElement(2, "div");
            // The close button's aria-controls attribute refers to this id.
            builder.AddAttribute(3, "id", "sidebar");
            // Below lg the panel is w-64 wide and pushed off-screen by -translate-x-64 until
            // sidebar-expanded brings it back to 0. At lg it becomes static and narrows to w-20,
            // showing icons only, unless expanded. At 2xl it is always w-64.
            builder.AddAttribute(4, "class", "flex flex-col absolute z-40 left-0 top-0 lg:static lg:left-auto lg:top-auto lg:translate-x-0 h-screen overflow-y-scroll lg:overflow-y-auto no-scrollbar w-64 lg:w-20 lg:sidebar-expanded:!w-64 2xl:!w-64 shrink-0 bg-slate-200 p-4 transition-all duration-200 ease-in-out -translate-x-64 sidebar-expanded:translate-x-0");
            // The close button shows only below lg. The two logo images swap widths, so the full
            // logo appears when the panel is wide and the small icon appears when it is collapsed
            // at lg. Both sit inside a link to "/".
            builder.AddMarkupContent(5, "<div class=\"mb-10 flex justify-between pr-3 sm:px-2\"><button class=\"text-slate-500 hover:text-slate-400 lg:hidden\" onclick=\"ToggleSidebar()\" aria-controls=\"sidebar\"><span class=\"sr-only\">Close sidebar</span>\n                <svg class=\"h-6 w-6 fill-current\" viewBox=\"0 0 24 24\" xmlns=\"http://www.w3.org/2000/svg\"><path d=\"M10.7 18.7l1.4-1.4L7.8 13H20v-2H7.8l4.3-4.3-1.4-1.4L4 12z\"></path></svg></button>\n            \n            <a class=\"block\" href=\"/\"><div class=\"w-62\"><img class=\"w-full sidebar-expanded:w-full transition duration-1000 lg:w-0 2xl:w-full\" src=\"/images/logo-melritec.png\">\n                    <img class=\"w-0 sidebar-expanded:w-0 transition duration-1000 lg:w-9 2xl:w-0\" src=\"/images/favicon.png\"></div></a></div>\n\n        \n        ");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "space-y-8");
            builder.OpenElement(8, "div");
            builder.OpenElement(9, "ul");
            builder.AddAttribute(10, "class", "mt-3");

            // Overview
            builder.OpenElement(11, "li");
            // An empty href resolves to the app's base URI. With NavLinkMatch.All this item is
            // active only on the root page; with prefix matching an empty href would match every
            // page.
            builder.OpenComponent<NavLink>(12);
            builder.AddAttribute(13, "class", MenuItemClass);
            builder.AddAttribute(14, "href", "");
            builder.AddAttribute(15, "Match", NavLinkMatch.All);
            // The label span fades to opacity-0 at lg while the panel is collapsed, leaving only
            // the icon. At 2xl and while the panel is expanded it stays fully visible.
            builder.AddAttribute(16, "ChildContent", (RenderFragment)(content =>
                content.AddMarkupContent(17, "<div class=\"flex items-center justify-between\"><div class=\"flex items-center\"><svg xmlns=\"http://www.w3.org/2000/svg\" viewBox=\"0 0 24 24\" fill=\"currentColor\" class=\"h-6 w-6\"><path d=\"M11.47 3.84a.75.75 0 011.06 0l8.69 8.69a.75.75 0 101.06-1.06l-8.689-8.69a2.25 2.25 0 00-3.182 0l-8.69 8.69a.75.75 0 001.061 1.06l8.69-8.69z\"></path>\n                                        <path d=\"M12 5.432l8.159 8.159c.03.03.06.058.091.086v6.198c0 1.035-.84 1.875-1.875 1.875H15a.75.75 0 01-.75-.75v-4.5a.75.75 0 00-.75-.75h-3a.75.75 0 00-.75.75V21a.75.75 0 01-.75.75H5.625a1.875 1.875 0 01-1.875-1.875v-6.198a2.29 2.29 0 00.091-.086L12 5.43z\"></path></svg>\n                                    <span class=\"ml-3 text-sm font-medium duration-200 lg:sidebar-expanded:opacity-100 lg:opacity-0 2xl:opacity-100\">\n                                        Overview\n                                    </span></div></div>")));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(18, "\n                    \n                    ");

            // Services
            builder.OpenElement(19, "li");
            builder.OpenComponent<NavLink>(20);
            builder.AddAttribute(21, "class", MenuItemClass);
            builder.AddAttribute(22, "href", "/services");
            // Exact matching means a nested route such as /services/123 does not highlight this
            // item. Only /services itself does.
            builder.AddAttribute(23, "Match", NavLinkMatch.All);
            builder.AddAttribute(24, "ChildContent", (RenderFragment)(content =>
                content.AddMarkupContent(25, "<div class=\"flex items-center justify-between\"><div class=\"flex items-center\"><svg xmlns=\"http://www.w3.org/2000/svg\" viewBox=\"0 0 24 24\" fill=\"currentColor\" class=\"h-6 w-6\"><path d=\"M11.644 1.59a.75.75 0 01.712 0l9.75 5.25a.75.75 0 010 1.32l-9.75 5.25a.75.75 0 01-.712 0l-9.75-5.25a.75.75 0 010-1.32l9.75-5.25z\"></path>\n                                        <path d=\"M3.265 10.602l7.668 4.129a2.25 2.25 0 002.134 0l7.668-4.13 1.37.739a.75.75 0 010 1.32l-9.75 5.25a.75.75 0 01-.71 0l-9.75-5.25a.75.75 0 010-1.32l1.37-.738z\"></path>\n                                        <path d=\"M10.933 19.231l-7.668-4.13-1.37.739a.75.75 0 000 1.32l9.75 5.25c.221.12.489.12.71 0l9.75-5.25a.75.75 0 000-1.32l-1.37-.738-7.668 4.13a2.25 2.25 0 01-2.134-.001z\"></path></svg>\n                                    <span class=\"ml-3 text-sm font-medium duration-200 lg:sidebar-expanded:opacity-100 lg:opacity-0 2xl:opacity-100\">\n                                        Service\n                                    </span></div></div>")));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(26, "\n                    \n                    ");

            // Usage
            builder.OpenElement(27, "li");
            // From this item on, each li carries its own rounded and margin classes. The last:mb-0
            // variant drops the bottom margin for the final item in the list.
            builder.AddAttribute(28, "class", "rounded-lg mb-0.5 last:mb-0");
            builder.OpenComponent<NavLink>(29);
            builder.AddAttribute(30, "class", MenuItemClass);
            builder.AddAttribute(31, "href", "/usage");
            builder.AddAttribute(32, "Match", NavLinkMatch.All);
            builder.AddAttribute(33, "ChildContent", (RenderFragment)(content =>
                content.AddMarkupContent(34, "<div class=\"flex items-center justify-between\"><div class=\"flex items-center\"><svg xmlns=\"http://www.w3.org/2000/svg\" viewBox=\"0 0 24 24\" fill=\"currentColor\" class=\"h-6 w-6\"><path fill-rule=\"evenodd\" d=\"M2.25 13.5a8.25 8.25 0 018.25-8.25.75.75 0 01.75.75v6.75H18a.75.75 0 01.75.75 8.25 8.25 0 01-16.5 0z\" clip-rule=\"evenodd\"></path>\n                                        <path fill-rule=\"evenodd\" d=\"M12.75 3a.75.75 0 01.75-.75 8.25 8.25 0 018.25 8.25.75.75 0 01-.75.75h-7.5a.75.75 0 01-.75-.75V3z\" clip-rule=\"evenodd\"></path></svg>\n                                    <span class=\"ml-3 text-sm font-medium duration-200 lg:sidebar-expanded:opacity-100 lg:opacity-0 2xl:opacity-100\">\n                                        Usage\n                                    </span></div></div>")));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(35, "\n                    \n                    ");

            // Billing & payment
            builder.OpenElement(36, "li");
            builder.AddAttribute(37, "class", "rounded-lg mb-0.5 last:mb-0");
            builder.OpenComponent<NavLink>(38);
            builder.AddAttribute(39, "class", MenuItemClass);
            // Like the other items, this link is active only on the exact /billing path.
            builder.AddAttribute(40, "href", "/billing");
            builder.AddAttribute(41, "Match", NavLinkMatch.All);
            // The &nbsp; entities keep the multi-word label on one line inside the narrow panel.
            builder.AddAttribute(42, "ChildContent", (RenderFragment)(content =>
                content.AddMarkupContent(43, "<div class=\"flex items-center justify-between\"><div class=\"flex items-center\"><svg xmlns=\"http://www.w3.org/2000/svg\" viewBox=\"0 0 24 24\" fill=\"currentColor\" class=\"h-6 w-6\"><path d=\"M4.5 3.75a3 3 0 00-3 3v.75h21v-.75a3 3 0 00-3-3h-15z\"></path>\n                                        <path fill-rule=\"evenodd\" d=\"M22.5 9.75h-21v7.5a3 3 0 003 3h15a3 3 0 003-3v-7.5zm-18 3.75a.75.75 0 01.75-.75h6a.75.75 0 010 1.5h-6a.75.75 0 01-.75-.75zm.75 2.25a.75.75 0 000 1.5h3a.75.75 0 000-1.5h-3z\" clip-rule=\"evenodd\"></path></svg>\n                                    <span class=\"ml-3 text-sm font-medium duration-200 lg:sidebar-expanded:opacity-100 lg:opacity-0 2xl:opacity-100\">\n                                        Billing&nbsp;&&nbsp;Payment\n                                    </span></div></div>")));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(44, "\n                    \n                    ");

            // My profile
            builder.OpenElement(45, "li");
            builder.AddAttribute(46, "class", "rounded-lg mb-0.5 last:mb-0");
            builder.OpenComponent<NavLink>(47);
            builder.AddAttribute(48, "class", MenuItemClass);
            // The last of the five items. After it, three CloseElement calls close the ul, its
            // wrapper div and the space-y-8 container.
            builder.AddAttribute(49, "href", "/myprofile");
            builder.AddAttribute(50, "Match", NavLinkMatch.All);
            builder.AddAttribute(51, "ChildContent", (RenderFragment)(content =>
                content.AddMarkupContent(52, "<div class=\"flex items-center justify-between\"><div class=\"flex items-center\"><svg xmlns=\"http://www.w3.org/2000/svg\" viewBox=\"0 0 24 24\" fill=\"currentColor\" class=\"h-6 w-6\"><path fill-rule=\"evenodd\" d=\"M18.685 19.097A9.723 9.723 0 0021.75 12c0-5.385-4.365-9.75-9.75-9.75S2.25 6.615 2.25 12a9.723 9.723 0 003.065 7.097A9.716 9.716 0 0012 21.75a9.716 9.716 0 006.685-2.653zm-12.54-1.285A7.486 7.486 0 0112 15a7.486 7.486 0 015.855 2.812A8.224 8.224 0 0112 20.25a8.224 8.224 0 01-5.855-2.438zM15.75 9a3.75 3.75 0 11-7.5 0 3.75 3.75 0 017.5 0z\" clip-rule=\"evenodd\"></path></svg>\n                                    <span class=\"ml-3 text-sm font-medium duration-200 lg:sidebar-expanded:opacity-100 lg:opacity-0 2xl:opacity-100\">\n                                        My&nbsp;Profile\n                                    </span></div></div>")));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(53, "\n\n        \n        ");
            // The expand/collapse button is hidden below lg and again at 2xl, where the panel
            // width is fixed, so it shows only between those breakpoints. mt-auto pushes it to the
            // bottom of the flex column. The arrow rotates 180 degrees while the panel is
            // expanded.
            builder.AddMarkupContent(54, "<div class=\"mt-auto hidden justify-end pt-3 lg:inline-flex 2xl:hidden\"><div class=\"px-3 py-2\"><button onclick=\"ToggleSidebar()\"><span class=\"sr-only\">Expand / collapse sidebar</span>\n                    <svg class=\"h-6 w-6 sidebar-expanded:rotate-180 fill-current\" viewBox=\"0 0 24 24\"><path class=\"text-slate-400\" d=\"M19.586 11l-5-5L16 4.586 23.414 12 16 19.414 14.586 18l5-5H7v-2z\"></path>\n                        <path class=\"text-slate-600\" d=\"M3 23H1V1h2z\"></path></svg></button></div></div>");
            // Closes the sidebar panel and then the outer wrapper, matching the two opening divs.
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
