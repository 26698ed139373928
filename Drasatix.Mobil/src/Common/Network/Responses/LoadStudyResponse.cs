using System.Collections.Generic;
using Drasatix.Mobil.Common.Models;

namespace Drasatix.Mobil.Common.Network.Responses
{
    /// <summary>
    /// App-side counterpart of DrasatixLoadStudyResponse that adds the common status fields.
    /// </summary>
    public class LoadStudyResponse : Response
    {
        public List<DicomStudy> DicomSource { get; set; }
    }
}
