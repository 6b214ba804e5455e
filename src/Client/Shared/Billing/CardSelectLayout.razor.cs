/*
 * Renders one saved payment card as a single row with a brand logo, "Ending with" and the last
 * four digits, and the expiry month and year. Before it builds any markup, the switch writes a
 * display name into the card's Issuer and a logo URL into its Iin, both chosen from the brand
 * string. The img then uses Iin as its src. The markup is built by hand with RenderTreeBuilder,
 * and each element keeps a fixed sequence number.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Stripe;

namespace ValdeBex.MyAccount.Client.Shared.Billing;

public class CardSelectLayout: ComponentBase
{
    [Parameter] public PaymentMethod paymentMethod { get; set; }


    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The sequence numbers are constant per position, so Blazor can diff one render against
        // the next; a new element needs a number not already used here.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex items-center justify-between");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "flex items-center");

        var card = paymentMethod.Card;
        // A brand outside the three cases falls to default, so "discover" gives Issuer "discover"
        // and an empty img src, and only the alt text names the brand.
        switch (card.Brand)
        {
            case "amex":
                card.Issuer = "American Express";
                card.Iin = "https://js.stripe.com/v3/fingerprinted/img/amex-a49b82f46c5cd6a96a6e418a6ca1717c.svg";
                break;
            case "visa":
                card.Issuer = "Visa";
                card.Iin = "https://js.stripe.com/v3/fingerprinted/img/visa-729c05c240c4bdb47b03ac81d9945bfe.svg";
                break;
            case "mastercard":
                card.Issuer = "Mastercard";
                card.Iin = "https://js.stripe.com/v3/fingerprinted/img/mastercard-4d8844094130711885b5e41b28c9848f.svg";
                break;
            default:
                card.Issuer = card.Brand;
                card.Iin = "";
                break;
        }

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "my-auto mr-2");
        builder.OpenElement(6, "img");
        builder.AddAttribute(7, "src", card.Iin);
        builder.AddAttribute(8, "alt", card.Brand);
        builder.AddAttribute(9, "class", "h-full");
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(10, "\n        ");

        builder.OpenElement(11, "div");
        builder.AddContent(12, "Ending with ");
        builder.OpenElement(13, "span");
        builder.AddAttribute(14, "class", "text-slate-800");
        builder.AddContent(15, card.Last4);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(16, "\n    \n    ");

        builder.OpenElement(17, "div");
        builder.AddAttribute(18, "class", "ml-2 italic");
        builder.AddContent(19, "Expires ");
        // ExpMonth and ExpYear go in as separate content nodes around "/", so month 4 and year
        // 2027 display as "4/2027" with no zero padding.
        builder.AddContent(20, card.ExpMonth);
        builder.AddContent(21, "/");
        builder.AddContent(22, card.ExpYear);
        builder.CloseElement();
        // The first CloseElement shuts the div with class ml-2 italic, and this one shuts the
        // outer flex row opened first.
        builder.CloseElement();
    }

}
