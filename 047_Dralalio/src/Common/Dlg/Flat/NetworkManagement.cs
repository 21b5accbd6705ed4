/*
 * Reads and changes the IPv4 settings of one physical network adapter through WMI's
 * Win32_NetworkAdapterConfiguration class, and checks address and mask strings. Nearly every
 * method repeats one selection: enumerate all instances, keep those with IPEnabled true whose
 * Description contains neither "Virtual" nor "VMware", act on the first match, then stop. Setters
 * fill the parameter object of a WMI method, invoke it, and let exceptions propagate. Getters
 * return the first array element, or an empty string when no adapter qualifies or the property
 * cannot be read. No state is kept between calls, so each call queries WMI afresh.
 */
using System;
using System.Management;

namespace Dralalio.Common.Dlg.Flat
{
  class NetworkManagement
  {
    public static void EnableDHCP()
    {
      ManagementClass objMC = new ManagementClass("Win32_NetworkAdapterConfiguration");
      ManagementObjectCollection objMOC = objMC.GetInstances();
      foreach (ManagementObject objMO in objMOC)
      {
        if ((bool)objMO["IPEnabled"])
        {
          // Contains is case-sensitive, so a description with "virtual" in lower case is not
          // skipped.
          if (!objMO["Description"].ToString().Contains("Virtual") && !objMO["Description"].ToString().Contains("VMware"))
          {
            try
            {
              ManagementBaseObject setDNS = objMO.InvokeMethod("EnableDHCP", null, null);
              // Breaking here means only the first qualifying adapter is switched to DHCP, even on
              // a machine with several physical adapters.
              break;
            }
            catch (Exception)
            {
              throw;
            }
          }
        }
      }
    }

    public static bool DHCPEnabled()
    {
      ManagementClass objMC = new ManagementClass("Win32_NetworkAdapterConfiguration");
      ManagementObjectCollection objMOC = objMC.GetInstances();
      foreach (ManagementObject objMO in objMOC)
      {
        if ((bool)objMO["IPEnabled"])
        {
          if (!objMO["Description"].ToString().Contains("Virtual") && !objMO["Description"].ToString().Contains("VMware"))
          {
            // Only the first qualifying adapter decides the answer, matching the adapter the
            // setters change.
            return (bool)objMO["DHCPEnabled"];
          }
        }
      }
      // With no qualifying adapter the method reports DHCP as enabled.
      return true;
    }

    public static void SetIP(string ip_address, string subnet_mask)
    {
      ManagementClass objMC = new ManagementClass("Win32_NetworkAdapterConfiguration");
      ManagementObjectCollection objMOC = objMC.GetInstances();
      foreach (ManagementObject objMO in objMOC)
      {
        if ((bool)objMO["IPEnabled"])
        {
          if (!objMO["Description"].ToString().Contains("Virtual") && !objMO["Description"].ToString().Contains("VMware"))
          {
            try
            {
              ManagementBaseObject methodParams = objMO.GetMethodParameters("EnableStatic");
              // EnableStatic takes parallel arrays, so one address and one mask are wrapped as
              // single-element arrays and any other configured addresses are not passed.
              methodParams["IPAddress"] = new string[] { ip_address };
              methodParams["SubnetMask"] = new string[] { subnet_mask };

              ManagementBaseObject setIP = objMO.InvokeMethod("EnableStatic", methodParams, null);
              break;
            }
            catch (Exception)
            {
              throw;
            }
          }
        }
      }
    }

    public static string GetIP()
    {
      ManagementClass objMC = new ManagementClass("Win32_NetworkAdapterConfiguration");
      ManagementObjectCollection objMOC = objMC.GetInstances();
      foreach (ManagementObject objMO in objMOC)
      {
        if ((bool)objMO["IPEnabled"])
        {
          if (!objMO["Description"].ToString().Contains("Virtual") && !objMO["Description"].ToString().Contains("VMware"))
          {
            try
            {
              string[] addresses = (string[])objMO["IPAddress"];
              // A null property makes the indexing throw and an empty array gives an out-of-range
              // error; the catch turns both into an empty string.
              return addresses[0];
            }
            catch { return string.Empty; }
          }
        }
      }
      return string.Empty;
    }

    public static string GetIPSubnet()
    {
      ManagementClass objMC = new ManagementClass("Win32_NetworkAdapterConfiguration");
      ManagementObjectCollection objMOC = objMC.GetInstances();
      foreach (ManagementObject objMO in objMOC)
      {
        if ((bool)objMO["IPEnabled"])
        {
          if (!objMO["Description"].ToString().Contains("Virtual") && !objMO["Description"].ToString().Contains("VMware"))
          {
            try
            {
              string[] addresses = (string[])objMO["IPSubnet"];
              return addresses[0];
            }
            catch { return string.Empty; }
          }
        }
      }
      return string.Empty;
    }

    public static void SetGateway(string gateway)
    {
      ManagementClass objMC = new ManagementClass("Win32_NetworkAdapterConfiguration");
      ManagementObjectCollection objMOC = objMC.GetInstances();
      foreach (ManagementObject objMO in objMOC)
      {
        if ((bool)objMO["IPEnabled"])
        {
          if (!objMO["Description"].ToString().Contains("Virtual") && !objMO["Description"].ToString().Contains("VMware"))
          {
            try
            {
              ManagementBaseObject methodParams = objMO.GetMethodParameters("SetGateways");
              methodParams["DefaultIPGateway"] = new string[] { gateway };
              // GatewayCostMetric runs parallel to DefaultIPGateway, so one gateway gets one
              // metric of 1.
              methodParams["GatewayCostMetric"] = new int[] { 1 };  // default metric

              ManagementBaseObject setDNS = objMO.InvokeMethod("SetGateways", methodParams, null);
              break;
            }
            catch (Exception)
            {
              throw;
            }
          }
        }
      }
    }

    public static string GetDefaultIPGateway()
    {
      ManagementClass objMC = new ManagementClass("Win32_NetworkAdapterConfiguration");
      ManagementObjectCollection objMOC = objMC.GetInstances();
      foreach (ManagementObject objMO in objMOC)
      {
        if ((bool)objMO["IPEnabled"])
        {
          if (!objMO["Description"].ToString().Contains("Virtual") && !objMO["Description"].ToString().Contains("VMware"))
          {
            try
            {
              string[] gateways = (string[])objMO["DefaultIPGateway"];
              return gateways[0];
            }
            catch { return string.Empty; }
          }
        }
      }
      return string.Empty;
    }

    public static void SetDNS(string DNS)
    {
      ManagementClass objMC = new ManagementClass("Win32_NetworkAdapterConfiguration");
      ManagementObjectCollection objMOC = objMC.GetInstances();
      foreach (ManagementObject objMO in objMOC)
      {
        if ((bool)objMO["IPEnabled"])
        {
          if (!objMO["Description"].ToString().Contains("Virtual") && !objMO["Description"].ToString().Contains("VMware"))
          {
            try
            {
              ManagementBaseObject methodParams = objMO.GetMethodParameters("SetDNSServerSearchOrder");
              // An empty or null argument sends null instead of an array.
              if (string.IsNullOrEmpty(DNS))
              {
                methodParams["DNSServerSearchOrder"] = null;
              }
              else
              {
                methodParams["DNSServerSearchOrder"] = DNS.Split(',');
              }

              ManagementBaseObject setDNS = objMO.InvokeMethod("SetDNSServerSearchOrder", methodParams, null);
              break;
            }
            catch (Exception)
            {
              throw;
            }
          }
        }
      }
    }

    public static string GetDNSServer(int Index)
    {
      ManagementClass objMC = new ManagementClass("Win32_NetworkAdapterConfiguration");
      ManagementObjectCollection objMOC = objMC.GetInstances();
      foreach (ManagementObject objMO in objMOC)
      {
        if ((bool)objMO["IPEnabled"])
        {
          if (!objMO["Description"].ToString().Contains("Virtual") && !objMO["Description"].ToString().Contains("VMware"))
          {
            try
            {
              string[] dns = (string[])objMO["DNSServerSearchOrder"];
              // An out-of-range index yields an empty string: with two servers, index 2 gives "".
              // A negative index passes the length test, because 2 > -1, but then throws, and the
              // catch also returns "".
              return dns.Length > Index ? dns[Index] : string.Empty;
            }
            catch { return string.Empty; }
          }
        }
      }
      return string.Empty;
    }

    public static bool AutoDNSEnabled()   // Target Computer is DHCP Client which autometically knows DNS Servers!
    {
      ManagementClass objMC = new ManagementClass("Win32_NetworkAdapterConfiguration");
      ManagementObjectCollection objMOC = objMC.GetInstances();
      foreach (ManagementObject objMO in objMOC)
      {
        if ((bool)objMO["IPEnabled"])
        {
          if (!objMO["Description"].ToString().Contains("Virtual") && !objMO["Description"].ToString().Contains("VMware"))
          {
            try
            {
              // SettingID names the adapter's subkey under the Tcpip interfaces key, linking the
              // WMI object to its registry settings.
              string SettingId = (string)objMO["SettingID"];
              // A missing key makes GetValue return null and a missing value returns the supplied
              // empty default, so both count as automatic DNS. Only a non-empty NameServer, a
              // statically set server list, gives false.
              if (string.IsNullOrEmpty((string)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SYSTEM\\CurrentControlSet\\Services\\Tcpip\\Parameters\\Interfaces\\" + SettingId, "NameServer", string.Empty)))
                return true;
              return false;
            }
            catch { return true; }
          }
        }
      }
      // With no qualifying adapter, or after any read error, the method reports automatic DNS.
      return true;
    }

    public static void SetWINS(string NIC, string priWINS, string secWINS)
    {
      ManagementClass objMC = new ManagementClass("Win32_NetworkAdapterConfiguration");
      ManagementObjectCollection objMOC = objMC.GetInstances();
      foreach (ManagementObject objMO in objMOC)
      {
        if ((bool)objMO["IPEnabled"])
        {
          // Unlike the other methods, this one picks the adapter by exact Caption match with the
          // NIC argument and does not filter virtual adapters; an unmatched name changes nothing
          // and raises no error.
          if (objMO["Caption"].Equals(NIC))
          {
            try
            {
              ManagementBaseObject methodParams = objMO.GetMethodParameters("SetWINSServer");
              // SetWINSServer takes two plain strings rather than arrays, so each server is set
              // directly.
              methodParams.SetPropertyValue("WINSPrimaryServer", priWINS);
              methodParams.SetPropertyValue("WINSSecondaryServer", secWINS);

              ManagementBaseObject setWINS = objMO.InvokeMethod("SetWINSServer", methodParams, null);
              break;
            }
            catch (Exception)
            {
              throw;
            }
          }
        }
      }
    }



    public static bool IsValidIPv4Address(string IpAddress)
    {
      System.Net.IPAddress addr;
      if (System.Net.IPAddress.TryParse(IpAddress, out addr))
      {
        // IPv6 strings parse but are rejected by this family check.
        if (addr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)  // v4
          return true;
      }
      return false;
    }

    public static bool IsValidSubnetMask(string SubnetMask)
    {
      // The list holds all 33 contiguous masks, from no set bits to all 32, one for each prefix
      // length.
      System.Collections.ArrayList arr = new System.Collections.ArrayList();
      arr.Add("0.0.0.0");
      arr.Add("128.0.0.0");
      arr.Add("192.0.0.0");
      arr.Add("224.0.0.0");
      arr.Add("240.0.0.0");
      arr.Add("248.0.0.0");
      arr.Add("252.0.0.0");
      arr.Add("254.0.0.0");
      arr.Add("255.0.0.0");
      arr.Add("255.128.0.0");
      arr.Add("255.192.0.0");
      arr.Add("255.224.0.0");
      arr.Add("255.240.0.0");
      arr.Add("255.248.0.0");
      arr.Add("255.252.0.0");
      arr.Add("255.254.0.0");
      arr.Add("255.255.0.0");
      arr.Add("255.255.128.0");
      arr.Add("255.255.192.0");
      arr.Add("255.255.224.0");
      arr.Add("255.255.240.0");
      arr.Add("255.255.248.0");
      arr.Add("255.255.252.0");
      arr.Add("255.255.254.0");
      arr.Add("255.255.255.0");
      arr.Add("255.255.255.128");
      arr.Add("255.255.255.192");
      arr.Add("255.255.255.224");
      arr.Add("255.255.255.240");
      arr.Add("255.255.255.248");
      arr.Add("255.255.255.252");
      arr.Add("255.255.255.254");
      arr.Add("255.255.255.255");

      return arr.Contains(SubnetMask);
    }
  }
}
