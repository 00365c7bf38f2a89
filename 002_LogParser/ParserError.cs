/*
 * Wraps the result of one parser definition check as an error kind and turns it into a user-facing
 * message.
 */
namespace Bellavex.LogParser
{
    /// <summary>
    /// This class is intended to be highly reusable and has no knowledge of the LogDataGridView.
    /// </summary>
    public class ParserError
    {
        public enum ErrorTypes
        {
            NoError,
            DataFormat,
            ParserDefinitionName,
            ParserDefinitionNameEmpty,
            DuplicateTypeSeverity,
            DuplicateTypeDateTime,
            DuplicateTypeDate,
            DuplicateTypeTime
        }

        public ParserError(ErrorTypes errorType)
        {
            ErrorType = errorType;
        }

        /// <summary>
        /// Set only by the constructor, so an instance keeps its error kind for its whole life.
        /// </summary>
        public ErrorTypes ErrorType { get; private set; }

        /// <summary>    
        /// Convert the error type tp a more readable form.
        /// </summary>    
        /// <returns>string</returns>    
        public string Message()
        {
            // Starts empty, so kinds without a case, such as NoError, return an empty string
            // rather than null.
            string message = "";

            switch (ErrorType)
            {
                // Each of the four Duplicate kinds names the column type that may appear only once
                // in a definition.
                case ErrorTypes.DuplicateTypeSeverity:
                    message =
                        "You can only have one column defined as a 'Severity' type.";
                    break;
                case ErrorTypes.DuplicateTypeDateTime:
                    message =
                        "You can only have one column defined as a 'Date/Time' type.";
                    break;
                case ErrorTypes.DuplicateTypeDate:
                    message =
                        "You can only have one column defined as a 'Date' type.";
                    break;
                case ErrorTypes.DuplicateTypeTime:
                    message =
                        "You can only have one column defined as a 'Time' type.";
                    break;
                case ErrorTypes.DataFormat:
                    message =
                        "The date format you entered is invalid.";
                    break;
                case ErrorTypes.ParserDefinitionName:
                    message =
                        "The Log File Parser definition name you entered is invalid.";
                    break;
                case ErrorTypes.ParserDefinitionNameEmpty:
                    message =
                        "The Log File Parser definition name cannot be blank.";
                    break;
            }
            return message;
        }
    }
}
