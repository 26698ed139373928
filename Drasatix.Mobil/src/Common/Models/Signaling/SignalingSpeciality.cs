/*
 * Groups a list of SignalingUser entries under one speciality name.
 */
using System.Collections.Generic;

namespace Drasatix.Mobil.Common.Models.Signaling
{
    public class SignalingSpeciality
    {
        public string Speciality { get; set; }
        public List<SignalingUser> Users { get; set; }
    }
}
