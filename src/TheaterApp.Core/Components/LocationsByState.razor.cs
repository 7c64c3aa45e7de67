/*
 * Renders a grid of all locations grouped into one column per state, with each column's locations
 * sorted by name. Each entry shows the name, address, phone link and, when there is more than one
 * location, a star to mark it preferred. State names are collected once in OnInitialized. The
 * component re-renders on AppState.OnChanged until Dispose unsubscribes it. Picking a location
 * selects it in AppState and navigates to the "Home" nav item's link for that location's code.
 * Toggling a star saves the preference, mirrors it in AppState and, if the location became
 * preferred, selects it and navigates the same way.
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

public class LocationsByState : ComponentBase, IDisposable
{
    [Inject]
    private NavigationManager navigator { get; set; }

    [Inject]
    private AppState appState { get; set; }

    [Inject]
    private IDataStore dataStore { get; set; }

    private readonly string preferredLocationString = "preferred location";

    /// <summary>
    /// Filled once in OnInitialized, which runs before the first render, so BuildRenderTree can
    /// iterate it without a null check. Re-renders caused by OnChanged reuse this same list.
    /// </summary>
    private List<string> stateNames;

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "locationStateGrid");
        __builder.OpenElement(2, "div");
        __builder.AddAttribute(3, "class", "locationStateGrid__container");
        // Passed through as raw markup exactly as written; Blazor does not process this tag.
        __builder.AddMarkupContent(4, "<vc:content name=\"HeroCharm\" value is-shared=\"true\" tokens=\"null\"></vc:content>\r\n        ");
        __builder.OpenElement(5, "div");
        __builder.AddAttribute(6, "class", "locationStateGrid__row");
        foreach (string stateName in stateNames)
        {
            __builder.OpenElement(7, "div");
            __builder.AddAttribute(8, "class", "locationStateGrid__col");
            // State headings appear only when the locations span more than one state.
            if (stateNames.Count() > 1)
            {
                __builder.OpenElement(9, "h3");
                __builder.AddAttribute(10, "class", "locationStateGrid__stateHeading");
                __builder.AddContent(11, stateName);
                __builder.CloseElement();
            }
            // Each column keeps the locations whose State.Name equals the column's name, ordered
            // by location name.
            foreach (Location location in appState.Locations.Where(l => l.State.Name == stateName).OrderBy(l => l.Name))
            {
                __builder.OpenElement(12, "div");
                __builder.AddAttribute(13, "class", "locationStateGrid__location");
                __builder.OpenElement(14, "div");
                __builder.AddAttribute(15, "class", "locationStateGrid__item locationStateGrid__details");
                __builder.OpenElement(16, "a");
                __builder.AddAttribute(17, "class", "locationStateGrid__locationLink");
                // The empty href keeps the anchor a link. The preventDefault on the next line
                // stops the browser from following it, so only SelectLocation runs.
                __builder.AddAttribute(18, "href", "");
                __builder.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectLocation(location)));
                __builder.AddEventPreventDefaultAttribute(20, "onclick", true);
                __builder.OpenElement(21, "div");
                __builder.AddAttribute(22, "class", "locationStateGrid__locationName");
                __builder.AddContent(23, location.Name);
                __builder.CloseElement();
                // The address block appears only when Address1 is not blank. Address2 is joined
                // after a space only when it is not blank: "12 Main" and "Suite 4" give "12 Main
                // Suite 4".
                if (!string.IsNullOrWhiteSpace(location.Address1))
                {
                    __builder.OpenElement(24, "span");
                    __builder.AddAttribute(25, "class", "locationStateGrid__locationAddy");
                    __builder.OpenElement(26, "span");
                    __builder.AddAttribute(27, "class", "locationStateGrid__locationAddy--item");
                    __builder.AddContent(28, location.Address1);
                    __builder.AddContent(29, !string.IsNullOrWhiteSpace(location.Address2) ? " " + location.Address2 : "");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(30, "\r\n                                            ");
                    __builder.OpenElement(31, "span");
                    __builder.AddAttribute(32, "class", "locationStateGrid__locationAddy--item");
                    __builder.AddContent(33, location.City);
                    __builder.AddContent(34, ", ");
                    __builder.AddContent(35, location.StateCode);
                    __builder.AddContent(36, " ");
                    __builder.AddContent(37, location.PostalCode);
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(38, "\r\n                            ");
                __builder.OpenElement(39, "div");
                __builder.AddAttribute(40, "class", ("locationStateGrid__item locationStateGrid__locPref locPref " + (location.IsPreferred ? "locPref--preferred" : "")));
                __builder.OpenElement(41, "div");
                __builder.AddAttribute(42, "class", "locPref__row");
                // The star depends on the total number of locations, not the number in this state,
                // so a state with a single location still shows it.
                if (appState.Locations.Count() > 1)
                {
                    __builder.OpenElement(43, "div");
                    __builder.AddAttribute(44, "class", "locPref__checkBlock");
                    __builder.OpenElement(45, "span");
                    __builder.AddAttribute(46, "class", "clickable");
                    __builder.OpenElement(47, "i");
                    __builder.AddAttribute(48, "class", GetPreferredCssClass(location.IsPreferred));
                    __builder.AddAttribute(49, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => TogglePreferred(location)));
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(50, "\r\n                                        ");
                    __builder.OpenElement(51, "label");
                    __builder.AddAttribute(52, "class", "locPref__label");
                    __builder.AddContent(53, preferredLocationString);
                    __builder.CloseElement();
                }
                __builder.OpenElement(54, "a");
                __builder.AddAttribute(55, "class", "dropdown__detail dropdown__phone");
                __builder.AddAttribute(56, "href", ("tel:" + location.PhoneNumber));
                __builder.AddMarkupContent(57, "<i class=\"fas fa-phone\"></i> ");
                __builder.AddContent(58, location.PhoneNumber);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.CloseElement();
        }
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();

        // States are projected from every location, de-duplicated and sorted. For example,
        // locations in states "B", "A", "B" give ["A", "B"]. Locations must be non-null here,
        // because this method reads it without a check.
        stateNames = appState.Locations
                             .Select(l => l.State.Name)
                             .Distinct()
                             .OrderBy(s => s)
                             .ToList();
        // Any AppState change re-renders the grid. The subscription must be removed in Dispose.
        appState.OnChanged += StateHasChanged;
    }

    public void Dispose() => appState.OnChanged -= StateHasChanged;


    private string GetPreferredCssClass(bool preferred) => preferred ? "fas fa-star" : "far fa-star";

    /// <summary>
    /// The selection is stored before navigating, so SelectedLocation?.Code is the chosen
    /// location's code when the "Home" link is built.
    /// </summary>
    private async Task SelectLocation(Location location)
    {
        appState.SetSelectedLocation(location);
        navigator.NavigateTo((await dataStore.GetAppNavItemAsync("Home")).GetLink(appState.SelectedLocation?.Code));
    }

    private async Task TogglePreferred(Location location)
    {
        // The store is updated and awaited before the in-memory state. Each call receives the
        // negation of IsPreferred as read at that moment.
        await dataStore.SetPreferredLocation(location, !location.IsPreferred);
        appState.SetPreferredLocation(location, !location.IsPreferred);
        StateHasChanged();

        // IsPreferred is read after both updates; true means the location has just become
        // preferred. In that case it is also selected and the app navigates to the "Home" link,
        // while un-marking only re-renders.
        if (location.IsPreferred)
        {
            // New preferred location is being selected, so update the selected location
            appState.SetSelectedLocation(location);
            navigator.NavigateTo((await dataStore.GetAppNavItemAsync("Home")).GetLink(appState.SelectedLocation?.Code));
        }
    }


}
