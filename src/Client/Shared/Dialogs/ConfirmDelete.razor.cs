/*
 * Shows a full-screen blurred overlay asking whether to delete an item, with Cancel and Delete
 * buttons. Both buttons report through the same Action callback. Cancel sends string.Empty and
 * Delete sends ItemId, so the receiver tells the choice apart only by the string. An empty ItemId
 * would make the two buttons indistinguishable.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Threading.Tasks;

namespace ValdeBex.MyAccount.Client.Shared.Dialogs;

public class ConfirmDelete: ComponentBase
{
    [Parameter] public string ItemId { get; set; }

    [Parameter] public EventCallback<string> Action { get; set; }


    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // z-50 together with fixed full-screen sizing lays the dialog over the whole page, not
        // just inside its parent.
        builder.AddAttribute(1, "class", "fixed top-0 left-0 flex h-full w-full justify-center bg-slate-300/60 backdrop-blur-sm transition-all duration-500 ease-in-out z-50");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "my-auto");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "w-max rounded-3xl bg-slate-50 p-3 md:p-6");
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "p-3 md:p-6");
        builder.AddMarkupContent(8, "<p class=\"text-lg\">Delete this item?</p>\n                ");
        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "mt-6 md:mt-10 flex justify-between");

        builder.OpenElement(11, "button");
        builder.AddAttribute(12, "class", "mr-6 w-32 rounded-xl border border-green-400 bg-green-100 py-2 transition ease-in-out hover:border-green-600 hover:bg-green-200");
        // string.Empty marks the choice as cancelled, because the callback carries a string and
        // not a separate yes or no flag.
        builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAction(string.Empty)));
        builder.AddContent(14, "Cancel");
        builder.CloseElement();
        builder.AddMarkupContent(15, "\n                    ");

        builder.OpenElement(16, "button");
        builder.AddAttribute(17, "class", "ml-6 w-32 rounded-xl border border-red-400 bg-red-100 py-2 transition ease-in-out hover:border-red-600 hover:bg-red-200");
        // The lambda reads ItemId when the click happens, so it sends the value the parent had
        // last set, not the value at render time.
        builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAction(ItemId)));
        builder.AddContent(19, "Delete");
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        // Five closes unwind the button row, the padded box, the rounded card, the my-auto wrapper
        // and the overlay.
        builder.CloseElement();
    }


    /// <summary>
    /// EventCallback.Factory.Create was given this as the receiver, so after the awaited callback
    /// finishes, Blazor also re-renders this component.
    /// </summary>
    private async Task OnAction(string result)
    {
        await Action.InvokeAsync(result);
    }
}
