using System.Windows.Forms;

namespace FileTransfer
{
    /// <summary>
    /// One peer: a PC found on the network or connected by socket, or a web share (its IP is
    /// then the share's http address).
    /// </summary>
    public class PeerInfo
    {
        public string IP;
        public string Name;
        public string OS;
        public string Bssid;
        public int index;
        public int InternalIndex;
        public bool b_servidor;
        public Label Lbl_Progress;
        public Label Lbl_Info_Speed;
        public Label Lbl_Remain;
    }
}
