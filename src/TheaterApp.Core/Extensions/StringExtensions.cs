/*
 * Turns "top" into "#top"; null, empty or whitespace input gives null.
 */
namespace TheaterApp.Core.Extensions
{
    public static class StringExtensions
    {
         public static string? HashTag(this string str)
        {
            return !string.IsNullOrWhiteSpace(str) ? $"#{str}" : null;
        }
     }
}
