/*
 * Groups string constants used across the app: a key name, local storage keys, analytics parameter
 * names, page navigation names and filter types. These are compile-time constants. Changing one
 * changes every reference to it, but data already stored under the old value keeps its old name.
 */
namespace TheaterApp.Core.Helpers
{
    public class Constants
    {

        public class Keys
        {
            public const string Enter = "Enter";
        }

        /// <summary>
        /// Keys for browser local storage. AppDataStore reads and writes cached locations,
        /// navigation, purchases and version settings under these names.
        /// </summary>
        public class LocalStorage
        {
            public const string Locations = "Locations";
            public const string AppNav = "AppNav";
            public const string Purchases = "Purchases";
            public const string VersionSettings = "VersionSettings";
        }

        public static class Analytics
        {
            public static class ParameterNames
            {
                /// <summary>
                /// Standard UTM query parameter names.
                /// </summary>
                public const string Source = "utm_source";
                public const string Medium = "utm_medium";
                public const string Campaign = "utm_campaign";
                public const string Term = "utm_term";
                public const string Content = "utm_content";
            }

        }

        public static class Navigation
        {
            public static class PageNav
            {
                public const string Index = "Index";
                public const string Main = "Main";
                public const string Home = "Home";

                public const string Web = "Web";

                public const string Purchases = "Purchases";
                public const string Purchase = "Purchase";
            }

            public static class FilterType
            {
                public const string Keyword = "Keyword";
                public const string Category = "Category";
            }





        }

    }
}
