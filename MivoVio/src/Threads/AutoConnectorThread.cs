/*
 * Starts a single background pass that reconnects every paused profile not already waiting on a
 * connection.
 */
using MivoVio.DataHandlers;

namespace MivoVio.Threads
{
    public class AutoConnectorThread
    {
        public static void StartAutoConnectorThread()
        {
            // As a background thread, it does not keep the process alive when the application
            // exits.
            new System.Threading.Thread(AutoConnectorMethod) { IsBackground = true, Name = "AutoConnectorBGThread" }.Start();
        }

        public static void AutoConnectorMethod()
        {
            var profiles = ConnectionProfileHandler.GetAllProfiles();
            foreach (var profile in profiles)
            {
                if (profile.ConnectionStatus == Data.ConnectionProfile.ConnectionStatusType.Paused && !profile.IsPendingConnection)
                {
                    // The pending flag is set before connecting, so a later pass skips this
                    // profile.
                    profile.IsPendingConnection = true;
                    profile.StartConnections(true);
                }
            }
        }
    }
}
