namespace Brand
{
    /// <summary>
    /// Hidden strings of Form1.ChatPanels.cs. Each member holds its own name; the character is a
    /// placeholder.
    /// </summary>
    internal static class rsx
    {
        internal static class Names
        {
            public const string FILE_TRANS = "FILE_TRANS";
            public const string OF = "OF";
            public const string PERCENTAGEM = "PERCENTAGEM";
            public const string STR_FILE = "STR_FILE";
            public const string STR_FILE_ = "STR_FILE_";
            public const string STR_MENU_TOP_ERROR = "STR_MENU_TOP_ERROR";
            public const string STR_URL = "STR_URL";
        }

        internal static class Chars
        {
            public const char C7 = '\u2407';
        }

        internal static class Strings
        {
            public const string WHERE_SAVE = "WHERE_SAVE";
        }
    }
}
