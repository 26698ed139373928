/*
 * Plain data classes describe one row of an order/work-flow list and the response that carries a
 * list of them. GetOrderListResponse pairs the OrderList with a Status flag and a Message. Each
 * row holds patient, request, study, pool and assignment fields, plus a nested list of
 * ListUserAuthorization entries. None of the properties has a JsonProperty attribute, so under
 * Newtonsoft.Json's default matching each JSON key must match a property name, ignoring case.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;

namespace DrasatixAndroid.Model
{
    public class GetOrderListOrderSummary
    {                                
        public string Id { get; set; }
        /// <summary>
        /// Nullable ids such as this one can hold an absent or null value. The non-nullable ints
        /// (StatusCode, ProcedureId, QCState, WorkFlowTypeId) stay 0 when the key is missing, and
        /// Newtonsoft.Json throws if they arrive as JSON null.
        /// </summary>
        public int? AssignedUserId { get; set; }
        public int? WorkFlowTaskTypeId { get; set; }
        public string Pool1Name { get; set; }
        public string Pool2Name { get; set; }
        public string Pool3Name { get; set; }
        public string WorkFlowDescription { get; set; }
        public string PatientId { get; set; }
        public string PatientName { get; set; }
        public string OtherPatientId { get; set; }       
        public string InstitutionName { get; set; }
        /// <summary>
        /// Dates are kept as raw strings with no parsing here, so any formatting or comparison must
        /// parse them first.
        /// </summary>
        public string PerformedDate { get; set; }
        public string RequestDate { get; set; }
        public string RequestingDepartment { get; set; }
        public string Modality { get; set; }
        public string AccessionNumber { get; set; }
        public string RequestedProcedureId { get; set; }
        public string RequestedProcedureDesciption { get; set; }
        public string RequestingPhysician { get; set; }
        public string PerformedEquipmentName { get; set; }
        public int? StudyId { get; set; }
        /// <summary>
        /// Stays null when the key is absent, so callers must check it before iterating.
        /// </summary>
        public List<ListUserAuthorization> ListUserAuthorization { get; set; }
        public string AssignedRadiolog { get; set; }       
        public int? StateId { get; set; }
        public int? StatusId { get; set; }
        public string StateName { get; set; }
        public int StatusCode { get; set; }
        public int? AssignedDictatorId { get; set; }
        public bool IsRadiolog { get; set; }
        public string RequestingPhysicianTC { get; set; }
        public int? AssignedGKKId { get; set; }
        public int? AssignedRKKId { get; set; }
        public int? AssignedRadiologId { get; set; }
        public int ProcedureId { get; set; }
        public int QCState { get; set; }
        public bool IsSecretary { get; set; }
        public bool IsClinician { get; set; }        
        public string ReportId { get; set; }        
        public int? Pool1Id { get; set; }
        public int? Pool2Id { get; set; }
        public int? Pool3Id { get; set; }
        public int? Pool4Id { get; set; }
        public int WorkFlowTypeId { get; set; }
        /// <summary>
        /// Typed as object, so its shape is whatever the deserializer builds; under Newtonsoft.Json
        /// this is a JToken rather than a typed class.
        /// </summary>
        public object WorkFlowTask { get; set; }
        public int? ActiveWorkFlowTaskId { get; set; }       
        public string WorkFlowCreatedDate { get; set; }

    }


    public class GetOrderListResponse
    {
        /// <summary>
        /// Can be null if the payload omits it, even when Status is set.
        /// </summary>
        public List<GetOrderListOrderSummary> OrderList { get; set; }
        public bool Status { get; set; }
        public string Message { get; set; }
    }
}
