namespace MivoVio.Connector
{
    /// <summary>
    /// Plugin provider. 
    /// </summary>
    public interface INotifyPluginProvider
    {
        /// <summary>
        /// Raised when a notification is added.
        /// </summary>
        event NotifyHelper.AddNotificationDel AddNotification;

        /// <summary>
        /// Opens the link that raises AddNotification.
        /// </summary>
        void StartConnection();

        void StopConnection();

        /// <summary>
        /// Reports whether the plugin can be used.
        /// </summary>
        bool IsPluginAvailable();
    }

}
