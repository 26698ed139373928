/*
 * Raw reply of a study load: just the list of DicomStudy items, with no status fields.
 */
using System.Collections.Generic;
using Drasatix.Mobil.Common.Models;

namespace Drasatix.Mobil.Common.Remote.Responses
{
    public class DrasatixLoadStudyResponse
    {
        public List<DicomStudy> DicomSource { get; set; }
    }
}
