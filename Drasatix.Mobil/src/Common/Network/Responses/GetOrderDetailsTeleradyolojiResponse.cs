/*
 * Shapes an order-details reply that carries its own Status and Message rather than deriving from
 * Response, with one GetOrderDetail and a thumbnail list.
 */
using System.Collections.Generic;
using Drasatix.Mobil.Common.Models;

namespace Drasatix.Mobil.Common.Network.Responses
{
    public class GetOrderDetailsTeleradyolojiResponse
    {
        public bool Status { get; set; }
        public string Message { get; set; }
        public GetOrderDetail OrderDetail { get; set; }
        public List<OrderThumbnail> OrderThumbnailList { get; set; }
    }

    /// <summary>
    /// Flat order record whose dates are all kept as strings with no parsing; the ICD10s and Loincs
    /// codes each arrive as one string.
    /// </summary>
    public class GetOrderDetail
    {
        public string AccessionNumber { get; set; }
        public string Modality { get; set; }
        public string PatientComplaints { get; set; }
        public string PatientHistory { get; set; }
        public string PerformedDate { get; set; }
        public string RequestDate { get; set; }
        public string SutCode { get; set; }
        public string SutDesciption { get; set; }
        public string RequestingPhysician { get; set; }
        public string ScheduleDate { get; set; }
        public string OrderCreateDate { get; set; }
        /// <summary>
        /// ClinicCodeId and StatusCode are plain ints, so a missing key leaves 0; StudyId is the
        /// only nullable number.
        /// </summary>
        public int ClinicCodeId { get; set; }
        public string ClinicCode { get; set; }
        public string AssignedUserName { get; set; }
        public int StatusCode { get; set; }
        public string StatusName { get; set; }
        public string ICD10s { get; set; }
        public string Loincs { get; set; }
        public int? StudyId { get; set; }
    }
}
