/*
 * Client side of the trading server's line protocol: each request is one |-separated text line
 * sent over a new TCP connection and answered by one line that is split on |. The constructor
 * performs the logon immediately and keeps the credentials and OCToken, which the logout and
 * force-logout calls reuse later.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace LORVETRO.TradingBL
{
    public class User
    {
        public string UserId;
        public string Password;
        public string GroupId;
        public string AuthCode;
        public string AuthMsg;
        public string OCToken;
        public bool StreamingAllowed;
        public int LoginMode;
        public string ForceLogoutMsg;

        /// <summary>
        /// Only auth code "0" counts as success, so codes such as 5 to 7 all give false here.
        /// </summary>
        public bool IsLogonSuccess
        {
            get { return AuthCode == "0"; }
        }

        public User(string userId, string password, string strReserved, string groupId, string ipAddress, int loginMode, string sessionId, bool termsAndCondition,
            bool bReserved1, bool bReserved2, string strReserved3, bool bReserved4, string strReserved5, bool bReserved6)
        {
            UserId = userId;
            Password = password;
            LoginMode = loginMode;
            // Fields are joined with |, so a value containing | would shift every later field the
            // server reads.
            string[] reply = SendRequest("LOGON|" + userId + "|" + groupId + "|" + password + "|" + ipAddress + "|" + sessionId + "|" + (termsAndCondition ? "Y" : "N"));
            AuthCode = reply[0];
            AuthMsg = reply[1];
            // A full reply has at least five fields. For example, "0|Logon successful|a1b2|FT01|Y"
            // sets OCToken a1b2, GroupId FT01 and StreamingAllowed true. A short refusal such as
            // "1|Invalid User Id or Password" keeps the caller's groupId and leaves OCToken null.
            // A reply with fewer than two fields throws IndexOutOfRangeException.
            if (reply.Length > 4)
            {
                OCToken = reply[2];
                GroupId = reply[3];
                StreamingAllowed = reply[4] == "Y";
            }
            else
            {
                GroupId = groupId;
            }
        }

        public void SendLogoutRequest()
        {
            SendRequest("LOGOUT|" + OCToken);
        }

        /// <summary>
        /// Resends the stored password. The reply's first field must be numeric, or Convert throws
        /// FormatException; the reply's message is kept in ForceLogoutMsg.
        /// </summary>
        public int SendForceLogoutRequest()
        {
            string[] reply = SendRequest("FORCELOGOUT|" + UserId + "|" + GroupId + "|" + Password);
            ForceLogoutMsg = reply[1];
            return Convert.ToInt32(reply[0]);
        }

        /// <summary>
        /// Opens one connection per call, closed when the using block ends. Flush is required
        /// because StreamWriter buffers: without it the server would wait for the line while
        /// ReadLine waits for the reply. If the server closes without replying, ReadLine returns
        /// null and Split throws.
        /// </summary>
        private static string[] SendRequest(string strRequest)
        {
            using (TcpClient client = new TcpClient(ConfigManager.OC_SERVER_IP, Convert.ToInt32(ConfigManager.OC_SERVER_PORT)))
            {
                NetworkStream stream = client.GetStream();
                StreamWriter writer = new StreamWriter(stream);
                writer.WriteLine(strRequest);
                writer.Flush();
                return new StreamReader(stream).ReadLine().Split('|');
            }
        }
    }
}
