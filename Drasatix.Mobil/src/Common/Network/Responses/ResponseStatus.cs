/*
 * Maps response outcomes to explicit codes 0 through 6, with Unknown set apart at 10000.
 */
namespace Drasatix.Mobil.Common.Network.Responses
{
    public enum ResponseStatus
    {
        /// <summary>
        /// Leading zeros carry no octal meaning in C#, so 00 and 06 are plain 0 and 6.
        /// </summary>
        Ok = 00,

        BadRequest = 01,

        NoConnection = 02,

        TimedOut = 03,

        Unauthorized = 04,

        NotFound = 05,

        ServerError = 06,

        Unknown = 10000
    }
}
