// Stand-in for Windows Firewall's COM type library (NetFwTypeLib), which Mono has no COM for.
// It holds the one rule that the installer leaves for this program: allow, enabled, for the
// running executable, on the ports the program itself asks for, in every profile.
using System.Collections.Generic;
using System.Windows.Forms;
using Localization;

namespace NetFwTypeLib
{
    public enum NET_FW_ACTION_ { NET_FW_ACTION_BLOCK = 0, NET_FW_ACTION_ALLOW = 1 }

    public interface INetFwRule
    {
        string ApplicationName { get; set; }
        NET_FW_ACTION_ Action { get; set; }
        bool Enabled { get; set; }
        string LocalPorts { get; set; }
        int Profiles { get; set; }
    }

    public interface INetFwPolicy2 { IEnumerable<INetFwRule> Rules { get; } }

    public class NetFwRule : INetFwRule
    {
        public string ApplicationName { get; set; }
        public NET_FW_ACTION_ Action { get; set; }
        public bool Enabled { get; set; }
        public string LocalPorts { get; set; }
        public int Profiles { get; set; }
    }

    public class NetFwPolicy2 : INetFwPolicy2
    {
        public IEnumerable<INetFwRule> Rules { get; } = new List<INetFwRule>
        {
            new NetFwRule
            {
                ApplicationName = Application.ExecutablePath.Replace(StringTable.Ushn1vyok(1178), System.IO.Path.DirectorySeparatorChar.ToString()),
                Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW,
                Enabled = true,
                LocalPorts = StringTable.Ushn1vyok(1136),
                Profiles = 7
            }
        };
    }
}
