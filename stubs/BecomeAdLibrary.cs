// Stand-in for the Android ad library that AndroidJavaObject("com.become.library.BecomeAdLibrary")
// reaches. Its ad server is the file named by BECOME_AD_SERVER, lines DOMAIN.method=value.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace com.become.library
{
    public class BecomeAdLibrary
    {
        string domain;
        string[] server = new string[0];
        int initLibrary;
        bool permission;
        string caulyKey, admobKey;

        /// <summary>The server's value, as read at start, for the started domain and the calling method's name, empty when absent.</summary>
        string Value([CallerMemberName] string method = "")
        {
            string key = domain + "." + method + "=";
            foreach (string line in server)
                if (line.StartsWith(key)) return line.Substring(key.Length);
            return string.Empty;
        }

        public void startLibrary(string domain, string languageCode)
        {
            Debug.Log("BecomeAdLibrary startLibrary : " + domain + " " + languageCode);
            this.domain = domain;
            string file = Environment.GetEnvironmentVariable("BECOME_AD_SERVER");
            server = File.Exists(file) ? File.ReadAllLines(file) : new string[0];
            initLibrary = Array.Exists(server, line => line.StartsWith(domain + ".")) ? 1 : 2;
        }

        public int getInitLibrary() { return initLibrary; }

        public string getAlertData() { return Value(); }
        public string getCPMData() { return Value(); }
        public string getLiveCPMData() { return Value(); }
        public string getAppVersion() { return Value(); }
        public string getAppsData() { return Value(); }
        public string getOfferwall() { return Value(); }
        public string getOfferwallVersion() { return Value(); }
        public string getAppCode() { return Value(); }

        public long getCPMTimer() { return Timer(); }
        public long getLiveCPMTimer() { return Timer(); }

        long Timer([CallerMemberName] string method = "")
        {
            long timer;
            return long.TryParse(Value(method), out timer) ? timer : 0;
        }

        public void initBannerView(string caulyKey, string admobKey)
        {
            this.caulyKey = caulyKey;
            this.admobKey = admobKey;
            Banner("set up");
        }

        void Banner(string state)
        {
            Debug.Log("BecomeAdLibrary banner " + state + " (cauly: " + caulyKey + ", admob: " + admobKey + ")");
        }

        public void showBannerMain() { Banner("shown in main"); }
        public void showBannerInGame() { Banner("shown in game"); }
        public void hideBanner() { Banner("hidden"); }

        public void showNotificationWithDownload(string title, int progress, int max)
        {
            Debug.Log("BecomeAdLibrary notification : " + title + " " + progress + "/" + max);
        }

        public void hideNotificationWithDownload()
        {
            Debug.Log("BecomeAdLibrary notification hidden");
        }

        public void appInstallReady(string code, string packageName, string type)
        {
            Debug.Log("BecomeAdLibrary appInstallReady : " + code + " " + packageName + " " + type);
        }

        public bool checkPermission() { return permission; }

        public void requestPermission()
        {
            Debug.Log("BecomeAdLibrary permission asked, and accepted");
            permission = true;
        }

        public void endLibrary()
        {
            Debug.Log("BecomeAdLibrary ended");
            initLibrary = 0;
        }
    }
}
