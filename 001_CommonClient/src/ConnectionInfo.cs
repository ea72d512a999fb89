using log4net;
using System;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;

namespace Common.Client
{
    /// <summary>
    /// Represents all the info needed for a connection
    /// </summary>
    public class ConnectionInfo
    {
        private const string ProtocolName = "remotesupport";

        #region Public constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ConnectionInfo()
        {
            _role = ConnectionRole.Undefined;
            _relayServer = Resources.ConnectionInfoDefaultRelayHostname;
            _roomId = "demo";
            _port = 443;
            _displayName = Environment.UserName;
        }

        #endregion Public constructors

        #region Public methods

        /// <summary>
        /// Maps a role name to its connection role
        /// </summary>
        public static ConnectionRole FromString(string role)
        {
            ConnectionRole result = ConnectionRole.Undefined;
            if (role == Resources.ConnectionRoleSharer)
            {
                result = ConnectionRole.Sharer;
            }
            else if (role == Resources.ConnectionRoleViewer)
            {
                result = ConnectionRole.Viewer;
            }
            else if (role == Resources.ConnectionRoleUnattendedSharer)
            {
                result = ConnectionRole.UnattendedSharer;
            }
            else if (role == Resources.ConnectionRoleCommandSender)
            {
                result = ConnectionRole.CommandSender;
            }
            return result;
        }

        /// <summary>
        /// Tells whether the role shares its screen
        /// </summary>
        public static bool IsSharer(ConnectionRole role)
        {
            if (!ConnectionRole.Sharer.Equals(role))
            {
                return ConnectionRole.UnattendedSharer.Equals(role);
            }
            return true;
        }

        /// <summary>
        /// Fills this object with data
        /// </summary>
        /// <param name="args">Connection string with arguments</param>
        /// <param name="connectionInfo">Connection info to be returned</param>
        public static bool FromArgs(string[] args, out ConnectionInfo connectionInfo)
        {
            // connectionInfo is always assigned, even on failure, holding defaults plus whatever
            // was parsed before the failure.
            connectionInfo = new ConnectionInfo();
            try
            {
                Logger.Debug(Resources.ConnectionInfoLogger_10 + string.Join(Resources.Space, args));
                if (args.Length == 0)
                {
                    Logger.Debug(Resources.ConnectionInfoLogger_09);
                    return false;
                }
                // The protocol-header check runs before the link is cut up, so such arguments are
                // refused rather than parsed as a session link.
                if ((args.Length > 0) && args[0].StartsWith(Resources.ConnectionInfoMsRdProtocolHeader))
                {
                    Logger.Debug(Resources.ConnectionInfoLogger_08);
                    return false;
                }
                if (args.Length > 1)
                {
                    connectionInfo.DisplayName = args[1];
                }
                Logger.Debug(Resources.ConnectionInfoLogger_07 + args[0]);
                // The link after its header splits on '/'; 3 parts are host, role and room, 5
                // parts add a user id in the fourth slot. Example: "host:8443/role/room" gives
                // three parts.
                string[] iDArgs = args[0].Substring(Resources.ConnectionInfoNewSessionProtocolHeader.Length).Split('/');
                // Any other part count is refused, so a trailing slash on a three-part link (four
                // parts) fails.
                if ((iDArgs.Length != 3) && (iDArgs.Length != 5))
                {
                    Logger.Debug(Resources.ConnectionInfoLogger_06 + iDArgs.Length);
                    return false;
                }
                if (string.IsNullOrEmpty(iDArgs[0]))
                {
                    Logger.Debug(Resources.ConnectionInfoLogger_05);
                    return false;
                }
                if (string.IsNullOrEmpty(iDArgs[1]))
                {
                    Logger.Debug(Resources.ConnectionInfoLogger_04);
                    return false;
                }
                if (string.IsNullOrEmpty(iDArgs[2]))
                {
                    Logger.Debug(Resources.ConnectionInfoLogger_03);
                    return false;
                }
                // "host:8443" sets both host and port; a host with no port or a non-numeric port
                // keeps the whole text as host and the default port 443.
                string[] connectionString = iDArgs[0].Split(':');
                int port;

                if (connectionString.Length.Equals(2) && int.TryParse(connectionString[1], out port))
                {
                    connectionInfo._relayServer = connectionString[0];
                    connectionInfo._port = port;
                }
                else
                {
                    connectionInfo._relayServer = iDArgs[0];
                }
                int userId;
                // A missing or non-numeric user id is ignored and leaves UserId at 0, not failing
                // the parse.
                if ((iDArgs.Length > 3) && !string.IsNullOrEmpty(iDArgs[3]) && int.TryParse(iDArgs[3], out userId))
                {
                    connectionInfo._userId = userId;
                }
                // An unknown role name still parses and yields Undefined, so callers must check
                // Role themselves.
                connectionInfo._role = FromString(iDArgs[1]);
                // An unattended sharer always shows machine name and session id, overriding any
                // display name given as the second argument.
                if (ConnectionRole.UnattendedSharer.Equals(connectionInfo._role))
                {
                    connectionInfo.DisplayName = string.Format("{0} ({1})", _machineName
                        , Process.GetCurrentProcess().SessionId);
                }
                connectionInfo._roomId = iDArgs[2];
                Logger.Debug(Resources.ConnectionInfoLogger_01 + connectionInfo.RelayHostname);
                Logger.Debug(Resources.ConnectionInfoLogger_02 + Enum.GetName(typeof(ConnectionRole), connectionInfo.Role));
                Logger.Debug(Resources.ConnectionInfoLogger_0 + connectionInfo.RoomId);
                return true;
            }
            catch (Exception error)
            {
                Logger.Error(Resources.ConnectionInfoLogger_00, error);
            }
            return false;
        }

        #endregion Public methods

        #region Public properties

        /// <summary>
        /// Role of the client
        /// </summary>
        public ConnectionRole Role
        {
            get { return _role; }
            set
            {
                _role = value;
                Logger.Debug(Resources.ConnectionInfoLogger_14 + Enum.GetName(typeof(ConnectionRole), value));
            }
        }

        /// <summary>
        /// Hostname of the Relay Server
        /// </summary>
        public string RelayHostname
        {
            get { return _relayServer; }
            set
            {
                // Empty values are refused with an exception so the host never becomes blank after
                // construction.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentException(Resources.ConnectionInfoException_03);
                }
                _relayServer = value;
                Logger.Debug(Resources.ConnectionInfoLogger_11 + value);
            }
        }

        /// <summary>
        /// Room ID that was either provided or needs to be shared
        /// </summary>
        public string RoomId
        {
            get { return _roomId; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentException(Resources.ConnectionInfoException_02);
                }
                _roomId = value;
                Logger.Debug(Resources.ConnectionInfoLogger_12 + value);
            }
        }
        /// <summary>
        /// Display name for sharers
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentException(Resources.ConnectionInfoException_01);
                }
                _displayName = value;
                Logger.Debug(Resources.ConnectionInfoLogger_13 + value);
            }
        }
        /// <summary>
        /// Sharer's computer surname
        /// </summary>
        public string ComputerSurname
        {
            get { return _computerSurname; }
            set { _computerSurname = value; }
        }
        /// <summary>
        /// The password of sharer machine.
        /// </summary>
        public string Password
        {
            get { return _password; }
            // Null is stored as an empty string, so the getter never returns null once set.
            set { _password = value ?? string.Empty; }
        }
        /// <summary>
        /// The computer name of the machine which is based on Environmet.Machinename
        /// </summary>
        public string ComputerName
        {
            get { return _machineName; }
        }

        public int Port
        {
            get { return _port; }
            set
            {
                _port = value;
                Logger.Debug(Resources.ConnectionInfoLogger_15 + value.ToString());
            }
        }

        public bool IsFreshdeskSet { get; set; }

        public int UserId
        {
            get { return _userId; }
            set
            {
                _userId = value;
                Logger.Debug(Resources.ConnectionInfoLogger_16 + value.ToString());
            }
        }

        #endregion Public properties

        #region Private fields

        private ConnectionRole _role;

        private string _relayServer;

        private string _roomId;

        private string _displayName;

        private int _port;

        private int _userId;

        private string _password;

        private string _computerSurname;

        private static readonly ILog Logger = LogManager.GetLogger(Resources.ConnectionInfoClassLogger);

        private static readonly string _machineName = Environment.MachineName;

        #endregion Private fields

        /// <summary>
        /// The values are fixed bytes; Undefined is 255 so it stays apart from the real roles.
        /// </summary>
        public enum ConnectionRole : byte
        {
            Viewer = 0,
            Sharer = 1,
            Unattended = 2,
            UnattendedSharer = 3,
            CommandSender = 4,
            Undefined = 255,
        }
    }
}
