/*
 * Makes the Shared namespace visible project-wide; the _Imports component itself renders nothing.
 */
global using TheaterApp.Core.Shared;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace TheaterApp.Core;

public class _Imports : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
    }
}
