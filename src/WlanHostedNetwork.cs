/*
 * Wraps the Windows WLAN hosted-network (soft access point) functions in wlanapi.dll. It declares
 * managed copies of the native enums and structs, the P/Invoke entry points, and static helpers
 * that each take a client handle, make one or two native calls and return 1 on success or -1 on
 * failure. F_w_prepare has to run first, because it opens the handle that every other helper
 * receives; the caller owns that handle. Query helpers copy the buffer the service allocates into
 * a managed struct or string and release it through Wlanapi.WlanFreeMemory before reading any
 * field. Setter helpers marshal managed values into native memory or ANSI strings.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FileTransfer
{
    public class WlanHostedNetwork
    {
        /// <summary>
        /// Physical-layer types reported in the hosted network status; the values follow the native
        /// enumeration, with a vendor range at the top of the 32-bit space.
        /// </summary>
        public enum DOT11_PHY_TYPE : uint
        {
            dot11_phy_type_unknown = 0,
            /// <summary>
            /// Shares the value 0 with dot11_phy_type_unknown, so a reported 0 cannot tell the two
            /// apart.
            /// </summary>
            dot11_phy_type_any = 0,
            dot11_phy_type_fhss = 1,
            dot11_phy_type_dsss = 2,
            dot11_phy_type_irbaseband = 3,
            dot11_phy_type_ofdm = 4,
            dot11_phy_type_hrdsss = 5,
            dot11_phy_type_erp = 6,
            dot11_phy_type_ht = 7,
            dot11_phy_type_vht = 8,
            /// <summary>
            /// Bounds of the vendor-defined range: any value from 0x80000000 up is outside the
            /// named standard types.
            /// </summary>
            dot11_phy_type_IHV_start = 0x80000000,
            dot11_phy_type_IHV_end = 0xffffffff
        }

        /// <summary>
        /// Network name as the service stores it: a length followed by a fixed inline buffer, so
        /// Marshal.SizeOf counts the whole buffer whatever the string length.
        /// </summary>
        public struct DOT11_SSID
        {
            /// <summary>
            /// Set by the callers from the string's character count, not from a byte count of the
            /// marshaled buffer.
            /// </summary>
            public int uSSIDLength;

            /// <summary>
            /// ByValTStr embeds the text inline in a 32-slot field instead of marshaling a pointer,
            /// which matches the fixed-size native array.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string ucSSID;
        }

        /// <summary>
        /// Failure reasons written to the out parameter of the hosted-network calls; the values
        /// count up from 0, so for example elevation_required is 5.
        /// </summary>
        public enum WLAN_HOSTED_NETWORK_REASON : int
        {
            wlan_hosted_network_reason_success = 0,
            wlan_hosted_network_reason_unspecified,
            wlan_hosted_network_reason_bad_parameters,
            wlan_hosted_network_reason_service_shutting_down,
            wlan_hosted_network_reason_insufficient_resources,
            wlan_hosted_network_reason_elevation_required,
            wlan_hosted_network_reason_read_only,
            wlan_hosted_network_reason_persistence_failed,
            wlan_hosted_network_reason_crypt_error,
            wlan_hosted_network_reason_impersonation,
            wlan_hosted_network_reason_stop_before_start,
            wlan_hosted_network_reason_interface_available,
            wlan_hosted_network_reason_interface_unavailable,
            wlan_hosted_network_reason_miniport_stopped,
            wlan_hosted_network_reason_miniport_started,
            wlan_hosted_network_reason_incompatible_connection_started,
            wlan_hosted_network_reason_incompatible_connection_stopped,
            wlan_hosted_network_reason_user_action,
            wlan_hosted_network_reason_client_abort,
            wlan_hosted_network_reason_ap_start_failed,
            wlan_hosted_network_reason_peer_arrived,
            wlan_hosted_network_reason_peer_departed,
            wlan_hosted_network_reason_peer_timeout,
            wlan_hosted_network_reason_gp_denied,
            wlan_hosted_network_reason_service_unavailable,
            wlan_hosted_network_reason_device_change,
            wlan_hosted_network_reason_properties_change,
            wlan_hosted_network_reason_virtual_station_blocking_use,
            wlan_hosted_network_reason_service_available_on_virtual_station
        }

        public enum WLAN_HOSTED_NETWORK_OPCODE : int
        {
            wlan_hosted_network_opcode_connection_settings,
            wlan_hosted_network_opcode_security_settings,
            wlan_hosted_network_opcode_station_profile,
            wlan_hosted_network_opcode_enable
        }

        public enum WLAN_OPCODE_VALUE_TYPE : int
        {
            wlan_opcode_value_type_query_only,
            wlan_opcode_value_type_set_by_group_policy,
            wlan_opcode_value_type_set_by_user,
            wlan_opcode_value_type_invalid
        }

        /// <summary>
        /// Bit flags that select notification sources; ACM and HNWK are short aliases with the same
        /// values as the long names.
        /// </summary>
        public enum WLAN_NOTIFICATION_SOURCE : uint
        {
            WLAN_NOTIFICATION_SOURCE_NONE = 0x0000,
            WLAN_NOTIFICATION_SOURCE_ONEX = 0x0004,
            WLAN_NOTIFICATION_SOURCE_ACM = 0x0008,
            WLAN_NOTIFICATION_SOURCE_MSM = 0x0010,
            WLAN_NOTIFICATION_SOURCE_SECURITY = 0x0020,
            WLAN_NOTIFICATION_SOURCE_IHV = 0x0040,
            WLAN_NOTIFICATION_SOURCE_HNWK = 0x0080,
            WLAN_NOTIFICATION_SOURCE_ALL = 0XFFFF,
            ACM = WLAN_NOTIFICATION_SOURCE_ACM,
            HNWK = WLAN_NOTIFICATION_SOURCE_HNWK,
        }
        public enum WLAN_NOTIFICATION_ACM : uint
        {
            wlan_notification_acm_scan_complete = 7,
            wlan_notification_acm_scan_fail = 8,
            wlan_notification_acm_connection_complete = 10,
            wlan_notification_acm_connection_attempt_fail = 11,
            wlan_notification_acm_disconnected = 21,
            wlan_notification_acm_connected = 28
        }
        /// <summary>
        /// Only the first member has an explicit value, so the following two are 0x1001 and 0x1002.
        /// </summary>
        public enum WLAN_HOSTED_NETWORK_NOTIFICATION_CODE : uint
        {
            wlan_hosted_network_state_change = 0x00001000,
            wlan_hosted_network_peer_state_change,
            wlan_hosted_network_radio_state_change
        }
        /// <summary>
        /// Header that the native side passes to a notification callback; dataPtr points to
        /// dataSize bytes whose layout depends on notificationSource and notificationCode.
        /// </summary>
        public struct WLAN_NOTIFICATION_DATA
        {
            public WLAN_NOTIFICATION_SOURCE notificationSource;
            public int notificationCode;
            public Guid interfaceGuid;
            public int dataSize;
            public IntPtr dataPtr;
        }


        /// <summary>
        /// Payload of a hosted-network state-change notification: the state before and after, plus
        /// why it changed.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WLAN_HOSTED_NETWORK_STATE_CHANGE
        {
            public WLAN_HOSTED_NETWORK_STATE OldState;
            public WLAN_HOSTED_NETWORK_STATE NewState;
            public WLAN_HOSTED_NETWORK_REASON Reason;
        }

        /// <summary>
        /// One connected client: its hardware address and whether it has finished authentication.
        /// </summary>
        public struct WLAN_HOSTED_NETWORK_PEER_STATE
        {
            public DOT11_MAC_ADDRESS PeerMacAddress;
            public WLAN_HOSTED_NETWORK_PEER_AUTH_STATE PeerAuthState;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WLAN_HOSTED_NETWORK_DATA_PEER_STATE_CHANGE
        {
            public WLAN_HOSTED_NETWORK_PEER_STATE OldState;
            public WLAN_HOSTED_NETWORK_PEER_STATE NewState;
            public WLAN_HOSTED_NETWORK_REASON Reason;
        }


        /// <summary>
        /// Pack = 1 keeps the six address bytes contiguous, in wire order, with no padding, so the
        /// struct is exactly six bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DOT11_MAC_ADDRESS
        {
            public Byte one;
            public Byte two;
            public Byte three;
            public Byte four;
            public Byte five;
            public Byte Octet6;
        }


        /// <summary>
        /// Registers a callback for the selected notification sources; the previous source mask
        /// comes back through the last parameter.
        /// </summary>
        [DllImport("Wlanapi.dll", EntryPoint = "WlanRegisterNotification")]
        public static extern uint WlanRegisterNotification(
            IntPtr hClientHandle,
            WLAN_NOTIFICATION_SOURCE dwNotifSource,
            bool bIgnoreDuplicate,
            WLAN_NOTIFICATION_CALLBACK funcCallback,
            IntPtr pCallbackContext,
            IntPtr pReserved,
            out WLAN_NOTIFICATION_SOURCE pdwPrevNotifSource);


        /// <summary>
        /// Mirror of the status block returned by WlanHostedNetworkQueryStatus; field order must
        /// match the native layout, because Marshal.PtrToStructure reads it sequentially.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WLAN_HOSTED_NETWORK_STATUS
        {
            public WLAN_HOSTED_NETWORK_STATE HostedNetworkState;
            public Guid IPDeviceID;
            public DOT11_MAC_ADDRESS wlanHostedNetworkBSSID;
            public DOT11_PHY_TYPE dot11PhyType;
            public UInt32 ulChannelFrequency;
            public UInt32 dwNumberOfPeers;
            /// <summary>
            /// Only one peer entry is declared inline, so PtrToStructure reads at most the first
            /// peer; dwNumberOfPeers holds the real count.
            /// </summary>
            public WLAN_HOSTED_NETWORK_PEER_STATE PeerList;
        }

        /// <summary>
        /// The delegate instance passed to WlanRegisterNotification must stay referenced while it
        /// is registered, or the garbage collector can collect it while native code still calls it.
        /// </summary>
        public delegate void WLAN_NOTIFICATION_CALLBACK(ref WLAN_NOTIFICATION_DATA notificationData, IntPtr context);

        /// <summary>
        /// Loads or creates the persisted hosted-network settings for the handle; F_w_prepare calls
        /// it straight after opening the handle.
        /// </summary>
        [DllImport("Wlanapi.dll", EntryPoint = "WlanHostedNetworkInitSettings")]
        public static extern UInt32 WlanHostedNetworkInitSettings(
            IntPtr hClientHandle,
            out WLAN_HOSTED_NETWORK_REASON pFailReason,
            IntPtr pvReserved);

        /// <summary>
        /// Returns the key in a buffer that the service allocates; the caller frees it after
        /// copying.
        /// </summary>
        [DllImport("Wlanapi.dll", EntryPoint = "WlanHostedNetworkQuerySecondaryKey")]
        public static extern UInt32 WlanHostedNetworkQuerySecondaryKey(
                        IntPtr hClientHandle,
                         out UInt32 pdwKeyLength,
                        out IntPtr ppucKeyData,
                        out bool pbIsPassPhrase,
                        out bool pbPersistent,
                        out WLAN_HOSTED_NETWORK_REASON pFailReason,
                        IntPtr pvReserved);

        /// <summary>
        /// The key is marshaled as an ANSI string, and the two flags as 4-byte Win32 BOOL values.
        /// </summary>
        [DllImport("Wlanapi.dll", EntryPoint = "WlanHostedNetworkSetSecondaryKey")]
        public static extern UInt32 WlanHostedNetworkSetSecondaryKey(
        IntPtr hClientHandle,
        UInt32 dwKeyLength,
        [MarshalAs(UnmanagedType.LPStr)] string key,
        [MarshalAs(UnmanagedType.Bool)] bool bIsPassPhrase,
        [MarshalAs(UnmanagedType.Bool)] bool bPersistent,
        out WLAN_HOSTED_NETWORK_REASON pFailReason,
        IntPtr pvReserved);

        /// <summary>
        /// pvData must point to dwDataSize bytes laid out as the struct that matches OpCode.
        /// </summary>
        [DllImport("Wlanapi.dll", EntryPoint = "WlanHostedNetworkSetProperty")]
        public static extern UInt32 WlanHostedNetworkSetProperty(
                        IntPtr hClientHandle,
                        WLAN_HOSTED_NETWORK_OPCODE OpCode,
                        UInt32 dwDataSize,
                        IntPtr pvData,
                        out WLAN_HOSTED_NETWORK_REASON pFailReason,
                        IntPtr pvReserved);

        /// <summary>
        /// Each start and stop entry point reports a status code as its return value and a reason
        /// code through pFailReason.
        /// </summary>
        [DllImport("Wlanapi.dll", EntryPoint = "WlanHostedNetworkStartUsing")]
        public static extern uint WlanHostedNetworkStartUsing(
        IntPtr hClientHandle,
        out WLAN_HOSTED_NETWORK_REASON pFailReason,
        IntPtr pvReserved);


        /// <summary>
        /// Force variants act on the hosted network as a whole instead of registering this client's
        /// use of it; F_w_start_hotspot falls back to this one.
        /// </summary>
        [DllImport("Wlanapi.dll", EntryPoint = "WlanHostedNetworkForceStart")]
        public static extern uint WlanHostedNetworkForceStart(
        IntPtr hClientHandle,
        out WLAN_HOSTED_NETWORK_REASON pFailReason,
        IntPtr pvReserved);

        /// <summary>
        /// Used by F_w_stop_hotspot, so stopping does not depend on how the network was started.
        /// </summary>
        [DllImport("Wlanapi.dll", EntryPoint = "WlanHostedNetworkForceStop")]
        public static extern uint WlanHostedNetworkForceStop(
        IntPtr hClientHandle,
        out WLAN_HOSTED_NETWORK_REASON pFailReason,
        IntPtr pvReserved);

        [DllImport("Wlanapi.dll", EntryPoint = "WlanHostedNetworkStopUsing")]
        public static extern uint WlanHostedNetworkStopUsing(
        IntPtr hClientHandle,
        out WLAN_HOSTED_NETWORK_REASON pFailReason,
        IntPtr pvReserved);

        /// <summary>
        /// On success the pointer refers to a WLAN_HOSTED_NETWORK_STATUS block owned by the
        /// service, which has to be freed after it has been read.
        /// </summary>
        [DllImport("Wlanapi.dll", EntryPoint = "WlanHostedNetworkQueryStatus")]
        public static extern UInt32 WlanHostedNetworkQueryStatus(
                        IntPtr hClientHandle,
                        out IntPtr pWlanHostedNetworkStatus,
                        IntPtr pReserved);

        /// <summary>
        /// Opens a client session; the requested version goes in, the version the service agrees to
        /// comes back, and the handle feeds every other call.
        /// </summary>
        [DllImport("Wlanapi.dll", EntryPoint = "WlanOpenHandle")]
        public static extern UInt32 WlanOpenHandle(
                        UInt32 dwClientVersion,
                        IntPtr pReserved,
                        out UInt32 pdwNegotiatedVersion,
                        out IntPtr phClientHandle);


        /// <summary>
        /// The service allocates ppvData; its layout depends on OpCode, for example the
        /// connection-settings struct or a single enable flag.
        /// </summary>
        [DllImport("Wlanapi.dll", EntryPoint = "WlanHostedNetworkQueryProperty")]
        public static extern UInt32 WlanHostedNetworkQueryProperty(
                        IntPtr hClientHandle,
                        WLAN_HOSTED_NETWORK_OPCODE OpCode,
                        out UInt32 pDataSize,
                        out IntPtr ppvData,
                        out WLAN_OPCODE_VALUE_TYPE pWlanOpcodeValueType,
                        IntPtr pReserved);

        /// <summary>
        /// Payload of the connection_settings opcode for both query and set: the SSID and the
        /// maximum number of clients.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WLAN_HOSTED_NETWORK_CONNECTION_SETTINGS
        {
            public DOT11_SSID hostedNetworkSSID;
            public UInt32 dwMaxNumberOfPeers;
        }

        /// <summary>
        /// Native hosted-network states; F_w_query_hotspot_status maps them to the ints 0, 1 and 2
        /// in this order.
        /// </summary>
        public enum WLAN_HOSTED_NETWORK_STATE : int
        {
            wlan_hosted_network_unavailable,
            wlan_hosted_network_idle,
            wlan_hosted_network_active
        }

        public enum WLAN_HOSTED_NETWORK_PEER_AUTH_STATE : int
        {
            wlan_hosted_network_peer_state_invalid,
            wlan_hosted_network_peer_state_authenticated
        }

        /// <summary>
        /// Every wrapper compares the uint result of its native call with this 0; any other value
        /// is treated as failure.
        /// </summary>
        private static int ERROR_SUCCESS = 0;

        /// <summary>
        /// Opens a client handle with version 2 requested, then initializes the hosted-network
        /// settings on it. It returns 1 only when both succeed and -1 when either fails;
        /// handle_wireless is written by the first call even when the second fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int F_w_prepare(ref System.IntPtr handle_wireless)
        {
            UInt32 api_version;

            // Stops here if the session cannot be opened, so the init call never sees an unset
            // handle.
            if (WlanHostedNetwork.WlanOpenHandle(0x00000002, System.IntPtr.Zero, out api_version, out handle_wireless) != ERROR_SUCCESS)
            {
             
                return (-1);
            }

            WlanHostedNetwork.WLAN_HOSTED_NETWORK_REASON failReason;
            // Runs only after the handle is open, because the settings call needs it.
            if (WlanHostedNetwork.WlanHostedNetworkInitSettings(
                handle_wireless,
                out failReason,
                System.IntPtr.Zero) != ERROR_SUCCESS)
            {
                return (-1);
            }

            return (1);
        }

        /// <summary>
        /// Returns the hosted network's IP device GUID as lowercase text in the 8-4-4-4-12
        /// hyphenated form, or an empty string when the status query fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string F_w_hotspotGuid(IntPtr handle_wireless)
        {
           
            WlanHostedNetwork.WLAN_HOSTED_NETWORK_STATUS wlanHostedNetworkStatus;
            IntPtr dataPtr;
            // Failure is reported as "" instead of -1 because the method returns a string.
            if (WlanHostedNetwork.WlanHostedNetworkQueryStatus(handle_wireless, out dataPtr, System.IntPtr.Zero) != ERROR_SUCCESS)
            {
                return ("");
            }
            // Copies the service's block into a managed struct first, so it can be freed before
            // any field is read.
            wlanHostedNetworkStatus = (WlanHostedNetwork.WLAN_HOSTED_NETWORK_STATUS)Marshal.PtrToStructure(dataPtr, typeof(WlanHostedNetwork.WLAN_HOSTED_NETWORK_STATUS));
            Wlanapi.WlanFreeMemory(dataPtr);
            var guidi = wlanHostedNetworkStatus.IPDeviceID.ToString();
            return (guidi.ToLower());
        }

        /// <summary>
        /// Reads the secondary key and writes it to key; returns 1 for a non-empty key, -2 for an
        /// empty one and -1 when the query fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int F_w_GetHotspotKey(IntPtr handle_wireless, ref string key)
        {
             UInt32 pdwKeyLength;
            bool pbIsPassPhrase;
            bool pbPersistent;
            WlanHostedNetwork.WLAN_HOSTED_NETWORK_REASON reason;
            IntPtr key_data;
            // The key arrives as an ANSI string in a block the service allocates, which is freed
            // with its own routine; -1 means the query failed, -2 means it succeeded but returned
            // an empty key.
            if (WlanHostedNetwork.WlanHostedNetworkQuerySecondaryKey(handle_wireless, out pdwKeyLength, out key_data, out pbIsPassPhrase, out pbPersistent, out reason, IntPtr.Zero) != ERROR_SUCCESS)
            {
               
                return (-1);
            }
            key = Marshal.PtrToStringAnsi(key_data);
            Wlanapi.WlanFreeMemory(key_data);

            // key has already been assigned before this check, so on -2 it holds whatever came
            // back from the empty buffer.
            if (pdwKeyLength == 0)
            {
                return -2;
            }
            return (1);
        }

        /// <summary>
        /// Stores key as a passphrase that persists across restarts of the hosted network; returns
        /// 1 or -1. A null key throws NullReferenceException at key.Length before any native call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int F_w_set_ssid_key(IntPtr handle_wireless, string key)
        {           
            // The length passed includes the terminating null, so "abcdefgh" (8 characters) is
            // sent with dwKeyLength 9.
            int length = key.Length + 1;
            System.UInt32 dwKeyLength = (System.UInt32)length;

            WlanHostedNetwork.WLAN_HOSTED_NETWORK_REASON reason;
       
            // true tells the service the text is a passphrase, not a raw key; the next flag asks
            // for it to be kept.
            System.Boolean bIsPassPhrase = true;
           

            System.Boolean bPersistent = true;
       

            if (WlanHostedNetwork.WlanHostedNetworkSetSecondaryKey(
                handle_wireless,
                dwKeyLength,
                key,
                bIsPassPhrase,
                bPersistent,
                out reason,
                IntPtr.Zero) != ERROR_SUCCESS)
            {
              
                return (-1);
            }

            return (1);
        }

        /// <summary>
        /// Starts the hosted network and stores the last native status in error, which stays 0 on a
        /// direct success. On failure it tries a forced start, except for two specific codes where
        /// it gives up at once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int F_w_start_hotspot(IntPtr handle_wireless, ref ulong error)
        {

            WlanHostedNetwork.WLAN_HOSTED_NETWORK_REASON reason;
            // The uint result is widened into the ulong error and then cast to int only for the
            // comparison with ERROR_SUCCESS.
            if ((int)(error = WlanHostedNetwork.WlanHostedNetworkStartUsing(handle_wireless, out reason, IntPtr.Zero)) != ERROR_SUCCESS)
            {
               
                // For these two status codes no forced start is tried, and error keeps the code
                // from the first call.
                if (error == 5023 || error == 0x80342002)
                {
                    return (-1);
                }
                // Overwrites error, so if StartUsing fails with some other code and ForceStart
                // returns 0, the method returns 1 with error 0.
                if ((int)(error = WlanHostedNetwork.WlanHostedNetworkForceStart(handle_wireless, out reason, IntPtr.Zero)) != ERROR_SUCCESS)
                {
                  
                    return (-1);
                }

                return (1);
            }

            return (1);
        }



        /// <summary>
        /// Reads the configured SSID and peer limit into nome_rede and maxpeer and returns 1;
        /// returns -1 when the query fails or any step throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int F_w_get_ssid(IntPtr handle_wireless, ref string nome_rede, ref int maxpeer)
        {
            try
            {
                UInt32 data_size;
                System.IntPtr pdata = new System.IntPtr();
                WlanHostedNetwork.WLAN_OPCODE_VALUE_TYPE value_type;

                // Uses the connection_settings opcode, so the returned buffer has the
                // WLAN_HOSTED_NETWORK_CONNECTION_SETTINGS layout.
                if (WlanHostedNetwork.WlanHostedNetworkQueryProperty(handle_wireless,
                     WlanHostedNetwork.WLAN_HOSTED_NETWORK_OPCODE.wlan_hosted_network_opcode_connection_settings,
                                          out data_size,
                                          out pdata,
                                          out value_type,
                                          System.IntPtr.Zero) != ERROR_SUCCESS)
                {

                    return (-1);
                }

                // Copies the buffer into managed memory before releasing it, so both fields below
                // read the copy.
                WlanHostedNetwork.WLAN_HOSTED_NETWORK_CONNECTION_SETTINGS
                networkConnectionSettings = (WlanHostedNetwork.WLAN_HOSTED_NETWORK_CONNECTION_SETTINGS)
                Marshal.PtrToStructure(pdata,
                typeof(WlanHostedNetwork.WLAN_HOSTED_NETWORK_CONNECTION_SETTINGS));
                Wlanapi.WlanFreeMemory(pdata);

                // The marshaler builds this string from the fixed 32-slot inline field.
                nome_rede = networkConnectionSettings.hostedNetworkSSID.ucSSID;
                // A peer limit of 100 gives maxpeer 100; a value above int.MaxValue makes
                // Convert.ToInt32 throw, which the catch turns into -1 after nome_rede has already
                // been set.
                maxpeer = System.Convert.ToInt32(networkConnectionSettings.dwMaxNumberOfPeers);
                return 1;
            }
            catch (Exception)
            {
            
                return -1;
            }

        }


        /// <summary>
        /// Writes the SSID to the hosted-network connection settings through unmanaged memory and
        /// returns 1 or -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int F_w_set_hotspot_ssid(IntPtr handle_wireless, string nome_rede, int maxpeer)
        {

            WlanHostedNetwork.WLAN_HOSTED_NETWORK_CONNECTION_SETTINGS networkConnectionSettings = new
            WlanHostedNetwork.WLAN_HOSTED_NETWORK_CONNECTION_SETTINGS();
            networkConnectionSettings = new WlanHostedNetwork.WLAN_HOSTED_NETWORK_CONNECTION_SETTINGS();
            WlanHostedNetwork.DOT11_SSID hostedNetworkSSID = new WlanHostedNetwork.DOT11_SSID();
            hostedNetworkSSID.ucSSID = nome_rede;
            // Length is the character count of nome_rede, so "Files" gives 5.
            hostedNetworkSSID.uSSIDLength = nome_rede.Length;
            // The peer limit written is the constant 100.
            networkConnectionSettings.dwMaxNumberOfPeers = 100;
            networkConnectionSettings.hostedNetworkSSID = hostedNetworkSSID;
            WlanHostedNetwork.WLAN_HOSTED_NETWORK_REASON reason;
            // Set the connection settings to the hosted network
            IntPtr connectionPasstr = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(networkConnectionSettings));
            // false because the block was just allocated, so there is no earlier content for the
            // marshaler to release first.
            System.Runtime.InteropServices.Marshal.StructureToPtr(networkConnectionSettings, connectionPasstr, false);
            // The size passed is computed again with Marshal.SizeOf and equals the size of the
            // allocated block.
            if (WlanHostedNetwork.WlanHostedNetworkSetProperty(
                handle_wireless,
                WlanHostedNetwork.WLAN_HOSTED_NETWORK_OPCODE.wlan_hosted_network_opcode_connection_settings,
                (uint)System.Runtime.InteropServices.Marshal.SizeOf(networkConnectionSettings),
                connectionPasstr,
                out reason,
                System.IntPtr.Zero) != ERROR_SUCCESS)
            {
               
                return (-1);
            }

            return (1);
        }


        /// <summary>
        /// Stops the hosted network with the forced call and returns 1 or -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int F_w_stop_hotspot(IntPtr handle_wireless)
        {
            WlanHostedNetwork.WLAN_HOSTED_NETWORK_REASON reason;

            // The forced variant stops the network for all users, not only this client.
            if (WlanHostedNetwork.WlanHostedNetworkForceStop(
                handle_wireless,
                out reason,
                System.IntPtr.Zero) != ERROR_SUCCESS)
            {
               
                return (-1);
            }

            return (1);
        }


        /// <summary>
        /// Sets enabled from the enable property and returns 1; on a failed query it returns -1,
        /// and on an exception it also shows the message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int F_w_hotspot_is_enable(IntPtr handle_wireless, ref bool enabled)
        {

            try
            {
                UInt32 data_size;
                System.IntPtr pdata = new System.IntPtr();
                WlanHostedNetwork.WLAN_OPCODE_VALUE_TYPE value_type;

                // The enable opcode returns a flag buffer; only its first byte is read below.
                if (WlanHostedNetwork.WlanHostedNetworkQueryProperty(
                    handle_wireless,
                    WlanHostedNetwork.WLAN_HOSTED_NETWORK_OPCODE.wlan_hosted_network_opcode_enable,
                    out data_size,
                    out pdata,
                    out value_type,
                    System.IntPtr.Zero) != ERROR_SUCCESS)
                {
                   
                    return (-1);
                }

                // Any nonzero first byte counts as enabled, so 0x01 gives true and 0x00 gives
                // false.
                enabled = 0 != System.Convert.ToInt32(System.Runtime.InteropServices.Marshal.ReadByte(pdata));
                Wlanapi.WlanFreeMemory(pdata);


                return (1);
            }
            catch (Exception ex)
            {
                // Unlike the other helpers, this one reports the exception to the user in a
                // message box before returning -1.
                MessageBox.Show(ex.Message);
                return (-1);
            }


          
        }


        /// <summary>
        /// True only when F_w_query_hotspot_status reports status 2 (active).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool F_hotspot_started(IntPtr handle_wireless)
        {

            int status = 0, number_of_connect_peer = 0;
            // The return value is not checked; a failed query leaves status at its initial 0,
            // which gives false.
            F_w_query_hotspot_status(handle_wireless, ref status, ref  number_of_connect_peer);

            // 2 is the active value from the mapping in F_w_query_hotspot_status.
            if (status != 2)
            {
                return (false);
            }
            else
            {
                return (true);
            }

        }

        /// <summary>
        /// Maps the native state to 0 (unavailable), 1 (idle) or 2 (active) and returns 1; returns
        /// -1 when the query fails or throws, leaving both outputs unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int F_w_query_hotspot_status(
            IntPtr handle_wireless, 
            ref int status,
            ref int number_of_connect_peer
            )
        {
            try
            {
                WlanHostedNetwork.WLAN_HOSTED_NETWORK_STATUS wlanHostedNetworkStatus;
                IntPtr dataPtr;
                // On failure the method returns before anything needs to be freed.
                if (WlanHostedNetwork.WlanHostedNetworkQueryStatus(handle_wireless, out dataPtr, System.IntPtr.Zero) != ERROR_SUCCESS)
                {
                    
                    return (-1);
                }
                wlanHostedNetworkStatus = (WlanHostedNetwork.WLAN_HOSTED_NETWORK_STATUS)Marshal.PtrToStructure(dataPtr, typeof(WlanHostedNetwork.WLAN_HOSTED_NETWORK_STATUS));
                Wlanapi.WlanFreeMemory(dataPtr);

                     // A state outside the three known values matches no case and leaves status at
                     // its previous value.
                     switch (wlanHostedNetworkStatus.HostedNetworkState)
                        {
                            case WlanHostedNetwork.WLAN_HOSTED_NETWORK_STATE.wlan_hosted_network_unavailable:
                                 status = 0;
                                break;
                            case WlanHostedNetwork.WLAN_HOSTED_NETWORK_STATE.wlan_hosted_network_idle:
                                status = 1;
                                break;
                            case WlanHostedNetwork.WLAN_HOSTED_NETWORK_STATE.wlan_hosted_network_active:
                                 status = 2;
                                 // The peer count is updated only in the active state; in the
                                 // other states the caller's value stays as it was.
                                 number_of_connect_peer = (int)wlanHostedNetworkStatus.dwNumberOfPeers;
                                 break;
                        }
                
                return (1); ;

            }
            catch (Exception)
            {
                return (-1);
            }
        }
    }
}
