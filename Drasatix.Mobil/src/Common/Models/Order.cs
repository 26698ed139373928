/*
 * Holds one order record of a medical study, mapped to and from JSON by Newtonsoft, and tells
 * subscribers when any of its values change. Each setter compares the incoming value with its
 * backing field and returns early on a match, so PropertyChanged fires only for real changes;
 * otherwise it stores the value and raises the event through the string overload of
 * OnPropertyChanged, which wraps the name in PropertyChangedEventArgs. JsonProperty attributes map
 * wire names onto the C# names, and nested OrderDetail, OrderThumbnail and OrderReport objects
 * hang off Details, Thumbnails and Report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;

namespace Drasatix.Mobil.Common.Models
{
    /// <summary>Represents an accession information of a medical study (aka invesigation)</summary>
    public class Order : INotifyPropertyChanged
    {
        /// <summary>Id</summary>
        private string id;
        /// <summary>Patient id</summary>
        private string patientID;
        /// <summary>Patient true id</summary>
        private string patientTCKN;
        /// <summary>Patient name</summary>
        private string patientName;
        /// <summary>Name of the study performed institution</summary>
        private string institutionName;
        /// <summary>Date that the medical study performed</summary>
        private DateTime? performedDate;
        /// <summary>Type of image needed to perform the study</summary>
        private string modality;
        /// <summary>Text describing the requested procedure</summary>
        private string requestedProcedureDescription;
        /// <summary>Associated study id</summary>
        private int studyID;
        /// <summary>
        /// StateID is nullable, so an order with no state value keeps null rather than 0.
        /// </summary>
        private int? stateID;
        private string stateName;
        private string activeWorkFlowTaskId;
        /// <summary>
        /// Details and Thumbnails are compared by reference in their setters, so editing their
        /// contents in place raises no PropertyChanged on this order.
        /// </summary>
        private OrderDetail details;
        private List<OrderThumbnail> thumbnails;

        //Id
        [JsonProperty("Id")]
        public string ID
        {
            get => id;
            set
            {
                // Ordinal comparison is case-sensitive: changing "ab" to "AB" counts as a change
                // and raises the event, while assigning the same text again, or null over null,
                // returns without notifying.
                if (string.Equals(id, value, StringComparison.Ordinal)) return;

                id = value;
                OnPropertyChanged(nameof(ID));
            }
        }

        //PatientId
        [JsonProperty("PatientId")]
        public string PatientID
        {
            get => patientID;
            set
            {
                if (string.Equals(patientID, value, StringComparison.Ordinal)) return;

                patientID = value;
                OnPropertyChanged(nameof(PatientID));
            }
        }

        //OtherPatientId
        [JsonProperty("OtherPatientId")]
        public string PatientTCKN
        {
            get => patientTCKN;
            set
            {
                if (string.Equals(patientTCKN, value, StringComparison.Ordinal)) return;

                patientTCKN = value;
                OnPropertyChanged(nameof(PatientTCKN));
            }
        }

        //PatientName
        [JsonProperty("PatientName")]
        public string PatientName
        {
            get => patientName;
            set
            {
                if (string.Equals(patientName, value, StringComparison.Ordinal)) return;

                patientName = value;
                OnPropertyChanged(nameof(PatientName));
            }
        }

        //InstitutionName
        [JsonProperty("InstitutionName")]
        public string InstitutionName
        {
            get => institutionName;
            set
            {
                if (string.Equals(institutionName, value, StringComparison.Ordinal)) return;

                institutionName = value;
                OnPropertyChanged(nameof(InstitutionName));
            }
        }

        //PerformedDate
        [JsonProperty("PerformedDate")]
        public DateTime? PerformedDate
        {
            get => performedDate;
            set
            {
                // Nullable.Equals treats two nulls as equal and a null against a date as
                // different, so going from null to a date raises PropertyChanged once and setting
                // null again does nothing.
                if (Nullable.Equals(performedDate, value)) return;

                performedDate = value;
                OnPropertyChanged(nameof(PerformedDate));
            }
        }

        //Modality
        [JsonProperty("Modality")]
        public string Modality
        {
            get => modality;
            set
            {
                if (string.Equals(modality, value, StringComparison.Ordinal)) return;

                modality = value;
                OnPropertyChanged(nameof(Modality));
            }
        }

        //RequestedProcedureDescription
        [JsonProperty("RequestedProcedureDesciption")]
        public string RequestedProcedureDescription
        {
            get => requestedProcedureDescription;
            set
            {
                if (string.Equals(requestedProcedureDescription, value, StringComparison.Ordinal)) return;

                requestedProcedureDescription = value;
                OnPropertyChanged(nameof(RequestedProcedureDescription));
            }
        }

        //StudyId
        [JsonProperty("studyId")]
        public int StudyID
        {
            // Bound to the JSON key studyId, which starts lower-case unlike the keys of the other
            // properties; an int compare means 0 is the value before any assignment.
            get => studyID;
            set
            {
                if (studyID == value) return;

                studyID = value;
                OnPropertyChanged(nameof(StudyID));
            }
        }

        //StateId
        [JsonProperty("StateId")]
        public int? StateID
        {
            get => stateID;
            set
            {
                if (Nullable.Equals(stateID, value)) return;

                stateID = value;
                OnPropertyChanged(nameof(StateID));
            }
        }

        //StateName
        [JsonProperty("StateName")]
        public string StateName
        {
            get => stateName;
            set
            {
                if (string.Equals(stateName, value, StringComparison.Ordinal)) return;

                stateName = value;
                OnPropertyChanged(nameof(StateName));
            }
        }

        /// <summary>
        /// No JsonProperty here, so Newtonsoft uses the member name ActiveWorkFlowTaskId as the
        /// JSON key; the same holds for Details, Thumbnails and Report below.
        /// </summary>
        public string ActiveWorkFlowTaskId
        {
            get => activeWorkFlowTaskId;
            set
            {
                if (string.Equals(activeWorkFlowTaskId, value, StringComparison.Ordinal)) return;

                activeWorkFlowTaskId = value;
                OnPropertyChanged(nameof(ActiveWorkFlowTaskId));
            }
        }

        public OrderDetail Details
        {
            get => details;
            set
            {
                // OrderDetail has no Equals override, so this compares references and a fresh
                // object with identical values still raises Details.
                if (Equals(details, value)) return;

                details = value;
                OnPropertyChanged(nameof(Details));
            }
        }

        public List<OrderThumbnail> Thumbnails
        {
            get => thumbnails;
            set
            {
                // Equals on a List compares references: adding or removing thumbnails in the
                // existing list raises no event, only assigning a different list instance does.
                if (Equals(thumbnails, value)) return;

                thumbnails = value;
                OnPropertyChanged(nameof(Thumbnails));
            }
        }

        private OrderReport report;

        public OrderReport Report
        {
            get => report;
            set
            {
                if (Equals(report, value)) return;

                report = value;
                OnPropertyChanged(nameof(Report));
            }
        }

        /// <summary>
        /// The attribute targets the compiler-generated delegate field behind the event, so
        /// serializers that honour NonSerialized leave the subscriber list out of the stored data.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected so a derived class can raise the event with its own prebuilt arguments; the
        /// null-conditional call does nothing when no handler is attached.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// Every setter routes through here with nameof, so renaming a property keeps the reported
        /// name in step.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }
    }
}
