/*
 * Wraps every routed page in an AuthorizeView that picks one of three renderings. For a signed-in
 * user it shows the sidebar-and-header shell around the page body, except on onboarding and
 * authentication URLs, where the body is shown bare. While the authentication state is still being
 * resolved it shows a static loading screen, and for an anonymous user it shows the body alone. On
 * initialization it reads the authentication state once and, if the user is authenticated, asks
 * CustomerService to load the session user.
 */
using ValdeBex.MyAccount.Client.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using System.Security.Claims;

namespace ValdeBex.MyAccount.Client.Shared
{
    public class MainLayout : LayoutComponentBase
    {
        [Inject]
        private CustomerService CustomerService { get; set; }

        [Inject]
        private AuthenticationStateProvider AuthenticationStateProvider { get; set; }

        [Inject]
        private GlobalStateService globalStateService { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        private ClaimsPrincipal? user;

        private bool ShowSidebarAndHeader
        {
            get
            {
                return !NavigationManager.Uri.Contains("/onboarding") && !NavigationManager.Uri.Contains("/authentication");
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AuthorizeView>(0);
            // The lambdas ignore the AuthenticationState context and hand back the private render
            // methods as fragments. The sequence numbers here and inside those methods are the
            // renderer's diff keys and must stay fixed for each call site.
            builder.AddAttribute(1, "Authorized", (RenderFragment<AuthenticationState>)(context => RenderAuthorized));
            builder.AddAttribute(15, "Authorizing", (RenderFragment)RenderAuthorizing);
            builder.AddAttribute(17, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => RenderNotAuthorized));
            builder.CloseComponent();
        }

        private void RenderAuthorized(RenderTreeBuilder builder)
        {
            // Returns early so the onboarding and authentication pages fill the screen without the
            // sidebar or header.
            if (!ShowSidebarAndHeader)
            {
                builder.AddContent(14, Body);
                return;
            }

            // Builds a flex row holding the sidebar and a scrollable column, which holds the
            // header and a main area containing Body. The four CloseElement calls at the end close
            // the inner div, main, the column and the row, in that reverse order.
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "flex flex-row h-screen bg-slate-50 overflow-hidden");
            builder.OpenComponent<SideBar>(4);
            builder.CloseComponent();
            builder.AddMarkupContent(5, "\n\n                \n                ");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "relative flex flex-col bg-slate-50 flex-1 overflow-y-auto overflow-x-hidden");
            builder.OpenComponent<HeaderLayout>(8);
            builder.CloseComponent();
            builder.AddMarkupContent(9, "\n\n                    ");
            builder.OpenElement(10, "main");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "px-4 sm:px-6 lg:px-8 py-8 bg-slate-50 w-full max-w-9xl mx-auto");
            builder.AddContent(13, Body);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderAuthorizing(RenderTreeBuilder builder)
        {
            // Static markup with no dynamic values: a hidden progress indicator plus a centered
            // logo, the word "Authorizing" and an animated image.
            builder.AddMarkupContent(16, "<div id=\"app\" class=\"w-full\"><svg class=\"loading-progress hidden\"><circle r=\"40%\" cx=\"50%\" cy=\"50%\"></circle>\n                <circle r=\"40%\" cx=\"50%\" cy=\"50%\"></circle></svg>\n            <div class=\"loading-progress-text hidden\"></div>\n\n            <div class=\"w-52 lg:w-96 mt-96 mx-auto content-center align-middle\"><div class=\"w-full\"><img src=\"/images/logo-melritec.png\" class=\"w-full\" alt=\"melritec logo\"></div>\n                <div class=\"mx-auto w-fit\"><p class=\"text-xl font-bold text-center\">Authorizing</p>\n                    <img src=\"/images/loading-h.gif\" class=\"w-52\" alt=\"loading animation\"></div></div></div>");
        }

        private void RenderNotAuthorized(RenderTreeBuilder builder)
        {
            // An anonymous user sees only the routed page, with no sidebar or header, whatever the
            // URL.
            builder.AddContent(18, Body);
        }

        /// <summary>
        /// Runs once per layout instance. The property pattern treats a null Identity the same as
        /// an unauthenticated one. Any return value of GetSessionUser is not used here.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            var authState = await AuthenticationStateProvider.GetAuthenticationStateAsync();
            user = authState.User;

            if (user.Identity is { IsAuthenticated: true })
            {
                await CustomerService.GetSessionUser();
            }

        }
    }
}
