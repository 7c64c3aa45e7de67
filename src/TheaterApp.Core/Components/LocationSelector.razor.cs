/*
 * Renders a dropdown of locations from the shared AppState. A bar shows the selected location's
 * name, or a prompt when none is selected. The menu lists every location with its address, a phone
 * link and, when there is more than one location, a star that marks it as preferred. The component
 * subscribes to AppState.OnChanged when it initializes and unsubscribes in Dispose, so any change
 * to the shared state re-renders it. Picking an entry stores the selection in AppState and closes
 * the menu. Toggling a star saves the preference through IDataStore, mirrors it in AppState and,
 * if the location became preferred, also selects it and navigates to the current page's link for
 * that location.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using TheaterApp.Core.Models;
using TheaterApp.Core.Services;
using Microsoft.AspNetCore.WebUtilities;

namespace TheaterApp.Core.Components;

#nullable disable warnings

public class LocationSelector : ComponentBase, IDisposable
{
    [Inject]
    private NavigationManager navigator { get; set; }

    [Inject]
    private AppState appState { get; set; }

    [Inject]
    private IDataStore dataStore { get; set; }

    /// <summary>
    /// Menu visibility is per instance. It starts closed, flips on each click of the bar, and is
    /// forced closed after a selection or after a location becomes preferred.
    /// </summary>
    private bool IsHidden { get; set; } = true;

    private readonly string locationSelectorSelectYourLocationText = "Select Location";
    private readonly string preferredLocationString = "preferred location";

    /// <summary>
    /// Sequence numbers are constants tied to each call site, so the renderer's diff can match
    /// frames between renders. Every item in the loop reuses the same numbers.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Nothing renders while Locations is null. A later OnChanged raise calls StateHasChanged,
        // which runs this method again.
        if (appState.Locations != null)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "locationSelector");
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, args => OnDropdownClick(args)));
            __builder.AddAttribute(4, "class", "dropdown__selector");
            if (appState.SelectedLocation != null)
            {
                __builder.OpenElement(5, "div");
                // The modifier class is added only when the selected location is preferred, giving
                // "dropdown__selectorTextWrp dropdown__selectorTextWrp--preferred". Otherwise only
                // a harmless trailing space is left.
                __builder.AddAttribute(6, "class", ("dropdown__selectorTextWrp " + (appState.SelectedLocation.IsPreferred ? "dropdown__selectorTextWrp--preferred" : "")));
                __builder.OpenElement(7, "span");
                __builder.AddAttribute(8, "class", "dropdown__text dropdown__text--large dropdown__text--locName");
                // Two non-breaking spaces pad the name so that HTML whitespace collapsing cannot
                // remove them.
                __builder.AddContent(9, "\u00A0\u00A0");
                __builder.AddContent(10, appState.SelectedLocation.Name);
                __builder.CloseElement();
                __builder.CloseElement();
            }
            else
            {
                __builder.OpenElement(11, "div");
                __builder.AddAttribute(12, "class", "dropdown__selectorTextWrp");
                __builder.AddContent(13, locationSelectorSelectYourLocationText);
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.AddMarkupContent(14, "\r\n        ");
            __builder.OpenElement(15, "div");
            __builder.AddAttribute(16, "class", "dropdown__menuWrp");
            // Blazor writes a bool attribute only when it is true, so the menu is shown by
            // dropping the hidden attribute.
            __builder.AddAttribute(17, "hidden", IsHidden);
            __builder.OpenElement(18, "div");
            __builder.AddAttribute(19, "class", "dropdown__menu");
            foreach (Location location in appState.Locations)
            {
                __builder.OpenElement(20, "div");
                __builder.AddAttribute(21, "class", "dropdown__option");
                __builder.OpenElement(22, "div");
                __builder.AddAttribute(23, "class", "dropdown__inner");
                __builder.OpenElement(24, "div");
                __builder.AddAttribute(25, "class", "dropdown__info");
                __builder.OpenElement(26, "a");
                __builder.AddAttribute(27, "class", "dropdown__link");
                // href "#" keeps the anchor clickable; as in the grid, preventDefault keeps it from
                // navigating.
                __builder.AddAttribute(28, "href", "#");
                // Since C# 5, foreach gives each iteration its own variable, so each handler
                // captures and selects its own location.
                __builder.AddAttribute(29, "onclick", EventCallback.Factory.Create(this, () => SelectLocation(location)));
                __builder.AddEventPreventDefaultAttribute(64, "onclick", true);
                __builder.OpenElement(30, "strong");
                __builder.AddAttribute(31, "class", "dropdown__title");
                __builder.AddContent(32, location.Name);
                __builder.CloseElement();
                __builder.AddMarkupContent(33, "\r\n                                    ");
                __builder.OpenElement(34, "span");
                __builder.AddAttribute(35, "class", "dropdown__address");
                __builder.AddContent(36, location.Address1);
                __builder.CloseElement();
                __builder.AddMarkupContent(37, "\r\n                                    ");
                __builder.OpenElement(38, "span");
                __builder.AddAttribute(39, "class", "dropdown__detail");
                __builder.AddContent(40, location.City);
                __builder.AddContent(41, ", ");
                __builder.AddContent(42, location.StateCode);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(43, "\r\n                            ");
                __builder.OpenElement(44, "div");
                __builder.AddAttribute(45, "class", ("dropdown__prefBlock locPref " + (location.IsPreferred ? "locPref--preferred" : "")));
                __builder.OpenElement(46, "div");
                __builder.AddAttribute(47, "class", "locPref__row");
                // The star and its label appear only when there is more than one location. Count()
                // enumerates Locations again for every item.
                if (appState.Locations.Count() > 1)
                {
                    __builder.OpenElement(48, "div");
                    __builder.AddAttribute(49, "class", "locPref__checkBlock");
                    __builder.OpenElement(50, "span");
                    __builder.AddAttribute(51, "class", "clickable ");
                    __builder.OpenElement(52, "i");
                    __builder.AddAttribute(53, "class", GetPreferredCssClass(location.IsPreferred));
                    __builder.AddAttribute(54, "onclick", EventCallback.Factory.Create(this, () => TogglePreferred(location)));
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(55, "\r\n                                        ");
                    __builder.OpenElement(56, "label");
                    __builder.AddAttribute(57, "class", "locPref__label");
                    __builder.AddContent(58, preferredLocationString);
                    __builder.CloseElement();
                }
                __builder.OpenElement(59, "a");
                __builder.AddAttribute(60, "class", "dropdown__detail dropdown__phone");
                __builder.AddAttribute(61, "href", ("tel:" + location.PhoneNumber));
                __builder.AddMarkupContent(62, "<i class=\"fas fa-phone\"></i> ");
                __builder.AddContent(63, location.PhoneNumber);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }


    protected override async Task OnInitializedAsync()
    {
        base.OnInitialized();
        // Subscribing StateHasChanged makes any AppState change, including one made by another
        // component, re-render this one. It must stay paired with the unsubscribe in Dispose.
        appState.OnChanged += StateHasChanged;
        await Task.CompletedTask;
    }

    /// <summary>
    /// Removing the handler stops AppState from keeping a reference to a disposed component and
    /// calling StateHasChanged on it.
    /// </summary>
    public void Dispose() => appState.OnChanged -= StateHasChanged;

    /// <summary>
    /// Only the flag changes here; Blazor re-renders on its own after a UI event handler completes.
    /// </summary>
    private void OnDropdownClick(MouseEventArgs args) => IsHidden = !IsHidden;

    private string GetPreferredCssClass(bool preferred) => preferred ? "fas fa-star" : "far fa-star";

    /// <summary>
    /// The selection is written only to shared state; unlike the grid component, no navigation
    /// happens here.
    /// </summary>
    private async Task SelectLocation(Location location)
    {
        appState.SetSelectedLocation(location);
        IsHidden = true;
        await Task.CompletedTask;
    }

    private async Task TogglePreferred(Location location)
    {
        // The store is updated and awaited before the in-memory state. Each call receives the
        // negation of IsPreferred as read at that moment.
        await dataStore.SetPreferredLocation(location, !location.IsPreferred);
        appState.SetPreferredLocation(location, !location.IsPreferred);
        // Re-renders right away, so the star updates before the awaited nav-item lookup below.
        StateHasChanged();

        // IsPreferred is read again after the updates; true means the location has just become
        // preferred. Un-marking a location ends here.
        if (location.IsPreferred)
        {
            IsHidden = true;
            // New preferred location is being selected, so update the selected location
            appState.SetSelectedLocation(location);

            // Navigation happens only when a current path is recorded. The nav item for that path
            // builds a link from the new location code, and a null SelectedLocation passes a null
            // code.
            if (!string.IsNullOrEmpty(appState.CurrentPath))
            {
                navigator.NavigateTo((await dataStore.GetAppNavItemAsync(appState.CurrentPath)).GetLink(appState.SelectedLocation?.Code));
            }
        }
    }
}
