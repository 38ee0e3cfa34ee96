/*
 * Wraps the native WLAN client API for the station side: P/Invoke declarations, managed copies of
 * its structures, and helpers. The helpers read an interface's state, the SSID it is connected to,
 * whether a profile exists and whether the adapter can host a network. One more helper finds the
 * wireless gateway through .NET's NetworkInformation instead of the native API. Each native query
 * takes a client handle and an interface GUID from the caller, copies what it needs out of the
 * returned block, then frees that block with WlanFreeMemory. The native lists share an 8-byte
 * header of item count and index, which F_read_items skips before copying the items.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FileTransfer
{
    /// <summary>
    /// The native WLAN client calls of the station side (interfaces, scan, available networks,
    /// connect, profiles), beside the hosted network calls of WlanHostedNetwork.
    /// </summary>
    public class Wlanapi
    {
        /// <summary>
        /// A flag for WlanGetAvailableNetworkList that adds every ad hoc profile to the list,
        /// including ones that are not currently visible.
        /// </summary>
        public const uint WLAN_AVAILABLE_NETWORK_INCLUDE_ALL_ADHOC_PROFILES = 0x00000001;

        /// <summary>
        /// The values must match the native numbering, because F_get_State casts the raw 4-byte
        /// value straight to this enum.
        /// </summary>
        public enum WLAN_INTERFACE_STATE : int
        {
            wlan_interface_state_not_ready = 0,
            wlan_interface_state_connected = 1,
            wlan_interface_state_ad_hoc_network_formed = 2,
            wlan_interface_state_disconnecting = 3,
            wlan_interface_state_disconnected = 4,
            wlan_interface_state_associating = 5,
            wlan_interface_state_discovering = 6,
            wlan_interface_state_authenticating = 7
        }

        public enum DOT11_BSS_TYPE : int
        {
            dot11_BSS_type_infrastructure = 1,
            dot11_BSS_type_independent = 2,
            dot11_BSS_type_any = 3
        }

        public enum DOT11_AUTH_ALGORITHM : uint
        {
            DOT11_AUTH_ALGO_80211_OPEN = 1,
            DOT11_AUTH_ALGO_80211_SHARED_KEY = 2,
            DOT11_AUTH_ALGO_WPA = 3,
            DOT11_AUTH_ALGO_WPA_PSK = 4,
            DOT11_AUTH_ALGO_WPA_NONE = 5,
            DOT11_AUTH_ALGO_RSNA = 6,
            DOT11_AUTH_ALGO_RSNA_PSK = 7
        }

        /// <summary>
        /// These are the native cipher codes and are not consecutive (CCMP 4, WEP104 5, WEP 0x101),
        /// so no member may be renumbered.
        /// </summary>
        public enum DOT11_CIPHER_ALGORITHM : uint
        {
            DOT11_CIPHER_ALGO_NONE = 0x00,
            DOT11_CIPHER_ALGO_WEP40 = 0x01,
            DOT11_CIPHER_ALGO_TKIP = 0x02,
            DOT11_CIPHER_ALGO_CCMP = 0x04,
            DOT11_CIPHER_ALGO_WEP104 = 0x05,
            DOT11_CIPHER_ALGO_WEP = 0x101
        }

        public enum WLAN_CONNECTION_MODE : int
        {
            wlan_connection_mode_profile = 0,
            wlan_connection_mode_temporary_profile = 1,
            wlan_connection_mode_discovery_secure = 2,
            wlan_connection_mode_discovery_unsecure = 3,
            wlan_connection_mode_auto = 4
        }

        /// <summary>
        /// Only three of the native opcodes are declared. Each value is the opcode's native
        /// position and is passed straight to WlanQueryInterface.
        /// </summary>
        private enum WLAN_INTF_OPCODE : uint
        {
            wlan_intf_opcode_interface_state = 6,
            wlan_intf_opcode_current_connection = 7,
            wlan_intf_opcode_hosted_network_capable = 15
        }

        /// <summary>
        /// With no CharSet given, the ByValTStr field marshals as 32 one-byte characters, matching
        /// the native 32-byte SSID array. The string stops at the first zero byte, so uSSIDLength
        /// holds the real length.
        /// </summary>
        public struct DOT11_SSID
        {
            public uint uSSIDLength;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string ucSSID;
        }

        /// <summary>
        /// Field order and sizes mirror the native struct. Each bool marshals as a 4-byte Win32
        /// BOOL and the profile name as 256 two-byte characters, giving 628 bytes per item. That is
        /// the stride F_read_items steps by.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WLAN_AVAILABLE_NETWORK
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string strProfileName;
            public DOT11_SSID dot11Ssid;
            public DOT11_BSS_TYPE dot11BssType;
            public uint uNumberOfBssids;
            public bool bNetworkConnectable;
            public uint wlanNotConnectableReason;
            public uint uNumberOfPhyTypes;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public uint[] dot11PhyTypes;
            public bool bMorePhyTypes;
            public uint wlanSignalQuality;
            public bool bSecurityEnabled;
            public DOT11_AUTH_ALGORITHM dot11DefaultAuthAlgorithm;
            public DOT11_CIPHER_ALGORITHM dot11DefaultCipherAlgorithm;
            public uint dwFlags;
            public uint dwReserved;
        }

        /// <summary>A managed copy of a native network list; the native block can be freed after.</summary>
        public struct WLAN_AVAILABLE_NETWORK_LIST
        {
            public uint dwNumberOfItems;
            public uint dwIndex;
            public WLAN_AVAILABLE_NETWORK[] wlanAvailableNetwork;

            /// <summary>
            /// The pointer must be the block returned by WlanGetAvailableNetworkList. The count at
            /// offset 0 decides how many items are read; the index sits at offset 4.
            /// </summary>
            public WLAN_AVAILABLE_NETWORK_LIST(IntPtr ppAvailableNetworkList)
            {
                dwNumberOfItems = (uint)Marshal.ReadInt32(ppAvailableNetworkList);
                dwIndex = (uint)Marshal.ReadInt32(ppAvailableNetworkList, 4);
                wlanAvailableNetwork = F_read_items<WLAN_AVAILABLE_NETWORK>(ppAvailableNetworkList, (int)dwNumberOfItems);
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WLAN_INTERFACE_INFO
        {
            public Guid InterfaceGuid;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string strInterfaceDescription;
            public WLAN_INTERFACE_STATE isState;
        }

        public struct WLAN_INTERFACE_INFO_LIST
        {
            public int dwNumberOfItems;
            public int dwIndex;
            public WLAN_INTERFACE_INFO[] InterfaceInfo;

            /// <summary>
            /// Uses the same header as the network list. Each WLAN_INTERFACE_INFO takes 16 + 512 +
            /// 4 = 532 bytes.
            /// </summary>
            public WLAN_INTERFACE_INFO_LIST(IntPtr pList)
            {
                dwNumberOfItems = Marshal.ReadInt32(pList);
                dwIndex = Marshal.ReadInt32(pList, 4);
                InterfaceInfo = F_read_items<WLAN_INTERFACE_INFO>(pList, dwNumberOfItems);
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WLAN_CONNECTION_PARAMETERS
        {
            /// <summary>
            /// In profile mode, strProfile names a stored profile; in temporary profile mode, it
            /// carries the profile XML instead.
            /// </summary>
            public WLAN_CONNECTION_MODE wlanConnectionMode;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string strProfile;
            /// <summary>
            /// A native pointer to a DOT11_SSID, or zero. The marshaler does not free this memory,
            /// so the caller must.
            /// </summary>
            public IntPtr dot11SsidPtr;
            public IntPtr pDesiredBssidList;
            public DOT11_BSS_TYPE dot11BssType;
            public uint dwFlags;
        }

        /// <summary>
        /// The items of a native WLAN list, which follow its count and index.
        /// </summary>
        private static T[] F_read_items<T>(IntPtr list, int count)
        {
            // Offsets are computed by hand: item i lies at list + 8 + i * size. For example, the
            // third interface (i = 2) starts 8 + 2 * 532 = 1072 bytes in. A count of zero gives an
            // empty array.
            T[] items = new T[count];
            int size = Marshal.SizeOf(typeof(T));
            for (int i = 0; i < count; i++)
                items[i] = (T)Marshal.PtrToStructure(new IntPtr(list.ToInt64() + 8 + i * size), typeof(T));
            return items;
        }

        /// <summary>
        /// Each call returns a Win32 error code, which is 0 on success. Blocks handed back through
        /// the out pointers belong to WLAN and must be released with WlanFreeMemory.
        /// </summary>
        [DllImport("Wlanapi.dll")]
        public static extern uint WlanEnumInterfaces(IntPtr hClientHandle, IntPtr pReserved, ref IntPtr ppInterfaceList);

        [DllImport("Wlanapi.dll")]
        public static extern void WlanFreeMemory(IntPtr pMemory);

        [DllImport("Wlanapi.dll")]
        public static extern uint WlanGetAvailableNetworkList(IntPtr hClientHandle, ref Guid pInterfaceGuid, uint dwFlags, IntPtr pReserved, ref IntPtr ppAvailableNetworkList);

        /// <summary>
        /// WlanScan only starts a scan and returns. Its results show up in a later
        /// WlanGetAvailableNetworkList call.
        /// </summary>
        [DllImport("Wlanapi.dll")]
        public static extern uint WlanScan(IntPtr hClientHandle, ref Guid pInterfaceGuid, IntPtr pDot11Ssid, IntPtr pIeData, IntPtr pReserved);

        [DllImport("Wlanapi.dll")]
        public static extern uint WlanConnect(IntPtr hClientHandle, ref Guid pInterfaceGuid, ref WLAN_CONNECTION_PARAMETERS pConnectionParameters, IntPtr pReserved);

        [DllImport("Wlanapi.dll", CharSet = CharSet.Unicode)]
        public static extern uint WlanDeleteProfile(IntPtr hClientHandle, ref Guid pInterfaceGuid, string strProfileName, IntPtr pReserved);

        /// <summary>
        /// The profile XML comes back in native memory that must be freed with WlanFreeMemory.
        /// Passing zero for the flags and access outputs skips them.
        /// </summary>
        [DllImport("Wlanapi.dll", CharSet = CharSet.Unicode)]
        private static extern uint WlanGetProfile(IntPtr hClientHandle, ref Guid pInterfaceGuid, string strProfileName, IntPtr pReserved, out IntPtr pstrProfileXml, IntPtr pdwFlags, IntPtr pdwGrantedAccess);

        [DllImport("Wlanapi.dll")]
        private static extern uint WlanQueryInterface(IntPtr hClientHandle, ref Guid pInterfaceGuid, WLAN_INTF_OPCODE OpCode, IntPtr pReserved, out uint pdwDataSize, out IntPtr ppData, IntPtr pWlanOpcodeValueType);

        /// <summary>
        /// The state of the interface; not_ready when it cannot be read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static WLAN_INTERFACE_STATE F_get_State(IntPtr handle_wireless, Guid interface_guid)
        {
            uint size;
            IntPtr data;
            // Any non-zero result is reported as not_ready, so a failed query looks the same to
            // callers as an adapter that really is not ready.
            if (WlanQueryInterface(handle_wireless, ref interface_guid, WLAN_INTF_OPCODE.wlan_intf_opcode_interface_state, IntPtr.Zero, out size, out data, IntPtr.Zero) != 0)
                return WLAN_INTERFACE_STATE.wlan_interface_state_not_ready;
            // The opcode's data is a single 4-byte state value, so it is read before the block is
            // freed.
            WLAN_INTERFACE_STATE state = (WLAN_INTERFACE_STATE)Marshal.ReadInt32(data);
            WlanFreeMemory(data);
            return state;
        }

        /// <summary>
        /// The SSID of the network the interface is connected to, "" when it is not connected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string F_get_connect_SSID(IntPtr handle_wireless, Guid interface_guid)
        {
            uint size;
            IntPtr data;
            // The state check comes first, and the || short-circuits, so the current-connection
            // query only runs on a connected interface.
            if (F_get_State(handle_wireless, interface_guid) != WLAN_INTERFACE_STATE.wlan_interface_state_connected ||
                WlanQueryInterface(handle_wireless, ref interface_guid, WLAN_INTF_OPCODE.wlan_intf_opcode_current_connection, IntPtr.Zero, out size, out data, IntPtr.Zero) != 0)
                return "";
            // WLAN_CONNECTION_ATTRIBUTES: state, mode and the 256-character profile name come
            // before the association's SSID.
            DOT11_SSID ssid = (DOT11_SSID)Marshal.PtrToStructure(new IntPtr(data.ToInt64() + 8 + 512), typeof(DOT11_SSID));
            WlanFreeMemory(data);
            // The marshaled string can be shorter than uSSIDLength when the SSID holds a zero
            // byte, so Min keeps Substring in range. For example, with length 6 and a zero byte at
            // position 3, the string has 3 characters, and Min picks 3.
            return ssid.ucSSID.Substring(0, (int)Math.Min(ssid.uSSIDLength, (uint)ssid.ucSSID.Length));
        }

        /// <summary>
        /// The gateway of the connected wireless adapter, that is the access point's address; null
        /// when there is none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string F_get_AP_IP()
        {
            // Uses .NET's adapter list, not the WLAN handle. The first IPv4 gateway of the first
            // wireless adapter that is up is returned, so with two such adapters the answer
            // depends on enumeration order. IPv6 gateways are skipped.
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(i => i.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 && i.OperationalStatus == OperationalStatus.Up)
                .SelectMany(i => i.GetIPProperties().GatewayAddresses)
                .Where(g => g.Address.AddressFamily == AddressFamily.InterNetwork)
                .Select(g => g.Address.ToString())
                .FirstOrDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool F_check_profile_existe(IntPtr handle_wireless, Guid interface_guid, string profile_name)
        {
            IntPtr xml;
            // Any failure returns false, not only a missing profile; a bad handle or interface
            // GUID does too.
            if (WlanGetProfile(handle_wireless, ref interface_guid, profile_name, IntPtr.Zero, out xml, IntPtr.Zero, IntPtr.Zero) != 0)
                return false;
            WlanFreeMemory(xml);
            return true;
        }

        /// <summary>
        /// 0 when the adapter could be asked, with its answer in supported; the error code otherwise.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int F_get_hostednetwork_support(IntPtr handle_wireless, Guid interface_guid, ref bool supported)
        {
            uint size;
            IntPtr data;
            uint result = WlanQueryInterface(handle_wireless, ref interface_guid, WLAN_INTF_OPCODE.wlan_intf_opcode_hosted_network_capable, IntPtr.Zero, out size, out data, IntPtr.Zero);
            // On failure, supported keeps the value the caller passed in, so callers must check
            // the returned code first.
            if (result != 0)
                return (int)result;
            // The data is a 4-byte BOOL, and any non-zero value counts as supported.
            supported = Marshal.ReadInt32(data) != 0;
            WlanFreeMemory(data);
            return 0;
        }
    }
}
