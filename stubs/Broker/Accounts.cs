// Stands in for the broker's member database: the accounts of Data/Accounts.xml (password, name, account
// number, user type, rights list, forced password change) and the session keys (UK) handed out at login.
using System;
using System.Collections.Generic;
using System.Xml;

namespace Broker
{
    public class Account
    {
        public string UserID, Password, UserName, IDNO, ActNo, Company, UserType, CustClass, Rights, CAStatus, CheckCA, CAExpireDate, MktFlag, StpFlag, ActRight;
        public bool ForceChange;
        public int ErrTimes;
    }

    public class Session
    {
        public string UK;
        public string UserID;
        public Account Account;
        public DateTime LoginTime;
    }

    public static class Sessions
    {
        public static readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, Session> byUK = new Dictionary<string, Session>();
        private static readonly Random random = new Random();
        private const string KeyChars = "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnopqrstuvwxyz23456789";

        public static void Load(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            foreach (XmlElement e in doc.SelectNodes("//Account"))
            {
                Account a = new Account();
                a.UserID = e.GetAttribute("UserID");
                a.Password = e.GetAttribute("Password");
                a.UserName = e.GetAttribute("UserName");
                a.IDNO = e.GetAttribute("IDNO");
                a.ActNo = e.GetAttribute("ActNo");
                a.Company = e.GetAttribute("Company");
                a.UserType = e.GetAttribute("UserType");
                a.CustClass = e.GetAttribute("CustClass");
                a.Rights = e.GetAttribute("Rights");
                a.CAStatus = e.GetAttribute("CAStatus");
                a.CheckCA = e.GetAttribute("CheckCA");
                a.CAExpireDate = e.GetAttribute("CAExpireDate");
                a.MktFlag = e.HasAttribute("MktFlag") ? e.GetAttribute("MktFlag") : "N";
                a.StpFlag = e.HasAttribute("StpFlag") ? e.GetAttribute("StpFlag") : "N";
                a.ActRight = e.GetAttribute("ActRight");
                a.ForceChange = e.GetAttribute("ForceChange") == "true";
                Accounts[a.UserID] = a;
                // the account number logs in too (the order boxes find the login under the name it logged in with
                // by account number: ClientLogin.addList, ClientLoginList[actno])
                if (a.ActNo != "") Accounts[a.ActNo] = a;
            }
        }

        /// <summary>A new session with a 12-character key (the report login copies the key at its own length).</summary>
        public static Session Open(Account a)
        {
            lock (byUK)
            {
                char[] k = new char[12];
                for (int i = 0; i < k.Length; i++) k[i] = KeyChars[random.Next(KeyChars.Length)];
                Session s = new Session { UK = new string(k), UserID = a.UserID, Account = a, LoginTime = DateTime.Now };
                byUK[s.UK] = s;
                return s;
            }
        }

        public static Session Find(string uk)
        {
            if (uk == null) return null;
            lock (byUK)
            {
                Session s;
                return byUK.TryGetValue(uk.Trim(), out s) ? s : null;
            }
        }
    }
}
