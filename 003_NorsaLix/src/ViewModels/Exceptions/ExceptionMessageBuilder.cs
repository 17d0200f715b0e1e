/*
 * Turns exceptions raised by the API services into localized messages for the user. The public
 * GetMessage picks an overload by the exception's runtime type. Service failures are mapped by
 * their reason, edit failures by their bad-request code, and any other exception gets the generic
 * error text. For edit failures, a known server property name is swapped for its on-screen label,
 * and one known server message is swapped for its localized form. Apart from the shared instance,
 * nothing is stored between calls.
 */
using NorsaLix.Exceptions;
using NorsaLix.Resources.Strings;
using NorsaLix.Services;
using System;

namespace NorsaLix.ViewModels.Exceptions
{
    /// <summary>
    /// Class to build user friendly exception message
    /// </summary>
    public class ExceptionMessageBuilder
    {
        #region --- ATTRIBUTES ---

        /// <summary>
        /// Created on the first read of Instance and reused after that; the class keeps no other
        /// state.
        /// </summary>
        private static ExceptionMessageBuilder _instance;

        /// <summary>
        /// ConvertToMessage compares this with the server's message by exact, case-sensitive text,
        /// so it must match the server's wording character for character.
        /// </summary>
        private const string EDIT_ERROR_EXISTING_INTERVENTION = "An intervention with the same name and date already exists.";

        #endregion --- ATTRIBUTES ---

        #region --- PROPERTIES ---

        /// <summary>
        /// Get singleton instance
        /// </summary>
        public static ExceptionMessageBuilder Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ExceptionMessageBuilder();
                }
                return _instance;
            }
        }

        #endregion --- PROPERTIES ---

        #region --- PUBLIC METHODS ---

        /// <summary>
        /// Get user friendly exception message corresponding to given exception
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public string GetMessage(Exception e)
        {
            // Type patterns are tried from top to bottom. The matched exception goes to the
            // private static overload of the same name, chosen by the pattern's narrower type, so
            // the call does not come back into this method. Any other exception, including a plain
            // Exception, gives Errors_Other.
            return e switch
            {
                APIServiceException serviceException => GetMessage(serviceException),
                APIEditServiceException editException => GetMessage(editException),
                _ => AppResources.Errors_Other,
            };
        }

        #endregion --- PUBLIC METHODS ---
        #region --- PRIVATE METHODS ---

        /// <summary>
        /// Get user friendly message corresponding to given <see cref="ExceptionReason"/> 
        /// </summary>
        /// <param name="serviceException"></param>
        /// <returns></returns>
        private static string GetMessage(APIServiceException serviceException)
        {
            // There is no discard arm, so a reason outside the six listed makes the switch
            // expression throw SwitchExpressionException instead of returning a message.
            return serviceException.Reason switch
            {
                ExceptionReason.NetworkIssue => AppResources.Errors_NetworkIssue,
                ExceptionReason.ServerError => AppResources.Errors_ServerError,
                ExceptionReason.BadRequest => AppResources.Errors_BadRequest,
                ExceptionReason.Forbidden => AppResources.Errors_Forbidden,
                ExceptionReason.NotFound => AppResources.Errors_NotFound,
                ExceptionReason.Other => AppResources.Errors_Other
            };
        }

        /// <summary>
        /// Get user friendly message corresponding to given <see cref="BadRequestEditCode"/> 
        /// </summary>
        /// <param name="editException"></param>
        /// <returns></returns>
        private static string GetMessage(APIEditServiceException editException)
        {
            // Placeholders are filled by plain text replacement, not string.Format. For
            // InvalidPropertyLength on SerialNumber with MaxLength 50, {0} becomes the
            // SerialNumber label and {1} becomes 50. If MaxLength is null, Replace with a null
            // value removes {1} from the text. Any other code throws SwitchExpressionException.
            return editException.Code switch
            {
                BadRequestEditCode.MissingProperty => AppResources.Errors_BadRequest_MissingProperty.Replace("{0}", ConvertToPropertyName(editException.PropertyName)),
                BadRequestEditCode.InvalidPropertyLength => AppResources.Errors_BadRequest_InvalidPropertyLength.Replace("{0}", ConvertToPropertyName(editException.PropertyName)).Replace("{1}", editException.MaxLength?.ToString()),
                BadRequestEditCode.InvalidBody => ConvertToMessage(editException.Message)
            };
        }

        /// <summary>
        /// Convert property name by app ones if exist
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        private static string ConvertToPropertyName(string propertyName)
        {
            // Matching is exact and case-sensitive, so a name with no entry, such as serialNumber
            // in lower camel case, is returned unchanged.
            return propertyName switch
            {
                "UsageStatus" => AppResources.InstrumentsInformationsPage_UsageStatus,
                "Location" => AppResources.InstrumentsInformationsPage_Location,
                "TemporaryLocation" => AppResources.InstrumentsInformationsPage_TemporaryLocation,
                "Manager" => AppResources.InstrumentsInformationsPage_Manager,
                "Status" => AppResources.InstrumentsInformationsPage_Status,
                "Manufacturer" => AppResources.InstrumentsInformationsPage_Manufacturer,
                "ManufacturerReference" => AppResources.InstrumentsInformationsPage_ManufacturerReference,
                "SerialNumber" => AppResources.InstrumentsInformationsPage_SerialNumber,
                "Comment" => AppResources.InstrumentsInformationsPage_Comment,
                "Intervention" => AppResources.InstrumentsInterventionPage_Intervention,
                "Date" => AppResources.InstrumentsInterventionPage_Date,
                "Assessment" => AppResources.InstrumentsInterventionPage_Assessment,
                "Provider" => AppResources.InstrumentsInterventionPage_Provider,
                "Worker" => AppResources.InstrumentsInterventionPage_Worker,
                _ => propertyName,
            };
        }

        /// <summary>
        /// Convert message
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private static string ConvertToMessage(string message)
        {
            // Only this one server message is localized; any other InvalidBody message is shown as
            // the server sent it.
            if (message == ExceptionMessageBuilder.EDIT_ERROR_EXISTING_INTERVENTION)
            { 
                return AppResources.Errors_BadRequest_InvalidBody_ExistingIntervention;
            }
            return message;
        }

        #endregion --- PRIVATE METHODS ---
    }
}
