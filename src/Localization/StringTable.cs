namespace Localization
{
    /// <summary>
    /// The holder of the program's hidden strings. Each number stands for its own text here.
    /// </summary>
    public static class StringTable
    {
        public static string Ushn1vyok(int id) { return id.ToString(); }

        public static string Get(int id) { return id.ToString(); }
    }
}
