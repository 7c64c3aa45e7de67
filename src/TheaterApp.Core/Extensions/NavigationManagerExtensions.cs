/*
 * Helpers on Blazor's NavigationManager. One reads a query-string value from the current URI as an
 * int, string or decimal, returning false and the default value when the key is absent or the
 * value does not parse. The other asks JavaScript to scroll to the URI's fragment.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.JSInterop;
using System.Threading.Tasks;

namespace TheaterApp.Core.Extensions
{
    public static class NavigationManagerExtensions
    {
        public static bool TryGetQueryString<T>(
        this NavigationManager navigator, string key, out T value)
        {
            // Makes the current URI absolute so its Query and Fragment parts can be read.
            var uri = navigator.ToAbsoluteUri(navigator.Uri);

            if (QueryHelpers.ParseQuery(uri.Query).TryGetValue(key, out var valueFromQueryString))
            {

                // Any other type of T falls through to false. For example, ?id=12 with T=int gives
                // 12, while ?id=abc gives false and 0.
                if (typeof(T) == typeof(int) && int.TryParse(valueFromQueryString, out var valueAsInt))
                {

                    value = (T)(object)valueAsInt;
                    return true;
                }

                if (typeof(T) == typeof(string))
                {
                    // A repeated key such as ?k=a&k=b comes back as the joined string a,b.
                    value = (T)(object)valueFromQueryString.ToString();
                    return true;
                }

                if (typeof(T) == typeof(decimal) && decimal.TryParse(valueFromQueryString, out var valueAsDecimal))
                {
                    value = (T)(object)valueAsDecimal;
                    return true;
                }
            }

            value = default;
            return false;
        }

        public static ValueTask NavigateToFragmentAsync(this NavigationManager navigator, IJSRuntime jSRuntime)
        {
            var uri = navigator.ToAbsoluteUri(navigator.Uri);
            if (uri.Fragment.Length > 0)
            {
                // Drops the leading '#', so #seats passes seats to the scrollToFragment function.
                return jSRuntime.InvokeVoidAsync("scrollToFragment", uri.Fragment[1..]);
            }
            return ValueTask.CompletedTask;
        }
    }
}
