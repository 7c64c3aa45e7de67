/*
 * Renders a fixed top bar holding one back-arrow link to appState.PreviousPage. The bar is redrawn
 * whenever appState raises OnChanged, so the link follows the latest value. Its colors start light
 * and are switched once, after the theme comes back from script.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using TheaterApp.Core.Models;
using TheaterApp.Core.Services;

namespace TheaterApp.Core.Shared;

public class BackNav : ComponentBase, IDisposable
{
    [Inject] IJSRuntime? jsRuntime { get; set; }
    [Inject] protected AppState appState { get; set; } = default!;

    private string barStyle = "navbar fixed-top navbar-light bg-white border-bottom box-shadow";
    private string linkStyle = "nav-link text-dark";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "nav");
        builder.AddAttribute(1, "class", barStyle);
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "container");
        builder.OpenElement(4, "ul");
        builder.AddAttribute(5, "class", "nav");
        builder.OpenElement(6, "li");
        builder.AddAttribute(7, "class", "nav-item");
        builder.OpenElement(8, "a");
        builder.AddAttribute(9, "class", linkStyle);
        builder.AddAttribute(10, "href", appState.PreviousPage);
        builder.AddMarkupContent(11, "<i class=\"fas fa-arrow-left\"></i>");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Being async void, this lets the first render happen with the light defaults. When
    /// window.getTheme returns, exactly "Dark" picks the dark classes, any other value keeps the
    /// light ones, and StateHasChanged redraws.
    /// </summary>
    protected override async void OnInitialized()
    {
        base.OnInitialized();
        appState.OnChanged += StateHasChanged;

        string theme = await jsRuntime.InvokeAsync<string>("window.getTheme");
        barStyle = theme == "Dark" ? "navbar fixed-top navbar-dark bg-dark border-bottom box-shadow" : "navbar fixed-top navbar-light bg-white border-bottom box-shadow";
        linkStyle = theme == "Dark" ? "nav-link text-white" : "nav-link text-dark";
        StateHasChanged();
    }

    public void Dispose()
    {
        // Detaching from OnChanged stops appState changes from re-rendering a disposed bar.
        appState.OnChanged -= StateHasChanged;
    }
}
