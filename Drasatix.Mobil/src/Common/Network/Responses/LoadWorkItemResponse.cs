/*
 * Models the JSON reply for loading one work item: a status and message beside a LoadWorkItem
 * naming the primary order, connected orders and a patient. The patient nests down through
 * studies, series and instances, and each study also lists the orders tied to it. Properties
 * marked JsonIgnore are neither read from nor written to JSON, so they keep their defaults after
 * deserialization unless code sets them.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using DrasatixAndroid.Model;

namespace Drasatix.Mobil.Common.Network.Responses
{
    /// <summary>
    /// Not derived from Response, so it has no WebExceptionStatus or Exception fields; success is
    /// known only from Status.
    /// </summary>
    public class LoadWorkItemResponse
    {
        public LoadWorkItem WorkItem { get; set; }
        public bool Status { get; set; }
        public string Message { get; set; }
    }

    public class LoadWorkItem
    {
        /// <summary>
        /// A string here, while OrderItem.WorkFlowId is an int, so comparing them needs a
        /// conversion.
        /// </summary>
        public string WorkFlowId { get; set; }
        public int OrderId { get; set; }
        public GetOrderListOrderSummary PrimaryOrder { get; set; }
        public List<GetOrderListOrderSummary> ConnectedOrders { get; set; }
        public LoadWorkItemPatientItem Patient { get; set; }
    }

    /// <summary>
    /// Full order row with patient, referral, report and approver fields; its ids and dates are
    /// strings, and Priority, StudyId and ConnectedOrderId are nullable.
    /// </summary>
    public class LoadWorkItemOrderItem
    {
        public string Id { get; set; }
        public string OrderId { get; set; }
        public string PatientId { get; set; }
        public int? StudyId { get; set; }
        public string AccessionNumber { get; set; }
        public string ScheduleDate { get; set; }
        public string RequestDate { get; set; }
        public string PerformedDate { get; set; }
        public string Modality { get; set; }
        public string SutCode { get; set; }
        public string SutDescription { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// InstitutionId and the four pool ids are JsonIgnore, so after deserialization
        /// InstitutionId and Pool1Id are 0, the other pool ids null, and none is ever sent.
        /// </summary>
        [JsonIgnore]
        public int InstitutionId { get; set; }
        public string InstitutionName { get; set; }
        public string OtherPatientId { get; set; }
        public string PatientName { get; set; }
        public string PatientSurname { get; set; }
        public string PatientSex { get; set; }
        public string ReferringPhysician { get; set; }
        public string ReferringDepartment { get; set; }
        public string PatientComplaints { get; set; }
        public string PatientHistory { get; set; }
        public string PatientSymptom { get; set; }
        public string Status { get; set; }
        public string ReportId { get; set; }
        public int? Priority { get; set; }
        /// <summary>
        /// ICD10List and Actions hold object, so Newtonsoft fills them with untyped JSON tokens
        /// rather than typed items; WorkFlowTask below behaves the same way.
        /// </summary>
        public List<object> ICD10List { get; set; }
        public string PatientAge { get; set; }
        public string ApprovedReport { get; set; }
        public string ReportDate { get; set; }
        public List<object> Actions { get; set; }
        public int StateId { get; set; }
        public string PatientBirthDate { get; set; }
        public int? ApproverReporterId { get; set; }
        public int? ConnectedOrderId { get; set; }
        public string ApproverReporterName { get; set; }
        public string ApproverReporterLastName { get; set; }
        public string ApproverReporterUserName { get; set; }
        [JsonIgnore]
        public int Pool1Id { get; set; }
        [JsonIgnore]
        public int? Pool2Id { get; set; }
        [JsonIgnore]
        public int? Pool3Id { get; set; }
        [JsonIgnore]
        public int? Pool4Id { get; set; }
        public object WorkFlowTask { get; set; }
    }

    public class LoadWorkItemPatientItem
    {
        /// <summary>
        /// Each study holds Series, and each series holds Instances.
        /// </summary>
        public List<LoadWorkStudyItem> Studies { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string DOB { get; set; }
        public string Sex { get; set; }
        public string TCKN { get; set; }
        public string PhoneNumber { get; set; }
        public string Adress { get; set; }
        public string Comment { get; set; }
        public string PatientId { get; set; }
        public string Email { get; set; }
    }

    public class LoadWorkStudyItem
    {
        public string Id { get; set; }
        public List<LoadWorkSeriesItem> Series { get; set; }
        /// <summary>
        /// Holds whole OrderItem entries, not just ids.
        /// </summary>
        public List<OrderItem> OrderIdList { get; set; }
        public string AccessionNumber { get; set; }
        public string StudyInstanceUID { get; set; }
        public string Description { get; set; }
        public string StudyDate { get; set; }
        public string PatientAge { get; set; }
        public string PrimaryOrderRelation { get; set; }
        public string HospitalName { get; set; }
        public string WadoAddress { get; set; }
        public string ModalitiesInStudy { get; set; }
        public string PatientBirthDate { get; set; }
        /// <summary>
        /// AccessLogId is a plain int, so 0 when absent; StatusId is nullable.
        /// </summary>
        public int AccessLogId { get; set; }
        public int? StatusId { get; set; }
    }
    public class OrderItem
    {
        public string OrderId { get; set; }
        public string SutCode { get; set; }
        public string SutDescription { get; set; }
        public string ICDCodes { get; set; }
        public string RequestingDepartment { get; set; }
        public string RequestDate { get; set; }
        public string ReportId { get; set; }
        public string ReportDate { get; set; }
        public int WorkFlowId { get; set; }
    }
    public class LoadWorkSeriesItem
    {
        public string Id { get; set; }
        /// <summary>
        /// Not filled from JSON, so it stays null until code sets it; SeriesId on instances works
        /// the same way.
        /// </summary>
        [JsonIgnore]
        public string StudyId { get; set; }
        public List<LoadWorkInstanceItem> Instances { get; set; }
        public string SeriesInstanceUID { get; set; }
        /// <summary>
        /// Arrives as a base64 string, decoded to bytes by Newtonsoft.
        /// </summary>
        public byte[] ThumbnailImage { get; set; }
        public string Modality { get; set; }
        public string Description { get; set; }
        public string Date { get; set; }
        public int SeriesNumber { get; set; }
        public int? MediaType { get; set; }
    }
    public class LoadWorkInstanceItem
    {
        public string Id { get; set; }
        [JsonIgnore]
        public string SeriesId { get; set; }
        /// <summary>
        /// Nullable, so a missing frame count stays null rather than 0 and callers must pick their
        /// own default.
        /// </summary>
        public int? FrameCount { get; set; }
        public string SopInstanceUID { get; set; }
        public int? InstanceNumber { get; set; }
    }
}
