// Stand-in for ToolkitBridgeCLR, the bridge to the trading server, which this machine lacks. It answers
// from ToolkitBridgeCLR.data.txt beside it (accounts, exchanges, locations, products), keeps settings in
// a small file under the user's application data, and calls back from a worker thread as the real one does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace ToolkitBridgeCLR
{
    public delegate void CQGXLCallback();

    public delegate void CQGXLLogonCallback(bool success, uint inactivityTimeoutMinutes, string message);

    public delegate void CQGXLExchangeCallback(bool success, Dictionary<string, CLRExchange> exchanges);

    public delegate void CQGXLProductCallback(bool success, Dictionary<string, CLRProduct> products);

    public class CLRLogonParams
    {
        public string m_userName;
        public string m_password;
    }

    public class CLRContributor
    {
        public string m_id;
        public string m_name;
    }

    public class CLRExchange
    {
        public string m_id;
        public string m_name;
        public List<CLRContributor> m_contributors = new List<CLRContributor>();
    }

    public class CLRProduct
    {
        public string m_id;
        public string m_name;
    }

    public static class General
    {
        private static readonly object s_lock = new object();

        private static readonly string SettingsPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ToolkitBridgeCLR", "settings.txt");

        /// <summary>
        /// Logs on an account of the data file; an unknown user or a wrong password is refused with a message.
        /// </summary>
        public static void XLLogon(CLRLogonParams i_params, CQGXLLogonCallback i_callback)
        {
            string[] account = Records("account").FirstOrDefault(r => r[1] == i_params.m_userName);
            if (account == null || account[2] != i_params.m_password)
                Later(() => i_callback(false, 0, "Logon failed: unknown user name or wrong password."));
            else
                Later(() => i_callback(true, uint.Parse(account[3]), ""));
        }

        public static void XLLogoff()
        {
        }

        public static void XLPlaceAllOrders(CQGXLCallback i_callback)
        {
            Later(() => i_callback());
        }

        /// <summary>
        /// The value stored under section and key, null when unset.
        /// </summary>
        public static string XLSettingRead(string i_section, string i_key)
        {
            lock (s_lock)
            {
                return settings().Where(s => s[0] == i_section && s[1] == i_key).Select(s => s[2]).FirstOrDefault();
            }
        }

        public static void XLSettingWrite(string i_section, string i_key, string i_value)
        {
            lock (s_lock)
            {
                var lines = settings().Where(s => !(s[0] == i_section && s[1] == i_key))
                    .Concat(new[] { new[] { i_section, i_key, i_value } })
                    .Select(s => String.Join("\t", s));
                Directory.CreateDirectory(Path.GetDirectoryName(SettingsPath));
                File.WriteAllLines(SettingsPath, lines);
            }
        }

        private static IEnumerable<string[]> settings()
        {
            return File.Exists(SettingsPath)
                ? File.ReadAllLines(SettingsPath).Select(l => l.Split('\t')).Where(s => s.Length == 3).ToList()
                : new List<string[]>();
        }

        internal static IEnumerable<string[]> Records(string i_kind)
        {
            return File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ToolkitBridgeCLR.data.txt"))
                .Select(l => l.Split('\t')).Where(r => r[0] == i_kind);
        }

        internal static void Later(Action i_callback)
        {
            new Thread(() => { Thread.Sleep(50); i_callback(); }) { IsBackground = true }.Start();
        }
    }

    public static class HMSRequests
    {
        public static void RequestExchangesAndContributors(CQGXLExchangeCallback i_callback)
        {
            var exchanges = General.Records("exchange").ToDictionary(r => r[1], r => new CLRExchange { m_id = r[1], m_name = r[2] });
            foreach (string[] location in General.Records("location"))
                exchanges[location[1]].m_contributors.Add(new CLRContributor { m_id = location[2], m_name = location[3] });
            General.Later(() => i_callback(true, exchanges));
        }

        /// <summary>
        /// The products of the locations asked for.
        /// </summary>
        public static void RequestProducts(CQGXLProductCallback i_callback, List<string> i_locationIds)
        {
            var products = General.Records("product").Where(r => i_locationIds.Contains(r[1]))
                .GroupBy(r => r[2]).ToDictionary(g => g.Key, g => new CLRProduct { m_id = g.Key, m_name = g.First()[3] });
            General.Later(() => i_callback(true, products));
        }
    }
}
