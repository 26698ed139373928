/*
 * Carries the extra detail of an order, covering the requesting side, patient fields, diagnosis
 * text and the schedule, request and update dates, and raises PropertyChanged when any value
 * changes. It follows the same pattern as Order: each setter compares against its backing field,
 * returns on a match, and otherwise stores the value and notifies through the string overload of
 * OnPropertyChanged. Three properties carry JsonProperty names that differ from their C# names;
 * the rest travel under their own names.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace Drasatix.Mobil.Common.Models
{
    /// <summary>
    /// An Order holds one of these in Details; because Order compares details by reference, changes
    /// made here notify only this object's own subscribers.
    /// </summary>
    public class OrderDetail : INotifyPropertyChanged
    {
        private string institutionName;
        private string requestingDepartment;
        private DateTime? patientDateOfBirth;
        private string patientGender;
        private string patientHistory;
        private string patientComplaints;
        private string patientICD10;
        private string prediagnosis;
        private DateTime? scheduleDate;
        private DateTime? requestDate;
        private DateTime? updatedDate;

        /// <summary>
        /// No JsonProperty on this or RequestingDepartment, so Newtonsoft uses the member names as
        /// keys; Order has its own InstitutionName and the two are stored separately.
        /// </summary>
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

        public string RequestingDepartment
        {
            get => requestingDepartment;
            set
            {
                if (string.Equals(requestingDepartment, value, StringComparison.Ordinal)) return;

                requestingDepartment = value;
                OnPropertyChanged(nameof(RequestingDepartment));
            }
        }

        //DateOfBirth
        [JsonProperty("DateOfBirth")]
        public DateTime? PatientDateOfBirth
        {
            // Read from and written to the JSON key DateOfBirth; when the key is absent the field
            // keeps its initial null, and a null-to-null assignment raises nothing.
            get => patientDateOfBirth;
            set
            {
                if (Nullable.Equals(patientDateOfBirth, value)) return;

                patientDateOfBirth = value;
                OnPropertyChanged(nameof(PatientDateOfBirth));
            }
        }

        //Sex
        [JsonProperty("Sex")]
        public string PatientGender
        {
            // Held as free text under the key Sex; the ordinal comparison means "M" and "m" count
            // as different values.
            get => patientGender;
            set
            {
                if (string.Equals(patientGender, value, StringComparison.Ordinal)) return;

                patientGender = value;
                OnPropertyChanged(nameof(PatientGender));
            }
        }

        public string PatientHistory
        {
            get => patientHistory;
            set
            {
                if (string.Equals(patientHistory, value, StringComparison.Ordinal)) return;

                patientHistory = value;
                OnPropertyChanged(nameof(PatientHistory));
            }
        }

        public string PatientComplaints
        {
            get => patientComplaints;
            set
            {
                if (string.Equals(patientComplaints, value, StringComparison.Ordinal)) return;

                patientComplaints = value;
                OnPropertyChanged(nameof(PatientComplaints));
            }
        }

        //PatientICDIO
        [JsonProperty("PatientICDIO")]
        public string PatientICD10
        {
            // Travels under the key PatientICDIO exactly as the attribute spells it, not under the
            // property name.
            get => patientICD10;
            set
            {
                if (string.Equals(patientICD10, value, StringComparison.Ordinal))
                    return;

                patientICD10 = value;
                OnPropertyChanged(nameof(PatientICD10));
            }
        }

        public string Prediagnosis
        {
            get => prediagnosis;
            set
            {
                if (string.Equals(prediagnosis, value, StringComparison.Ordinal))
                    return;

                prediagnosis = value;
                OnPropertyChanged(nameof(Prediagnosis));
            }
        }

        /// <summary>
        /// ScheduleDate, RequestDate and UpdatedDate carry no JsonProperty and use their member
        /// names as keys; each uses Nullable.Equals, so null over null is silent and null to a date
        /// notifies once.
        /// </summary>
        public DateTime? ScheduleDate
        {
            get => scheduleDate;
            set
            {
                if (Nullable.Equals(scheduleDate, value)) return;

                scheduleDate = value;
                OnPropertyChanged(nameof(ScheduleDate));
            }
        }

        public DateTime? RequestDate
        {
            get => requestDate;
            set
            {
                if (Nullable.Equals(requestDate, value)) return;

                requestDate = value;
                OnPropertyChanged(nameof(RequestDate));
            }
        }

        public DateTime? UpdatedDate
        {
            get => updatedDate;
            set
            {
                if (Nullable.Equals(updatedDate, value)) return;

                updatedDate = value;
                OnPropertyChanged(nameof(UpdatedDate));
            }
        }

        /// <summary>
        /// Targets the generated delegate field, keeping subscribers out of serializers that honour
        /// NonSerialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// Setters pass nameof the property here; the protected overload above is the one a
        /// subclass can call with its own arguments.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }
    }
}
