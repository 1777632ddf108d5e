/*
 * Caches the player's IP address and an adapter's MAC address in static fields; a null or empty
 * stored value is looked up again on the next call.
 */
using System;
using System.Net.NetworkInformation;

using UnityEngine;
namespace Galnetix.common.util
{
    public class UtilCommon
    {
        private static string ipAddress;
        private static string physicalAddress;

        public static string GetIpAddress() {
            if (string.IsNullOrEmpty(ipAddress))
            {
                ipAddress = Network.player.ipAddress;
            }
            return ipAddress;
        }

        public static string GetMacAddress()
        {
            if (string.IsNullOrEmpty(physicalAddress))
            {
                NetworkInterface[] nis = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface adapter in nis)
                {
                    // An adapter described as en0 wins at once. Otherwise the first non-empty
                    // address stops the loop. If every address is empty, the last adapter's empty
                    // string remains, and with no adapters the result stays null.
                    if (adapter.Description == "en0")
                    {
                        physicalAddress = adapter.GetPhysicalAddress().ToString();
                        break;
                    }
                    else
                    {
                        physicalAddress = adapter.GetPhysicalAddress().ToString();
                        if (physicalAddress != String.Empty)
                        {
                            break;
                        }
                    }
                }
            }
            return physicalAddress;
        }
    }
}
