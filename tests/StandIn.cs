/*
 * Gives tests a running local guide listener and a ServerAccess wired to it. Start creates the
 * listener once on a free loopback port, and on every call it rewrites the endpoint URLs and keys
 * in Constants. SignedIn runs Start before constructing ServerAccess and calling its Start_Click.
 */
using System.Net;
using System.Net.Sockets;
using GuideService;

namespace SolnoLin.Tests
{
    /// <summary>
    /// Starts the guide service stand-in once and points the library's Constants at it, as the
    /// host must before it creates ServerAccess.
    /// </summary>
    internal static class StandIn
    {
        /// <summary>
        /// Shared by all tests in the process. It is created on the first Start call and only
        /// assigned while null, so later calls reuse it.
        /// </summary>
        private static GuideListener listener;

        public static ServerAccess SignedIn()
        {
            Start();
            ServerAccess access = new ServerAccess();
            access.Start_Click();
            return access;
        }

        public static void Start()
        {
            if (listener == null)
                listener = new GuideListener(FreePort());
            PointAt(listener.BaseAddress);
            Constants.CONST_APPKEY = "stand-in-app-key";
            Constants.CONST_DUID = "stand-in-device";
            Constants.CONST_SECKEY = "stand-in-security-key";
        }

        public static void PointAt(string baseAddress)
        {
            // The paths are appended directly to baseAddress, so it needs a trailing slash for the
            // URLs to form.
            string api = baseAddress + "openapi/service/slive/";
            Constants.CONST_AUTHURL = api + "auth/seedkey";
            Constants.CONST_HEDENDURL = api + "channel/headend?country=";
            Constants.CONST_GENERURL = api + "conf/genre?country=";
            Constants.CONST_TODAYURL = api + "channel/today?country=";
            Constants.CONST_GALLERYURL = api + "channel/gallery?country=";
            Constants.CONST_HEDENDCOUNTRYURL = api + "channel/headend_country?country=";
        }

        public static int FreePort()
        {
            // Binding port 0 lets the OS choose an unused port. The probe is stopped so that
            // GuideListener can bind that port afterwards.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
