// Stands in for the service's backend: its records, read from seed.json next to the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Server
{
    public class User
    {
        public int Id { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string FullName { get; set; }
        public List<string> Roles { get; set; } = new List<string>();
        public List<string> Specialities { get; set; } = new List<string>();
        public List<string> Expertises { get; set; } = new List<string>();
        /// <summary>Seconds a token of this user lives (expires_in); short in the seed for expiry tests.</summary>
        public int TokenLifetime { get; set; } = 3600;
    }

    public class Pool
    {
        public int ID { get; set; }
        public string PoolName { get; set; }
    }

    public class Worklist
    {
        public int ID { get; set; }
        public string WorklistOptionName { get; set; }
    }

    public class Patient
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string TCKN { get; set; }
        public string DOB { get; set; }
        public string Sex { get; set; }
        public string FullName => Name + " " + Surname;
    }

    public class Order
    {
        public string Id { get; set; }
        public int OrderId { get; set; }
        public string PatientId { get; set; }
        public int PoolId { get; set; }
        public int WorklistId { get; set; }
        public int WorkFlowTypeId { get; set; } = 1;
        public string Modality { get; set; }
        public int StateId { get; set; }
        public string StateName { get; set; }
        public DateTime PerformedDate { get; set; }
        public DateTime RequestDate { get; set; }
        public DateTime ScheduleDate { get; set; }
        public string RequestingDepartment { get; set; }
        public string RequestingPhysician { get; set; }
        public string AssignedUserName { get; set; }
        public string Procedure { get; set; }
        public string PatientComplaints { get; set; }
        public string PatientHistory { get; set; }
        public string ICD10s { get; set; }
        public int ClinicCodeId { get; set; }
        public int? StudyId { get; set; }
        /// <summary>Approved report text (HTML or plain), null when not reported.</summary>
        public string Report { get; set; }
    }

    public class Study
    {
        public int Id { get; set; }
        public string PatientId { get; set; }
        public string StudyInstanceUID { get; set; }
        public DateTime StudyDate { get; set; }
        public string AccessionNumber { get; set; }
        public string Description { get; set; }
        public string HospitalName { get; set; }
        public List<Series> Series { get; set; } = new List<Series>();
    }

    /// <summary>
    /// A series and the image parameters its instances share; instance n (1..InstanceCount) has
    /// SOP instance UID "{SeriesInstanceUID}.{n}" and its own pixels (see Images).
    /// </summary>
    public class Series
    {
        public string Id { get; set; }
        public string SeriesInstanceUID { get; set; }
        public int SeriesNumber { get; set; }
        public string Modality { get; set; }
        public string Description { get; set; }
        public int InstanceCount { get; set; }
        public int Rows { get; set; }
        public int Columns { get; set; }
        public int BitsAllocated { get; set; }
        public int BitsStored { get; set; }
        public int PixelRepresentation { get; set; }
        public string PhotometricInterpretation { get; set; }
        public double WindowCenter { get; set; }
        public double WindowWidth { get; set; }
        public double Slope { get; set; } = 1;
        public double Intercept { get; set; }
        public double PixelSpacing { get; set; } = 1;

        public string SopInstanceUID(int number) => SeriesInstanceUID + "." + number;
    }

    public class Data
    {
        public static readonly JsonSerializerOptions Json = new JsonSerializerOptions
        {
            PropertyNamingPolicy = null,
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        public List<User> Users { get; set; }
        public List<Pool> Pools { get; set; }
        public List<Worklist> Worklists { get; set; }
        public List<Patient> Patients { get; set; }
        public List<Order> Orders { get; set; }
        public List<Study> Studies { get; set; }

        public static Data Load()
        {
            string text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json"));
            return JsonSerializer.Deserialize<Data>(text, Json);
        }

        public User UserNamed(string userName) =>
            Users.FirstOrDefault(u => string.Equals(u.UserName, userName, StringComparison.OrdinalIgnoreCase));

        public Patient PatientOf(Order order) => Patients.First(p => p.Id == order.PatientId);

        public Study StudyOf(Order order) => Studies.FirstOrDefault(s => s.Id == order.StudyId);
    }
}
