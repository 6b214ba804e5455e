/*
 * Shows a stack of amber pop-up messages in the top-right corner. The component subscribes to
 * ToastService.OnShow on initialization and unsubscribes in Dispose. Each ShowToast call appends a
 * (message, level) pair, re-renders, and starts a five-second timer that removes that pair and
 * re-renders again. Only the message text is displayed, so every toast looks the same whatever its
 * level. The close button on any toast clears all of them.
 */
using ValdeBex.MyAccount.Client.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

namespace ValdeBex.MyAccount.Client.Shared
{
    public class Toast : ComponentBase, IDisposable
    {
        [Inject]
        private ToastService ToastService { get; set; }

        /// <summary>
        /// Holds (message, level) pairs in arrival order. Tuples compare by value, so two identical
        /// toasts are equal entries. Each timer's Remove then deletes the first equal one: showing
        /// "Saved" twice adds two entries, and each of the two timers removes one.
        /// </summary>
        private List<(string, string)> messages = new List<(string, string)>();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // With no messages nothing is rendered, so the fixed container leaves the page
            // entirely.
            if (!messages.Any())
            {
                return;
            }

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "fixed top-5 right-3 md:right-10 mx-auto flex flex-col items-center space-y-2 z-50");
            // Iterates a copy of the list rather than the field itself.
            foreach (var message in messages.ToList())
            {
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "inline-flex min-w-80 px-4 py-2 rounded-full text-sm bg-amber-100 border border-amber-200 text-amber-600");
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "flex w-full justify-between items-start");
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "flex");
                builder.AddMarkupContent(8, "<svg class=\"w-4 h-4 shrink-0 fill-current opacity-80 mt-[3px] mr-3\" viewBox=\"0 0 16 16\"><path d=\"M8 0C3.6 0 0 3.6 0 8s3.6 8 8 8 8-3.6 8-8-3.6-8-8-8zm0 12c-.6 0-1-.4-1-1s.4-1 1-1 1 .4 1 1-.4 1-1 1zm1-3H7V4h2v5z\"></path></svg>\n                        ");
                builder.OpenElement(9, "div");
                builder.AddContent(10, message.Item1);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(11, "\n                    ");
                builder.OpenElement(12, "button");
                builder.AddAttribute(13, "class", "opacity-70 hover:opacity-80 ml-3 mt-[3px]");
                // Binds the click to RemoveAll, so closing any single toast dismisses every toast
                // shown.
                builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RemoveAll));
                builder.AddMarkupContent(15, "<div class=\"sr-only\">Close</div>\n                        ");
                builder.AddMarkupContent(16, "<svg class=\"w-4 h-4 fill-current\"><path d=\"M7.95 6.536l4.242-4.243a1 1 0 111.415 1.414L9.364 7.95l4.243 4.242a1 1 0 11-1.415 1.415L7.95 9.364l-4.243 4.243a1 1 0 01-1.414-1.415L6.536 7.95 2.293 3.707a1 1 0 011.414-1.414L7.95 6.536z\"></path></svg>");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        protected override void OnInitialized()
        {
            ToastService.OnShow += ShowToast;
        }

        private void ShowToast(string message, string level)
        {
            // Add the message to our buffer
            var toastMessage = (message, level);
            messages.Add(toastMessage);
            StateHasChanged();

            // Remove the message after 5 seconds
            System.Timers.Timer timer = new System.Timers.Timer(5000);

            // System.Timers.Timer raises Elapsed on a thread-pool thread, so the re-render goes
            // through InvokeAsync. The timer auto-resets by default, so disposing it inside the
            // handler is what makes it fire only once.
            timer.Elapsed += (sender, args) =>
            {
                messages.Remove(toastMessage);

                InvokeAsync(StateHasChanged);

                timer.Dispose();
            };

            timer.Start();
        }

        public void Dispose()
        {
            // Detaches from the service so it stops calling ShowToast on this instance once the
            // component is removed.
            ToastService.OnShow -= ShowToast;
        }

        private void RemoveAll()
        {
            // Replaces the list rather than clearing it. Timers that are still pending then run
            // Remove against the new list.
            messages = new List<(string, string)>();
            InvokeAsync(StateHasChanged);
        }
    }
}
