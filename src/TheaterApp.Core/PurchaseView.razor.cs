/*
 * Shows one purchase, found by the confirmation number in the route, as a detail page with poster,
 * a server-provided image for that number, show details, tickets and total. OnInitialized loads
 * nothing itself; it only hooks Refresh to NetworkStateChanged. Each time that event fires,
 * Refresh passes the connectivity to the data store, reloads all purchases, picks the match and
 * requests a re-render. Until a match is found, purchase stays null and BuildRenderTree emits
 * nothing. Dispose removes the handler.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using TheaterApp.Core.Shared;
using TheaterApp.Core.Models;
using TheaterApp.Core.Services;
using VijayAnand.MauiToolkit.Core.Services;
using System.Linq;

namespace TheaterApp.Core;

[Route("/purchase/{ConfirmationNumber}")]
public class PurchaseView : NetworkAwareComponent, IDisposable
{
    /// <summary>
    /// Bound from the route segment; Refresh compares it to each purchase's number with ordinal,
    /// case-sensitive string equality, so a number differing only in case finds no purchase.
    /// </summary>
    [Parameter] public string ConfirmationNumber { get; set; } = default!;

    /// <summary>
    /// Null before the first Refresh completes and whenever no stored purchase matches; in both
    /// cases the page renders blank.
    /// </summary>
    private Purchase? purchase;

    [Inject] protected NavigationManager navigator { get; set; } = default!;
    [Inject] protected IGeolocationService geolocationService { get; set; } = default!;
    [Inject] protected IDataStore dataStore { get; set; } = default!;
    [Inject] protected AppState appState { get; set; } = default!;
    [Inject] protected INavigationService navigationService { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Returning here leaves the render tree empty, so the page shows nothing rather than
        // reading members of a null purchase.
        if (purchase == null)
        {
            return;
        }

        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "purchaseDetail__section");
        // The back button is plain markup calling the browser's history.back(), so it returns to
        // whatever page came before in the history, not to a fixed route.
        builder.AddMarkupContent(2, "<button onclick=\"history.back();\" class=\"button__back\"><i class=\"fa-solid fa-chevron-left\"></i> Back</button>");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "purchaseDetail__container");

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "purchaseDetail__poster");
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "purchaseDetail__movie");
        builder.AddContent(9, purchase.FeatureName);
        builder.CloseElement();
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "purchaseDetail__movieImg");
        builder.OpenElement(12, "img");
        builder.AddAttribute(13, "src", purchase.Poster);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "purchaseDetail__qrContainer");
        builder.OpenElement(16, "img");
        builder.AddAttribute(17, "class", "purchaseDetail__qr");
        // The image source is the company base URL plus a query with the confirmation number
        // appended as the value parameter, so the server decides what the image shows for that
        // number.
        builder.AddAttribute(18, "src", CompanySettings.BaseUrl + "theater/ConfirmationCode?value=" + purchase.ConfirmationNumber);
        builder.CloseElement();
        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "purchaseDetail__confirmation");
        builder.AddContent(21, "Confirmation Number: ");
        builder.AddContent(22, purchase.ConfirmationNumber);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "purchaseDetail__showDetails");

        builder.OpenElement(25, "div");
        builder.AddAttribute(26, "class", "purchaseDetail__row");
        builder.OpenElement(27, "div");
        builder.AddAttribute(28, "class", "purchaseDetail__rowItem purchaseDetail__locationName");
        builder.AddMarkupContent(29, "<span class=\"purchaseDetail__label\"><i class=\"fas fa-location-pin purchaseDetail__icon\"></i> Location</span>");
        builder.AddContent(30, purchase.Location);
        builder.CloseElement();
        builder.OpenElement(31, "div");
        builder.AddAttribute(32, "class", "purchaseDetail__rowItem purchaseDetail__auditorium");
        builder.AddMarkupContent(33, "<span class=\"purchaseDetail__label\"><i class=\"fas fa-video purchaseDetail__icon\"></i> Auditorium</span>");
        builder.AddContent(34, purchase.Auditorium);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(35, "div");
        builder.AddAttribute(36, "class", "purchaseDetail__row");
        builder.OpenElement(37, "div");
        builder.AddAttribute(38, "class", "purchaseDetail__rowItem purchaseDetail__time");
        builder.AddMarkupContent(39, "<span class=\"purchaseDetail__label\"><i class=\"fas fa-calendar purchaseDetail__icon\"></i> ShowTime</span>");
        // The g format writes the short date followed by the short time, as set by the current
        // culture.
        builder.AddContent(40, purchase.PerformanceStart.ToString("g"));
        builder.CloseElement();
        builder.OpenElement(41, "div");
        builder.AddAttribute(42, "class", "purchaseDetail__rowItem purchaseDetail__seats");
        builder.AddMarkupContent(43, "<span class=\"purchaseDetail__label\"><i class=\"fas fa-couch purchaseDetail__icon\"></i> Seats</span>");
        // A null Seats list renders as an empty value; otherwise seats are joined with comma and
        // space, so A1 and A2 show as "A1, A2".
        builder.AddContent(44, string.Join(", ", purchase.Seats ?? Array.Empty<string>()));
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(45, "div");
        builder.AddAttribute(46, "class", "purchaseDetail__row");
        builder.OpenElement(47, "div");
        builder.AddAttribute(48, "class", "purchaseDetail__rowItem purchaseDetail__rowItem--center purchase__ticketList");
        builder.AddMarkupContent(49, "<span class=\"purchaseDetail__label\"><i class=\"fas fa-ticket purchaseDetail__icon\"></i> Tickets</span>");
        // The Tickets heading is always written, and a null list just yields no rows under it.
        // Sequence numbers 50 to 58 repeat on each pass, which is expected because they mark
        // source positions, not items.
        foreach (Ticket ticket in purchase.Tickets ?? Array.Empty<Ticket>())
        {
            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "class", "purchaseDetail__ticketItem");
            builder.OpenElement(52, "span");
            builder.AddAttribute(53, "class", "purchase__ticketQuantity");
            builder.AddContent(54, ticket.Quantity.ToString());
            builder.CloseElement();
            builder.AddContent(55, " ");
            builder.OpenElement(56, "span");
            builder.AddAttribute(57, "class", "purchase__ticketName");
            builder.AddContent(58, ticket.Name);
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(59, "div");
        builder.AddAttribute(60, "class", "purchaseDetail__row");
        builder.OpenElement(61, "div");
        builder.AddAttribute(62, "class", "purchaseDetail__rowItem purchaseDetail__rowItem--center purchaseDetail__orderTotal");
        // The dollar sign is part of the label markup, and Total follows in its default string
        // form, so no currency formatting or rounding happens here.
        builder.AddMarkupContent(63, "<span class=\"purchaseDetail__label\"><i class=\"fas fa-money-bill purchaseDetail__icon\"></i> Order Total</span> $");
        builder.AddContent(64, purchase.Total);
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();

        NetworkStateChanged += Refresh;
    }

    /// <summary>
    /// Declared async void to serve as the event handler. Nothing awaits it, so the explicit
    /// StateHasChanged after the load is what makes the new data appear.
    /// </summary>
    async void Refresh(bool connected)
    {
        // The store is told the new connectivity first, so the GetPurchases call that follows runs
        // with it.
        dataStore.UpdateNetworkStatus(connected);

        var purchases = await dataStore.GetPurchases();
        // If several stored purchases share the number, the one with the latest OccurredAt wins.
        // With none, FirstOrDefault returns null and the page goes blank.
        purchase = purchases
            .OrderByDescending(p => p.OccurredAt)
            .FirstOrDefault(p => p.ConfirmationNumber == ConfirmationNumber);

        StateHasChanged();

        appState.CurrentPath = $"Purchase/{ConfirmationNumber}";
    }

    public void Dispose()
    {
        // Removing the handler keeps later network changes from refreshing and re-rendering a
        // disposed component.
        NetworkStateChanged -= Refresh;
    }
}
