/*
 * Carries its own success flag and message instead of deriving from Response, plus one string
 * result.
 */
namespace Drasatix.Mobil.Common.Network.Responses
{
    public class GetNewReportResponse
    {
        public bool Status { get; set; }
        public string Message { get; set; }
        public string ResponseValue { get; set; }
    }
}
