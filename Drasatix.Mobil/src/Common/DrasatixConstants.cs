using System;
using System.Collections.Generic;

namespace Drasatix.Mobil
{
    public static class DrasatixConstants
    {
        /// <summary>
        /// Every address of the service. The setting DRASATIX_SERVER (for example
        /// http://127.0.0.1:5080) puts them all on that one host, with ws for the WebSocket;
        /// unset, the shipped hosts stay.
        /// </summary>
        public static class URLConstants
        {
            private static readonly string Server = Environment.GetEnvironmentVariable("DRASATIX_SERVER")?.TrimEnd('/');

            private static readonly string APIHost = Server ?? "https://radiology.example";
            private static readonly string PortalHost = Server ?? "https://radiology-portal.example";
            private static readonly string WebSocketHost = Server == null ? "wss://viewer-backend.example" : "ws" + Server.Substring(Server.IndexOf(':'));

            public static readonly string APIBaseURL = APIHost + "/commonbackend/common/";
            public static readonly string LoginAPIBaseURL = APIHost + "/identity/";
            public static readonly string LoginAppUsername = "drasatix.mobile";
            public static readonly string LoginAppPassword = "drasatix-secret";
            public static readonly string SignalingURL = APIHost + "/signaling";

            public static readonly string ViewerAPIBaseURL = APIHost + "/viewerbackend/viewerapi/";
            public static readonly string ViewerURL = APIHost + "/viewer";
            public static readonly string PostAccessTokenURL = APIBaseURL + "PostAccessToken";
            public static readonly string LoginSSOURL = PortalHost + "/viewer/#/LoginSSO";
            public static readonly string TeleconsultationSocketURL = WebSocketHost + "/viewerbackend/viewerapi/?username=";

            public static readonly string TermsURL = PortalHost + "/terms";
            public static readonly string AboutURL = PortalHost + "/about";
            public static readonly string LicensesAndroidURL = PortalHost + "/licenses/android";
        }

        /// <summary>
        /// Row colours of the order list by workflow state ID; a state without an entry is white.
        /// </summary>
        public static class StateColorConstants
        {
            public static readonly IDictionary<int, string> Colors = new Dictionary<int, string>
            {
                { 1, "#FFF9C4" },
                { 2, "#BBDEFB" },
                { 3, "#FFE0B2" },
                { 4, "#C8E6C9" },
                { 5, "#FFCDD2" }
            };
        }
    }
}
