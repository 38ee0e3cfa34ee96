/*
 * Declares the program's per-user settings on ApplicationSettingsBase. Each property reads and
 * writes its value by name through the base indexer and casts the stored object to its type. Until
 * a value is stored, a property falls back to its attribute's default text, converted to that
 * type. All access goes through the single synchronized instance in Default. Changes made through
 * the setters stay in memory until Save is called on that instance; after that the framework
 * reloads them per user on later runs.
 */
namespace FileTransfer.Properties
{
    /// <summary>
    /// The user's settings, kept per user by the framework's settings provider.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the new instance so that reads and writes of its properties from
        /// several threads are serialized. It is created once, when the class is first used.
        /// </summary>
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// User scope makes the value writable at run time and stored per user. The default text
        /// "True" is converted to the bool true on first read.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool welcome
        {
            // The key string must equal the property name. For a name with no declared property,
            // the base indexer throws SettingsPropertyNotFoundException.
            get { return ((bool)(this["welcome"])); }
            set { this["welcome"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PC_name
        {
            get { return ((string)(this["PC_name"])); }
            set { this["PC_name"] = value; }
        }

        /// <summary>
        /// The culture name en-US is returned until another one is stored.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("en-US")]
        public string app_language
        {
            get { return ((string)(this["app_language"])); }
            set { this["app_language"] = value; }
        }

        /// <summary>
        /// The type converter turns the default text "0, 109, 255" into a Color with red 0, green
        /// 109 and blue 255. The stored object is then cast back to Color.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 109, 255")]
        public global::System.Drawing.Color backcolor
        {
            get { return ((global::System.Drawing.Color)(this["backcolor"])); }
            set { this["backcolor"] = value; }
        }

        /// <summary>
        /// Like the other bools here, the text "False" goes through the bool converter, so the
        /// getter yields false until a value is stored.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool start_server
        {
            get { return ((bool)(this["start_server"])); }
            set { this["start_server"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool sound_notification
        {
            get { return ((bool)(this["sound_notification"])); }
            set { this["sound_notification"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool auto_accept_connection
        {
            get { return ((bool)(this["auto_accept_connection"])); }
            set { this["auto_accept_connection"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool collect_analytics_data
        {
            get { return ((bool)(this["collect_analytics_data"])); }
            set { this["collect_analytics_data"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool adv_segurity
        {
            get { return ((bool)(this["adv_segurity"])); }
            set { this["adv_segurity"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string anonymously_id
        {
            get { return ((string)(this["anonymously_id"])); }
            set { this["anonymously_id"] = value; }
        }

        /// <summary>
        /// The default text is parsed into a DateTime by its converter whenever the setting is read
        /// with no stored value.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01")]
        public global::System.DateTime last_check
        {
            get { return ((global::System.DateTime)(this["last_check"])); }
            set { this["last_check"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool never_connected
        {
            get { return ((bool)(this["never_connected"])); }
            set { this["never_connected"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Segoe UI")]
        public string fonte
        {
            get { return ((string)(this["fonte"])); }
            set { this["fonte"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PC_pass
        {
            get { return ((string)(this["PC_pass"])); }
            set { this["PC_pass"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("TTL-")]
        public string ssid_prefix
        {
            get { return ((string)(this["ssid_prefix"])); }
            set { this["ssid_prefix"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("TTF-")]
        public string ssid_comp_demo
        {
            get { return ((string)(this["ssid_comp_demo"])); }
            set { this["ssid_comp_demo"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssid_comp_demo_senha
        {
            get { return ((string)(this["ssid_comp_demo_senha"])); }
            set { this["ssid_comp_demo_senha"] = value; }
        }

        /// <summary>
        /// The default is the IPv4 limited broadcast address. It is held as text, so it is parsed
        /// into an address wherever it is read.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("255.255.255.255")]
        public string broadcast_address
        {
            get { return ((string)(this["broadcast_address"])); }
            set { this["broadcast_address"] = value; }
        }
    }
}
