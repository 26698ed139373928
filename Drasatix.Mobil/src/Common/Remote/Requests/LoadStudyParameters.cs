/*
 * Carries an order id, a numeric study id and a requesting citizen id for a study load.
 */
namespace Drasatix.Mobil.Common.Remote.Requests
{
    public class LoadStudyParameters
    {
        public string OrderId { get; set; }
        public int StudyId { get; set; }
        public string RequestingCitizenId { get; set; }
    }
}
