/*
 * Holds advanced search filters: pool, worklist option, patient name, surname and id, a date
 * range, workflow type and modalities.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Drasatix.Mobil.Common.Remote.Requests
{
    public class AdvancedSearchParameters
    {
        public int? PoolId { get; set; }
        public int? WorkListOptionId { get; set; }
        /// <summary>
        /// Dotted names such as this are single literal JSON keys; Newtonsoft does not nest them
        /// into objects.
        /// </summary>
        [JsonProperty("Order.Patient.PatientName")]
        public string PatientName { get; set; }
        [JsonProperty("Order.Patient.PatientSurname")]
        public string PatientSurname { get; set; }
        [JsonProperty("Order.Patient.OtherPatientId")]
        public string PatientTCKN { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// WorkFlowTypeId defaults to 1 and Modality to an empty list, so an unset search still
        /// sends 1 and an empty array.
        /// </summary>
        public int WorkFlowTypeId { get; set; } = 1;
        [JsonProperty("Order.Modality")]
        public List<string> Modality { get; set; } = new List<string>();
    }
}
