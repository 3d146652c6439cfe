/*
 * A SOAP client proxy for the notification service. Each method hands its operation name and its
 * arguments, in parameter order, to SoapHttpClientProtocol.Invoke, then casts the first element of
 * the returned array to the typed result. The SoapDocumentMethod attributes set the SOAP action,
 * the request and response namespace, literal encoding and wrapped parameters, and these must
 * match the service's contract. STWebServices creates one instance per call, sets Url from the
 * profile and disposes it afterwards.
 */
using System.Collections.Generic;
using System.Web.Services;
using System.Web.Services.Protocols;
using MivoVio.Connector;

namespace MivoVio.JalbeVex
{
    /// <summary>
    /// SOAP client proxy of a notification web service, the counterpart of the connector's
    /// INotifyProvider. Url must be set to the service address before a call.
    /// </summary>
    [WebServiceBinding(Name = "NotifyServiceSoap", Namespace = "MivoVio")]
    public class NotifyService : SoapHttpClientProtocol
    {
        /// <remarks/>
        [SoapDocumentMethod("MivoVio/PingService", RequestNamespace = "MivoVio", ResponseNamespace = "MivoVio", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public IsAvailableResult PingService(string authUsername, string authPassword, string dataUsername)
        {
            // The string given to Invoke must equal this method's name, since the proxy finds the
            // attribute mapping for the call through it.
            object[] results = this.Invoke("PingService", new object[] { authUsername, authPassword, dataUsername });
            // Element zero holds the operation's return value, and the cast throws if the reply is
            // of another type.
            return ((IsAvailableResult)(results[0]));
        }

        /// <remarks/>
        [SoapDocumentMethod("MivoVio/GetAllReminders", RequestNamespace = "MivoVio", ResponseNamespace = "MivoVio", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RemindersResult GetAllReminders(string authUsername, string authPassword, string dataUsername, List<InputValue> customVariables)
        {
            // customVariables is serialized as part of the wrapped request; STWebServices always
            // passes an empty list.
            object[] results = this.Invoke("GetAllReminders", new object[] { authUsername, authPassword, dataUsername, customVariables });
            return ((RemindersResult)(results[0]));
        }

        /// <remarks/>
        [SoapDocumentMethod("MivoVio/GetReminder", RequestNamespace = "MivoVio", ResponseNamespace = "MivoVio", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ReminderResult GetReminder(string authUsername, string authPassword, string dataUsername, string reminderID, List<InputValue> customVariables)
        {
            // The arguments must stay in the same order as the parameters, because Invoke pairs
            // them by position.
            object[] results = this.Invoke("GetReminder", new object[] { authUsername, authPassword, dataUsername, reminderID, customVariables });
            return ((ReminderResult)(results[0]));
        }

        /// <remarks/>
        [SoapDocumentMethod("MivoVio/DismissAllReminders", RequestNamespace = "MivoVio", ResponseNamespace = "MivoVio", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public GenericResult DismissAllReminders(string authUsername, string authPassword, string dataUsername, List<InputValue> customVariables)
        {
            object[] results = this.Invoke("DismissAllReminders", new object[] { authUsername, authPassword, dataUsername, customVariables });
            return ((GenericResult)(results[0]));
        }

        /// <remarks/>
        [SoapDocumentMethod("MivoVio/DismissReminder", RequestNamespace = "MivoVio", ResponseNamespace = "MivoVio", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public GenericResult DismissReminder(string authUsername, string authPassword, string dataUsername, string reminderID, List<InputValue> customVariables)
        {
            object[] results = this.Invoke("DismissReminder", new object[] { authUsername, authPassword, dataUsername, reminderID, customVariables });
            return ((GenericResult)(results[0]));
        }

        /// <remarks/>
        [SoapDocumentMethod("MivoVio/SnoozeNotification", RequestNamespace = "MivoVio", ResponseNamespace = "MivoVio", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public GenericResult SnoozeNotification(string authUsername, string authPassword, string dataUsername, string reminderID, int snoozeSeconds, List<InputValue> customVariables)
        {
            // snoozeSeconds goes on the wire as a plain int, so a negative value such as -1
            // reaches the service unchanged.
            object[] results = this.Invoke("SnoozeNotification", new object[] { authUsername, authPassword, dataUsername, reminderID, snoozeSeconds, customVariables });
            return ((GenericResult)(results[0]));
        }
    }
}
