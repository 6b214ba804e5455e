/*
 * Shows a full-screen modal asking the user to confirm enabling automatic charging of their card.
 * No and Yes buttons both call Action, with false and true respectively. The dialog keeps no state
 * of its own; the parent decides what happens and whether the dialog stays on screen.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace ValdeBex.MyAccount.Client.Shared.Dialogs;

public class ConfirmSetAutoPay: ComponentBase
{
    [Parameter] public EventCallback<bool> Action { get; set; }


    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "fixed top-0 left-0 z-50 flex h-full w-full justify-center bg-slate-300/60 backdrop-blur-sm transition-all duration-500 ease-in-out");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "my-auto");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "mx-2 rounded-3xl bg-slate-50 p-3 md:p-6");
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "p-3 md:p-6");
        // The question and explanation are fixed text, so they go in as one markup string instead
        // of separate element calls.
        builder.AddMarkupContent(8, "<div><p class=\"text-lg mb-0.5\">Enable Auto Pay?</p>\n                    <p class=\"break-words text-wrap\">Make sure you want to allow us to automatically charge your card</p></div>\n                ");
        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "mt-6 flex justify-between md:mt-10");

        builder.OpenElement(11, "button");
        builder.AddAttribute(12, "class", "ml-6 w-32 rounded-xl border border-red-400 bg-red-100 py-2 transition ease-in-out hover:border-red-600 hover:bg-red-200");
        // No passes false. It is the first button in the row, so with justify-between it sits on
        // the left.
        builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAction(false)));
        builder.AddContent(14, "No");
        builder.CloseElement();
        builder.AddMarkupContent(15, "\n                    ");

        builder.OpenElement(16, "button");
        builder.AddAttribute(17, "class", "mr-6 w-32 rounded-xl border border-green-400 bg-green-100 py-2 transition ease-in-out hover:border-green-600 hover:bg-green-200");
        // Yes passes true and sits on the right. Only this path signals consent to automatic
        // charging.
        builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAction(true)));
        builder.AddContent(19, "Yes");
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        // The five closes match the five divs opened above, from the button row out to the
        // overlay.
        builder.CloseElement();
    }


    /// <summary>
    /// The result goes unchanged to the parent through Action. Because the callback's receiver is
    /// this component, it re-renders once the parent's handler completes.
    /// </summary>
    private async Task OnAction(bool result)
    {
        await Action.InvokeAsync(result);
    }
}
