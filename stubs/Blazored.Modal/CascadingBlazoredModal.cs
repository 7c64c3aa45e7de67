// Stand-in for the Blazored.Modal package, which the package registry does not serve: only the
// members that TheaterApp calls.
using Blazored.Modal.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;

namespace Blazored.Modal;

/// <summary>
/// Cascades the registered IModalService to its child content.
/// </summary>
public class CascadingBlazoredModal : ComponentBase
{
    [Inject] private IModalService modalService { get; set; } = default!;

    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<IModalService>>(0);
        builder.AddComponentParameter(1, nameof(CascadingValue<IModalService>.Value), modalService);
        builder.AddComponentParameter(2, nameof(CascadingValue<IModalService>.IsFixed), true);
        builder.AddComponentParameter(3, nameof(CascadingValue<IModalService>.ChildContent), ChildContent);
        builder.CloseComponent();
    }
}

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddBlazoredModal(this IServiceCollection services) =>
        services.AddScoped<IModalService, ModalService>();
}
