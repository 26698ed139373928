/*
 * Carries an int user id and a speciality name used for starting a call.
 */
namespace Drasatix.Mobil.Common.Models.Signaling
{
    public class InitiateCallRequest
    {
        public int UserId { get; set; }
        public string Speciality { get; set; }
    }
}
