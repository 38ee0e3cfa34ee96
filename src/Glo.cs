/*
 * Holds the short markers that the chat and transfer code pastes into messages and control names.
 * Two are read once from the shared string table when the class is first used; the others are
 * constants, compiled into each place that reads them.
 */
using Localization;

namespace FileTransfer
{
    /// <summary>
    /// Hidden strings of Form1.ChatAndServer.cs. The chat controls' name prefixes are the same
    /// strings as the numbers Form1.ChatWindow.cs names them with; every other member holds its
    /// own name.
    /// </summary>
    internal static class Glo
    {
        /// <summary>
        /// Read with 17684, the number F_send_file_drop uses for the text box prefix on the
        /// SocketArray side, so names built from ds match those controls; readonly rather than
        /// const, since a method call cannot make a constant.
        /// </summary>
        public static readonly string ds = StringTable.Ushn1vyok(17684);
        /// <summary>
        /// Likewise 17690, the prefix on the SocketArray_C side.
        /// </summary>
        public static readonly string dc = StringTable.Ushn1vyok(17690);
        public const string at = "at";
        public const string au = "au";
        public const string ay = "ay";
        public const string bc = "bc";
        public const string bd = "bd";
        public const string be = "be";
        public const string bf = "bf";
        public const string bj = "bj";
        public const string bl = "bl";
        /// <summary>
        /// In the offer, br and bs bracket the file count and then the total bytes; dh and di
        /// bracket the longest path length. For example, three files totalling 1048576 bytes with a
        /// longest path of 20 give fbbr3bsbr1048576bsdh20di.
        /// </summary>
        public const string br = "br";
        public const string bs = "bs";
        public const string da = "da";
        public const string dd = "dd";
        public const string dg = "dg";
        public const string dh = "dh";
        public const string di = "di";
        public const string dir_sep = "dir_sep";
        public const string e = "e";
        public const string err_close = "err_close";
        public const string es = "es";
        /// <summary>
        /// Shown for five seconds when F_send_file_drop throws.
        /// </summary>
        public const string ew = "ew";
        public const string ew_open = "ew_open";
        public const string ex = "ex";
        public const string f = "f";
        public const string fa = "fa";
        /// <summary>
        /// F_send_file_drop starts its offer with fc when folders are sent, and with fb when only
        /// files are.
        /// </summary>
        public const string fb = "fb";
        public const string fc = "fc";
        public const string fd = "fd";
        public const string fh = "fh";
        public const string fi = "fi";
        public const string fj = "fj";
        public const string fk = "fk";
        public const string fl = "fl";
        public const string fu = "fu";
        public const string fv = "fv";
        public const string fw = "fw";
        public const string g = "g";
        public const string gb = "gb";
        public const string gc = "gc";
        public const string gd = "gd";
        public const string ge = "ge";
        public const string gi = "gi";
        public const string h = "h";
        public const string i = "i";
        public const string ign_l = "ign_l";
        public const string k = "k";
        public const string key_dg = "key_dg";
        public const string key_m = "key_m";
        public const string l = "l";
        public const string m = "m";
        public const string not_found = "not_found";
        public const string p = "p";
        public const string rep_p = "rep_p";
        public const string u = "u";
    }
}
