// Stands in for the service's backend: sign-in, sign-on pages and the REST calls of the app.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Server
{
    /// <summary>A crash report as the app posts it (enums as numbers).</summary>
    public class CrashLog
    {
        public int ErrorSource { get; set; }
        public int UserId { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }
        public DateTimeOffset CrashDate { get; set; }
        public int Platform { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string Version { get; set; }
    }

    /// <summary>The order search criteria of GetOrderList, under the keys the app sends.</summary>
    public class OrderSearch
    {
        public int? PoolId { get; set; }
        public int? WorkListOptionId { get; set; }
        [JsonPropertyName("Order.Patient.PatientName")]
        public string PatientName { get; set; }
        [JsonPropertyName("Order.Patient.PatientSurname")]
        public string PatientSurname { get; set; }
        [JsonPropertyName("Order.Patient.OtherPatientId")]
        public string TCKN { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int WorkFlowTypeId { get; set; }
        [JsonPropertyName("Order.Modality")]
        public List<string> Modality { get; set; }
    }

    public class Api
    {
        /// <summary>The app's client credentials (DrasatixConstants.URLConstants.LoginAppUsername/Password).</summary>
        private const string ClientId = "drasatix.mobile", ClientSecret = "drasatix-secret";

        private const string ViewerApi = "/viewerbackend/viewerapi/";
        private readonly Data Data;
        private readonly ConcurrentDictionary<string, (User User, string State)> Codes = new ConcurrentDictionary<string, (User User, string State)>();

        public Api(Data data)
        {
            Data = data;
        }

        public void Map(WebApplication app)
        {
            app.MapPost("/identity/connect/token", Async(SignIn));
            app.MapGet("/viewer", () => SignOnPage(null));
            app.MapMethods("/viewer/signon", new[] { "GET", "POST" }, Async(SignOn));
            app.MapGet("/room/{id}", (string id) => Results.Content("<!DOCTYPE html><html><body><h1>Görüşme odası " + WebUtility.HtmlEncode(id) + "</h1></body></html>", "text/html; charset=utf-8"));
            app.MapPost("/commonbackend/common/PostAccessToken", (HttpContext c) => PostAccessToken(c));
            app.MapGet("/commonbackend/common/GetPool", (HttpContext c) => Authorized(c, user => Results.Json(Data.Pools)));
            app.MapGet("/commonbackend/common/GetWorklist", (HttpContext c) => Authorized(c, user => Results.Json(Data.Worklists)));
            app.MapPost("/commonbackend/common/PostMobileCrashLog", Async(PostCrashLog));
            app.MapGet(ViewerApi + "GetOrderList", (HttpContext c) => Authorized(c, user => OrderList(c, user)));
            app.MapGet(ViewerApi + "GetOrderDetailsMobile", (HttpContext c) => Authorized(c, user => OrderDetails(c)));
            app.MapGet(ViewerApi + "GetReportForMobile", (HttpContext c) => Authorized(c, user => Report(c)));
            app.MapGet(ViewerApi + "LoadWorkItem", (HttpContext c) => Authorized(c, user => LoadWorkItem(c, user)));
            // The app lower-cases the address and doubles "AsJson" (SurfaceViewViewModel, APIHandler).
            app.MapGet(ViewerApi + "getstudyinstancesasjsonasjson", (HttpContext c) => Authorized(c, user => Instance(c, false)));
            app.MapGet(ViewerApi + "GetStudyInstances", (HttpContext c) => Authorized(c, user => Instance(c, true)));
        }

        /// <summary>An async handler as a RequestDelegate that runs its result (a lambda would drop it).</summary>
        public static RequestDelegate Async(Func<HttpContext, Task<IResult>> handler) =>
            async context => await (await handler(context)).ExecuteAsync(context);

        private IResult Authorized(HttpContext context, Func<User, IResult> handler)
        {
            User user = Tokens.Validate(context.Request.Headers.Authorization, Data);
            return user == null ? Results.Unauthorized() : handler(user);
        }

        private static string NewId() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();

        public static string Origin(HttpContext context) => context.Request.Scheme + "://" + context.Request.Host;

        private static IResult Error(string error) => Results.Json(new { error }, statusCode: 400);

        private async Task<IResult> SignIn(HttpContext context)
        {
            string expected = "Basic " + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(ClientId + ":" + ClientSecret));
            if (context.Request.Headers.Authorization != expected)
            {
                return Error("invalid_client");
            }
            if (!context.Request.HasFormContentType)
            {
                return Error("invalid_request");
            }
            IFormCollection form = await context.Request.ReadFormAsync();
            if (form["grant_type"] != "password")
            {
                return Error("unsupported_grant_type");
            }
            User user = Data.UserNamed(form["username"]);
            if (user == null || user.Password != form["password"])
            {
                return Error("invalid_grant");
            }
            return Results.Json(new { access_token = Tokens.Issue(user, user.TokenLifetime), expires_in = user.TokenLifetime, token_type = "Bearer" });
        }

        /// <summary>The sign-on page (served at /viewer/, where the app's #/LoginSSO and #/loginsso land).</summary>
        private static IResult SignOnPage(string error) => Results.Content(
            "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>Ortak Giriş Noktası</title></head><body>" +
            (error == null ? "" : "<p class=\"error\">" + error + "</p>") +
            "<form method=\"post\" action=\"/viewer/signon\">" +
            "<input name=\"username\" type=\"email\"><input name=\"password\" type=\"password\">" +
            "<input name=\"state\" type=\"hidden\" value=\"" + NewId() + "\"><button type=\"submit\">Giriş</button></form></body></html>",
            "text/html; charset=utf-8");

        /// <summary>
        /// Checks user and password (form, or query for a plain navigation) and sends the browser to
        /// /viewer/#/loginsso?code=C&amp;state=S; the code of a right sign-on stays valid for
        /// PostAccessToken, that of a wrong one is refused there.
        /// </summary>
        private async Task<IResult> SignOn(HttpContext context)
        {
            IQueryCollection query = context.Request.Query;
            IFormCollection form = context.Request.HasFormContentType ? await context.Request.ReadFormAsync() : null;
            string Field(string name) => form != null ? form[name].ToString() : query[name].ToString();
            if (string.IsNullOrEmpty(Field("username")))
            {
                return SignOnPage("E-posta adresi veya şifre yanlış.");
            }
            User user = Data.UserNamed(Field("username"));
            if (user != null && user.Password != Field("password"))
            {
                user = null;
            }
            // A refused sign-on still goes back with a code, one that PostAccessToken turns down.
            string state = string.IsNullOrEmpty(Field("state")) ? NewId() : Field("state");
            string code = NewId();
            Codes[code] = (user, state);
            return Results.Redirect(Origin(context) + "/viewer/#/loginsso?code=" + code + "&state=" + Uri.EscapeDataString(state));
        }

        private IResult PostAccessToken(HttpContext context)
        {
            string code = context.Request.Query["code"];
            if (code == null || !Codes.TryGetValue(code, out var grant) || grant.State != context.Request.Query["state"])
            {
                return Error("invalid_grant");
            }
            if (grant.User == null)
            {
                return Results.Unauthorized();
            }
            string token = Tokens.Issue(grant.User, Math.Max(60, grant.User.TokenLifetime));
            return Results.Json(new { token = new { idToken = token, accessToken = token, refreshToken = NewId() }, email = grant.User.UserName });
        }

        private static async Task<IResult> PostCrashLog(HttpContext context)
        {
            List<CrashLog> logs;
            try
            {
                logs = await JsonSerializer.DeserializeAsync<List<CrashLog>>(context.Request.Body, Data.Json);
            }
            catch (JsonException)
            {
                return Results.BadRequest();
            }
            foreach (CrashLog log in logs ?? new List<CrashLog>())
            {
                Program.CrashLogs.Enqueue(log);
            }
            return Results.Json(true);
        }

        /// <summary>An order as the order list (and LoadWorkItem's PrimaryOrder) carries it.</summary>
        private object Summary(Order order, User user)
        {
            Patient patient = Data.PatientOf(order);
            bool radiologist = user.Roles.Contains("TRUXRole");
            return new
            {
                order.Id,
                order.PatientId,
                PatientName = patient.FullName,
                OtherPatientId = patient.TCKN,
                order.RequestingDepartment,
                order.Modality,
                PerformedDate = Date(order.PerformedDate),
                RequestedProcedureDesciption = order.Procedure,
                order.StudyId,
                order.StateId,
                order.StateName,
                StatusCode = order.StateId,
                ProcedureId = order.OrderId,
                QCState = 0,
                order.WorkFlowTypeId,
                IsRadiolog = radiologist,
                IsSecretary = false,
                IsClinician = !radiologist,
                ListUserAuthorization = Array.Empty<object>(),
                ActiveWorkFlowTaskId = order.Report == null ? (int?)null : order.OrderId
            };
        }

        private static string Date(DateTime date) => date.ToString("yyyy-MM-ddTHH:mm:ss");

        private static bool Has(string text, string part) =>
            string.IsNullOrWhiteSpace(part) || text.Contains(part.Trim(), StringComparison.CurrentCultureIgnoreCase);

        private IResult OrderList(HttpContext context, User user)
        {
            OrderSearch search;
            try
            {
                search = JsonSerializer.Deserialize<OrderSearch>(context.Request.Query["parameter"].ToString(), Data.Json);
            }
            catch (JsonException)
            {
                return Results.Json(new { Status = false, Message = "Geçersiz arama parametresi.", OrderList = Array.Empty<object>() }, statusCode: 400);
            }
            List<string> modalities = (search.Modality ?? new List<string>()).Where(m => !string.IsNullOrWhiteSpace(m)).ToList();
            var orders = Data.Orders.Where(o =>
            {
                Patient patient = Data.PatientOf(o);
                return (search.PoolId == null || o.PoolId == search.PoolId)
                    && (search.WorkListOptionId == null || o.WorklistId == search.WorkListOptionId)
                    && Has(patient.Name, search.PatientName)
                    && Has(patient.Surname, search.PatientSurname)
                    && (string.IsNullOrWhiteSpace(search.TCKN) || patient.TCKN == search.TCKN.Trim())
                    && (search.StartDate == null || o.PerformedDate >= search.StartDate.Value.Date)
                    && (search.EndDate == null || o.PerformedDate < search.EndDate.Value.Date.AddDays(1))
                    && o.WorkFlowTypeId == search.WorkFlowTypeId
                    && (modalities.Count == 0 || modalities.Contains(o.Modality, StringComparer.OrdinalIgnoreCase));
            }).OrderByDescending(o => o.PerformedDate).Select(o => Summary(o, user)).ToList();
            return Results.Json(new { Status = true, Message = orders.Count + " kayıt bulundu.", OrderList = orders });
        }

        private Order OrderOf(HttpContext context) => Data.Orders.FirstOrDefault(o => o.Id == context.Request.Query["workflowId"]);

        private IResult OrderDetails(HttpContext context)
        {
            Order order = OrderOf(context);
            if (order == null)
            {
                return Results.Json(new { Status = false, Message = "İstem bulunamadı.", OrderDetail = new { }, OrderThumbnailList = Array.Empty<object>() }, statusCode: 404);
            }
            Study study = Data.StudyOf(order);
            var thumbnails = (study?.Series ?? new List<Series>()).Select(s => new
            {
                seriesDescription = s.Description,
                s.Modality,
                ImageCount = s.InstanceCount,
                ThumbnailImage = Images.Jpeg(s, 1)
            });
            var detail = new
            {
                order.AssignedUserName,
                order.RequestingPhysician,
                order.PatientComplaints,
                order.PatientHistory,
                order.ICD10s,
                RequestDate = Date(order.RequestDate),
                ScheduleDate = Date(order.ScheduleDate),
                order.ClinicCodeId,
                StatusCode = order.StateId
            };
            return Results.Json(new { Status = true, Message = "", OrderDetail = detail, OrderThumbnailList = thumbnails });
        }

        private IResult Report(HttpContext context)
        {
            Order order = OrderOf(context);
            if (order == null)
            {
                return Results.NotFound();
            }
            return order.Report == null
                ? Results.Json(new { Status = false, Message = "Bu istemin raporu bulunmamaktadır.", ResponseValue = (string)null })
                : Results.Json(new { Status = true, Message = "", ResponseValue = order.Report });
        }

        private IResult LoadWorkItem(HttpContext context, User user)
        {
            Order order = OrderOf(context);
            Study study = order == null ? null : Data.Studies.FirstOrDefault(s => s.Id.ToString() == context.Request.Query["studyid"] && s.PatientId == order.PatientId);
            if (study == null)
            {
                return Results.Json(new { Status = false, Message = "Görüntü bulunamadı." });
            }
            Patient patient = Data.PatientOf(order);
            var studyItem = new
            {
                Id = study.Id.ToString(),
                study.StudyInstanceUID,
                StudyDate = Date(study.StudyDate),
                study.AccessionNumber,
                study.Description,
                ModalitiesInStudy = string.Join(",", study.Series.Select(s => s.Modality).Distinct()),
                study.HospitalName,
                WadoAddress = Origin(context) + ViewerApi + "GetStudyInstances?",
                AccessLogId = study.Id,
                StatusId = order.StateId,
                OrderIdList = Array.Empty<object>(),
                Series = study.Series.Select(s => new
                {
                    s.Id,
                    s.SeriesInstanceUID,
                    s.SeriesNumber,
                    s.Modality,
                    s.Description,
                    ThumbnailImage = Images.Jpeg(s, 1),
                    Instances = Enumerable.Range(1, s.InstanceCount).Select(n => new
                    {
                        Id = s.Id + "." + n,
                        SopInstanceUID = s.SopInstanceUID(n),
                        InstanceNumber = n,
                        FrameCount = 1
                    })
                })
            };
            var workItem = new
            {
                WorkFlowId = order.Id,
                order.OrderId,
                PrimaryOrder = Summary(order, user),
                ConnectedOrders = Array.Empty<object>(),
                Patient = new { patient.Id, Name = patient.FullName, patient.TCKN, patient.DOB, patient.Sex, Studies = new[] { studyItem } }
            };
            return Results.Json(new { Status = true, Message = "", WorkItem = workItem });
        }

        /// <summary>
        /// One instance by the WADO query (studyUID, seriesUID, objectUID; any letter case): as
        /// DicomImage JSON, or as JPEG on the plain GetStudyInstances path.
        /// </summary>
        private IResult Instance(HttpContext context, bool jpeg)
        {
            IQueryCollection query = context.Request.Query;
            if (query["requestType"] != "WADO" || query["contentType"] != (jpeg ? "image/jpeg" : "application/dicom"))
            {
                return Results.BadRequest();
            }
            Study study = Data.Studies.FirstOrDefault(s => string.Equals(s.StudyInstanceUID, query["studyUID"], StringComparison.OrdinalIgnoreCase));
            Series series = study?.Series.FirstOrDefault(s => string.Equals(s.SeriesInstanceUID, query["seriesUID"], StringComparison.OrdinalIgnoreCase));
            string objectUID = query["objectUID"];
            int number = Enumerable.Range(1, series?.InstanceCount ?? 0)
                .FirstOrDefault(n => string.Equals(series.SopInstanceUID(n), objectUID, StringComparison.OrdinalIgnoreCase));
            if (number == 0)
            {
                return Results.NotFound();
            }
            return jpeg ? Results.File(Images.Jpeg(series, number), "image/jpeg") : Results.Json(Images.Json(series, number));
        }
    }
}
