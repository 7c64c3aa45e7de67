/*
 * Lists every stored purchase as a link to its detail page, split into upcoming and past groups.
 * OnInitialized only subscribes Refresh to NetworkStateChanged. Refresh reports connectivity to
 * the data store, reloads the purchases and requests a render. While purchases is null, only the
 * empty section and list wrappers render. The grouping is recomputed from the clock on every
 * render, so a purchase moves to the past group on the first render after its cutoff passes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using TheaterApp.Core.Shared;
using TheaterApp.Core.Models;
using TheaterApp.Core.Services;
using VijayAnand.MauiToolkit.Core.Services;
using System.Linq;

namespace TheaterApp.Core;

[Route("/purchases")]
public class PurchasesView : NetworkAwareComponent, IDisposable
{
    /// <summary>
    /// Null until the first Refresh completes; each refresh replaces it as a whole.
    /// </summary>
    private IEnumerable<Purchase>? purchases;

    [Inject] protected NavigationManager navigator { get; set; } = default!;
    [Inject] protected IGeolocationService geolocationService { get; set; } = default!;
    [Inject] protected IDataStore dataStore { get; set; } = default!;
    [Inject] protected AppState appState { get; set; } = default!;
    [Inject] protected INavigationService navigationService { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "purchases__section");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "purchases__list");

        // Without loaded purchases even the Upcoming heading is skipped, leaving an empty list
        // container.
        if (purchases != null)
        {
            // Shows that began within the last 30 minutes still count as upcoming. At 19:00 the
            // cutoff is 18:30, so an 18:45 start is upcoming and an 18:00 start is past.
            DateTime cutoff = DateTime.Now.AddMinutes(-30);
            // Both groups list the latest performance first, and purchases for the same
            // performance show the newest purchase first. The queries are deferred, so each Any
            // and foreach below re-runs the sort and filter over purchases.
            var ordered = purchases
                .OrderByDescending(p => p.PerformanceStart)
                .ThenByDescending(p => p.OccurredAt);
            var upcoming = ordered.Where(p => p.PerformanceStart >= cutoff);
            var past = ordered.Where(p => p.PerformanceStart <= cutoff);

            // The Upcoming heading is written even when that group is empty, followed by a zero
            // message. The Past heading appears only when past items exist.
            builder.AddMarkupContent(4, "<div class=\"purchases__sectionTitle\">Upcoming Movies</div>");

            if (upcoming.Any())
            {
                foreach (var item in upcoming)
                {
                    // Sequence numbers stay fixed across iterations because they identify source
                    // positions; repeated loop output is diffed by its order.
                    builder.OpenElement(5, "div");
                    builder.AddAttribute(6, "class", "purchases__item");
                    builder.OpenElement(7, "a");
                    builder.AddAttribute(8, "class", "purchases__itemLink");
                    // Each item links to /purchase/{number}, the route from which PurchaseView
                    // reads its ConfirmationNumber.
                    builder.AddAttribute(9, "href", "/purchase/" + item.ConfirmationNumber);

                    // Only upcoming items get a poster. Past items below omit the poster and the
                    // auditorium, and add the purchases__item--past class.
                    builder.OpenElement(10, "div");
                    builder.AddAttribute(11, "class", "purchases__poster");
                    builder.OpenElement(12, "img");
                    builder.AddAttribute(13, "src", item.Poster);
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.OpenElement(14, "div");
                    builder.AddAttribute(15, "class", "purchases__info");
                    builder.OpenElement(16, "div");
                    builder.AddAttribute(17, "class", "purchases__movieName");
                    builder.AddContent(18, item.FeatureName);
                    builder.CloseElement();

                    builder.OpenElement(19, "div");
                    builder.AddAttribute(20, "class", "purchases__movieDetails");
                    builder.OpenElement(21, "div");
                    builder.AddAttribute(22, "class", "purchases__location");
                    builder.AddMarkupContent(23, "<i class=\"fas fa-location-pin purchases__icon\"></i> ");
                    builder.AddContent(24, item.Location);
                    builder.CloseElement();
                    builder.OpenElement(25, "div");
                    builder.AddAttribute(26, "class", "purchase__time");
                    builder.AddMarkupContent(27, "<i class=\"fas fa-calendar purchases__icon\"></i> ");
                    builder.AddContent(28, item.PerformanceStart.ToString("g"));
                    builder.CloseElement();
                    builder.OpenElement(29, "div");
                    builder.AddAttribute(30, "class", "purchases__auditorium");
                    builder.AddMarkupContent(31, "<i class=\"fas fa-video purchases__icon\"></i> ");
                    builder.AddContent(32, item.Auditorium);
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
            else
            {
                builder.AddMarkupContent(33, "<div class=\"purchases__message\">0 Upcoming Movies</div>");
            }

            if (past.Any())
            {
                builder.AddMarkupContent(34, "<div class=\"purchases__sectionTitle\">Past Movies</div>");

                foreach (var item in past)
                {
                    builder.OpenElement(35, "div");
                    builder.AddAttribute(36, "class", "purchases__item purchases__item--past");
                    builder.OpenElement(37, "a");
                    builder.AddAttribute(38, "class", "purchases__itemLink");
                    builder.AddAttribute(39, "href", "/purchase/" + item.ConfirmationNumber);

                    builder.OpenElement(40, "div");
                    builder.AddAttribute(41, "class", "purchases__info");
                    builder.OpenElement(42, "div");
                    builder.AddAttribute(43, "class", "purchases__movieName");
                    builder.AddContent(44, item.FeatureName);
                    builder.CloseElement();

                    builder.OpenElement(45, "div");
                    builder.AddAttribute(46, "class", "purchases__movieDetails");
                    builder.OpenElement(47, "div");
                    builder.AddAttribute(48, "class", "purchases__location");
                    builder.AddMarkupContent(49, "<i class=\"fas fa-location-pin purchases__icon\"></i> ");
                    builder.AddContent(50, item.Location);
                    builder.CloseElement();
                    builder.OpenElement(51, "div");
                    builder.AddAttribute(52, "class", "purchase__time");
                    builder.AddMarkupContent(53, "<i class=\"fas fa-calendar purchases__icon\"></i> ");
                    builder.AddContent(54, item.PerformanceStart.ToString("g"));
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();

        NetworkStateChanged += Refresh;
    }

    /// <summary>
    /// Runs on every NetworkStateChanged event. Connectivity goes to the store before the reload so
    /// GetPurchases runs with it. StateHasChanged then shows the result, since nothing awaits this
    /// async void handler.
    /// </summary>
    async void Refresh(bool connected)
    {
        dataStore.UpdateNetworkStatus(connected);
        purchases = await dataStore.GetPurchases();
        StateHasChanged();
        appState.CurrentPath = "Purchases";
    }

    public void Dispose()
    {
        // Unsubscribing stops network changes from refreshing a disposed list.
        NetworkStateChanged -= Refresh;
    }
}
