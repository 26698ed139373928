/*
 * Turns app calls into HTTP requests against three endpoints: a token server for password login, a
 * token URL for the SSO code exchange, and a viewer API for pools, worklists, orders, reports,
 * studies and DICOM downloads. Login and NewLoginSSO write the new token and the sign-in times
 * into the shared UserInformation, and later requests read their Authorization header from there.
 * Most public methods first call CheckConnection, then do blocking HTTP work inside Task.Run and
 * map server DTOs into app models. They turn failed statuses and exceptions into a Response
 * subtype carrying a ResponseStatus and a user-facing Turkish message instead of throwing.
 * GetAsync, PostAsync and the string overload of DownloadDicomAsync compare the seconds since
 * LastSigninTime with the token's ExpiresIn, and once that window has passed they call AutoLogin
 * before sending.
 */
using System;
using Drasatix.Mobil.Common.Remote.Requests;
using Drasatix.Mobil.Common.Remote.Responses;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net;
using Drasatix.Mobil.ClientCommon.IO;
using Drasatix.Mobil.Common.Network.Responses;
using Drasatix.Mobil.Common.Network.Utils;
using Drasatix.Mobil.ClientCommon.Platform;
using System.Linq;
using System.IdentityModel.Tokens.Jwt;
using Drasatix.Mobil.Common.Remote;
using Drasatix.Mobil.Common.Models;
using Drasatix.Mobil.ClientCommon.Models;
using DrasatixAndroid.Model;

namespace Drasatix.Mobil.ClientCommon.Network
{
    public partial class APIHandler
    {
        /// <summary>
        /// Shared sign-in state: credentials, the current token and LastSigninTime. Login and
        /// NewLoginSSO overwrite it, and authenticated requests read the token from it when they
        /// send, so the header reflects whatever was stored last.
        /// </summary>
        protected UserInformation UserInformation;
        /// <summary>
        /// Consulted only by CheckConnection, before any HTTP work in the public methods that call
        /// it.
        /// </summary>
        protected PlatformConnectivityChecker ConnectivityChecker;
        protected string BaseURL;
        /// <summary>
        /// Static, so one client is shared by all APIHandler instances. GetHttpClient creates it
        /// lazily with the BaseURL of whichever instance asks first, and later instances with a
        /// different baseURL still send to that first address.
        /// </summary>
        protected static HttpClient HttpClient;

        public APIHandler(string baseURL, UserInformation userInformation, PlatformConnectivityChecker connectivityChecker)
        {
            BaseURL = baseURL;
            UserInformation = userInformation;
            ConnectivityChecker = connectivityChecker;
        }

        /// <summary>
        /// Builds a handler whose certificate callback accepts a certificate with issuer exactly
        /// "CN=localhost" whenever the request goes to a loopback address, regardless of chain
        /// errors. Any other certificate passes only if the platform reported no SSL policy errors.
        /// The handler is returned for the caller to pass into an HttpClient.
        /// </summary>
        public HttpClientHandler GetInsecureHandler()
        {
            HttpClientHandler handler = new HttpClientHandler();
            handler.ServerCertificateCustomValidationCallback = (message, cert, chain, errors) =>
            {
                if (cert.Issuer.Equals("CN=localhost") && message.RequestUri != null && message.RequestUri.IsLoopback)
                    return true;
                return errors == System.Net.Security.SslPolicyErrors.None;
            };
            return handler;
        }

        /// <summary>
        /// Creates a new client for the viewer API on every call. It sets a JSON Accept header and
        /// a Referer of the viewer URL plus a trailing slash. It adds a header from
        /// UserInformation.UserToken only when both the token and its AccessToken are set. Unlike
        /// GetAsync and PostAsync, it makes no expiry check, so the token is used as stored even
        /// after ExpiresIn.
        /// </summary>
        private HttpClient GetTeleradyolojiClient()
        {
            HttpClient client = new HttpClient();

            client.BaseAddress = new Uri(DrasatixConstants.URLConstants.ViewerAPIBaseURL);
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Add("Referer", DrasatixConstants.URLConstants.ViewerURL + "/");
            if (UserInformation.UserToken != null && UserInformation.UserToken.AccessToken != null)
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(UserInformation.UserToken.TokenType, UserInformation.UserToken.AccessToken);
            }
            return client;
        }

        /// <summary>
        /// Relative paths such as "GetPool" passed to GetAsync and PostAsync resolve against the
        /// BaseAddress set here on first use.
        /// </summary>
        private HttpClient GetHttpClient()
        {

            if (HttpClient == null)
            {
                HttpClient = new HttpClient() { BaseAddress = new Uri(BaseURL) };
            }
            return HttpClient;
        }

        /// <summary>
        /// Serializes any object with Json.NET into a UTF-8 "application/json" body; PostAsync uses
        /// it for the crash log list.
        /// </summary>
        private HttpContent CreateNewHttpContent(object content)
        {
            return new StringContent(JsonConvert.SerializeObject(content),
                        Encoding.UTF8, "application/json");
        }

        /// <summary>
        /// The uriSuffix is relative and is resolved against the shared client's BaseAddress at
        /// send time. The Authorization header is set per request rather than on
        /// DefaultRequestHeaders, so the static client carries no token of its own. With a null
        /// token the request goes out without one.
        /// </summary>
        private HttpRequestMessage CreateNewHttpRequestMessage(HttpMethod method, string uriSuffix, Common.Remote.DrasatixToken token = null)
        {

            HttpRequestMessage requestMessage = new HttpRequestMessage(method, uriSuffix);

            if (token != null)
            {
                requestMessage.Headers.Authorization = new AuthenticationHeaderValue(token.TokenType,
                        token.AccessToken);
            }

            return requestMessage;
        }

        /// <summary>
        /// Returns the send task without awaiting it; SendCrashes blocks on it.
        /// </summary>
        private Task<HttpResponseMessage> PostAsync(string uriSuffix, object content, Common.Remote.DrasatixToken token = null)
        {
            if (token != null)
            {
                // Expiry rule: ExpiresIn is compared, as seconds, with the time since
                // LastSigninTime. Example: NewLoginSSO stores ExpiresIn 60, so a call 61 s after
                // sign-in takes the AutoLogin branch, while a call at 59 s goes straight through
                // with the passed token.
                TimeSpan span = DateTime.UtcNow - UserInformation.LastSigninTime;
                {
                    //Await Auto login process before request
                    if (span.TotalSeconds > token.ExpiresIn)
                    {
                        // Blocks on AutoLogin synchronously before the request is built.
                        // Afterwards the header comes from UserInformation.UserToken, not from the
                        // token argument, so whatever is stored there at this point is what gets
                        // sent.
                        AutoLogin().Wait();
                        HttpClient client = GetHttpClient();
                        HttpRequestMessage requestMessage = CreateNewHttpRequestMessage(HttpMethod.Post, uriSuffix, UserInformation.UserToken);
                        requestMessage.Content = CreateNewHttpContent(content);

                        return client.SendAsync(requestMessage);
                    }

                }
            }

            // Reached when no token is given or the token is still inside its ExpiresIn window;
            // the passed token is used as is.
            HttpClient client2 = GetHttpClient();
            var requestMessage2 = CreateNewHttpRequestMessage(HttpMethod.Post, uriSuffix, token);
            requestMessage2.Content = CreateNewHttpContent(content);
            return client2.SendAsync(requestMessage2);

        }

        /// <summary>
        /// Same expiry check and AutoLogin branch as PostAsync, for GET requests with no body; the
        /// send task is returned without being awaited.
        /// </summary>
        private Task<HttpResponseMessage> GetAsync(string uriSuffix, Common.Remote.DrasatixToken token = null)
        {
            if (token != null)
            {
                //Await Auto login process before request
                if ((DateTime.UtcNow - UserInformation.LastSigninTime).TotalSeconds > token.ExpiresIn)
                {
                    // Blocking wait. GetPools and GetWorklists call GetAsync from inside Task.Run,
                    // so there it blocks a pool thread.
                    AutoLogin().Wait();

                    HttpClient client = GetHttpClient();
                    HttpRequestMessage requestMessage = CreateNewHttpRequestMessage(HttpMethod.Get, uriSuffix, UserInformation.UserToken);

                    return client.SendAsync(requestMessage);
                }
            }

            {
                // Token absent or not yet expired: the request carries the passed token, or no
                // Authorization header when it is null.
                HttpClient client = GetHttpClient();
                HttpRequestMessage requestMessage = CreateNewHttpRequestMessage(HttpMethod.Get, uriSuffix, token);
                return client.SendAsync(requestMessage);
            }
        }

        /// <summary>
        /// Converts a raw HTTP reply into a typed payload plus a status holder. On 200 the body is
        /// read and deserialized as T, and the out response gets Ok. On any other code the default
        /// of T is returned (null for lists, false for bool) and the status is mapped. Example: a
        /// 404 yields default(T) with Status NotFound and Message "NotFound".
        /// </summary>
        private T CreateHttpResponseMessageResponse<T, R>(HttpResponseMessage responseMessage, out R response) where R : Common.Network.Responses.Response, new()
        {
            response = new R();

            if (responseMessage.StatusCode == HttpStatusCode.OK)
            {
                // Reads the body with a blocking .Result; the callers here invoke this method from
                // within Task.Run.
                var stringContent = responseMessage.Content.ReadAsStringAsync().Result;
                var t = JsonConvert.DeserializeObject<T>(stringContent);

                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    response.Status = ResponseStatus.Ok;
                }
                return t;
            }
            else
            {
                // Default for every status not listed below, e.g. 403 or 503, which keep Unknown
                // with no message.
                response.Status = ResponseStatus.Unknown;

                switch (responseMessage.StatusCode)
                {
                    case HttpStatusCode.BadRequest:
                        response.Status = ResponseStatus.BadRequest;
                        response.Message = "BadRequest";
                        break;
                    case HttpStatusCode.Unauthorized:
                        response.Status = ResponseStatus.Unauthorized;
                        response.Message = "Unauthorized";
                        break;
                    case HttpStatusCode.NotFound:
                        response.Status = ResponseStatus.NotFound;
                        response.Message = "NotFound";
                        break;
                    case HttpStatusCode.InternalServerError:
                        response.Status = ResponseStatus.ServerError;
                        response.Message = "ServerError";
                        break;
                    default:
                        break;
                }

                // Callers store this default straight into their payload field, so a failed
                // GetPools returns null Pools alongside the mapped status.
                return default(T);
            }
        }

        /// <summary>
        /// Builds a failed response of the requested type from an exception. By default it has
        /// Status Unknown and the exception's own message, refined only when there is an inner
        /// exception. A WebException anywhere in the chain wins and is recorded in
        /// WebExceptionStatus. Otherwise a TaskCanceledException as the direct inner exception is
        /// reported as a timeout.
        /// </summary>
        private ResponseType CreateExceptionResponse<ResponseType>(Exception exception) where ResponseType : Common.Network.Responses.Response, new()
        {
            var response = new ResponseType();
            response.Status = ResponseStatus.Unknown;
            response.Exception = exception;
            response.Message = exception.Message;

            // A bare exception, such as the new Exception("Geçersiz istek.") created by the order
            // methods, skips this block and keeps Unknown with its own message.
            if (exception.InnerException != null)
            {
                WebException webException = null;
                var currentException = exception;
                // The walk starts at the outer exception itself, so an outer WebException is found
                // at the first step. Example: an AggregateException from Wait holding an
                // HttpRequestException that wraps a WebException with ConnectFailure ends as
                // NoConnection.
                do
                {
                    if (currentException is WebException)
                    {
                        webException = currentException as WebException;
                        break;
                    }

                    currentException = currentException.InnerException;
                }
                while (currentException != null);



                if (webException != null)
                {

                    // Only ConnectFailure changes the status; other WebException statuses keep
                    // Unknown and the original message, but their status is still copied below.
                    switch (webException.Status)
                    {
                        case WebExceptionStatus.ConnectFailure:
                            response.Status = ResponseStatus.NoConnection;
                            response.Message = "Uygulamayı kullanamabilmek için internet bağlantınızın aktif olması gerekmektedir.";
                            break;
                        default:
                            break;
                    }

                    response.WebExceptionStatus = webException.Status;
                }
                else if (exception.InnerException is TaskCanceledException)
                {
                    // Only the immediate inner exception is checked. An example is an
                    // AggregateException from Wait whose inner exception is the
                    // TaskCanceledException that HttpClient raises when its timeout elapses.
                    response.Status = ResponseStatus.TimedOut;
                    response.Message = "Bir hata oluştu. Lütfen tekrar deneyiniz.";
                }
            }
            return response;
        }

        /// <summary>
        /// Writes the no-connection status and message into the response first, then returns
        /// whether a connection is available. Callers return that prefilled object only when the
        /// result is false and discard it otherwise.
        /// </summary>
        private bool CheckConnection(Common.Network.Responses.Response response)
        {
            response.Status = ResponseStatus.NoConnection;
            response.Message = "Lütfen internet bağlantınızı kontrol ediniz.";
            return ConnectivityChecker.IsConnectionAvailable();
        }

        /// <summary>
        /// Exchanges an SSO code and state for an access token. It uses its own client rather than
        /// the shared one, so BaseURL plays no part. It has no try/catch, so a network failure
        /// surfaces as an exception from the returned task.
        /// </summary>
        public async Task<LoginResponse> NewLoginSSO(string code, string state)
        {
            // A missing code or state short-circuits, without any request, to the same
            // wrong-credentials Unauthorized response used when the exchange fails.
            if (String.IsNullOrEmpty(code) || String.IsNullOrEmpty(state))
            {
                LoginResponse unauthorizedResponse = new LoginResponse();
                unauthorizedResponse.Status = ResponseStatus.Unauthorized;
                unauthorizedResponse.Message = "E-Posta Adresi veya Şifre yanlış. Lütfen kontrol ediniz.";
                return unauthorizedResponse;
            }

            // code and state are concatenated into the query as given, without URL encoding.
            string url = DrasatixConstants.URLConstants.PostAccessTokenURL + "?code=" + code + "&state=" + state + "&suffix=viewer&redirectBaseUri=" + DrasatixConstants.URLConstants.ViewerURL;
            HttpClient httpClient = new HttpClient();
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // Sent to the absolute token URL with a null body; this client sets only a JSON Accept
            // header.
            var response = await httpClient.PostAsync(url,null);
            if (response.IsSuccessStatusCode)
            {
                string jsonRes = await response.Content.ReadAsStringAsync();
                // Only the nested Token.AccessToken and the Email are taken from the reply; the
                // token type and lifetime are fixed below instead of being read.
                TokenParent parent = JsonConvert.DeserializeObject<TokenParent>(jsonRes);
                DrasatixToken drasatixToken = new DrasatixToken();
                drasatixToken.AccessToken = parent.Token.AccessToken;
                // A fixed 60-second lifetime: any GetAsync or PostAsync call made more than 60 s
                // after this sign-in goes through AutoLogin first.
                drasatixToken.ExpiresIn = 60;
                drasatixToken.TokenType = "Bearer";
                UserInformation.Username = parent.Email;
                // Username and Password are both set to the email from the reply, and KeepSignin
                // is false, before Save persists the state.
                UserInformation.Password = parent.Email;
                UserInformation.UserToken = drasatixToken;
                // FirstSigninTime and LastSigninTime get the same instant; LastSigninTime is the
                // reference point for the expiry checks.
                UserInformation.FirstSigninTime = DateTime.UtcNow;
                UserInformation.KeepSignin = false;
                UserInformation.LastSigninTime = DateTime.UtcNow;
                UserInformation.Save();
                CurrentUser.SetUserName(parent.Email);

                LoginResponse successResponse = new LoginResponse();
                successResponse.Status = ResponseStatus.Ok;
                successResponse.Token = drasatixToken;
                return successResponse;
            }

            LoginResponse failedResponse = new LoginResponse();
            failedResponse.Status = ResponseStatus.Unauthorized;
            failedResponse.Message = "E-Posta Adresi veya Şifre yanlış. Lütfen kontrol ediniz.";
            return failedResponse;
        }

        /// <summary>
        /// Password login against the token server. After CheckConnection it posts a form-encoded
        /// password grant to "connect/token", authenticating the app itself with basic credentials,
        /// and maps the reply to a LoginResponse. Success needs both HTTP 200 and a specific role
        /// claim in the returned JWT. Every failure becomes a response with a message rather than
        /// an exception.
        /// </summary>
        public async Task<LoginResponse> Login(string username, string password, bool keepSignin)
        {
            LoginResponse baseResponse = new LoginResponse();

            if (!CheckConnection(baseResponse))
            {
                return baseResponse;
            }


            // A separate client with the login base address, so neither the shared client nor
            // BaseURL is involved.
            HttpClient httpClient = new HttpClient();
            httpClient.BaseAddress = new Uri(DrasatixConstants.URLConstants.LoginAPIBaseURL);

            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // App-level basic credentials; the user's own credentials travel only in the form body
            // below.
            httpClient.DefaultRequestHeaders.Authorization = new BasicAuthenticationHeaderValue(DrasatixConstants.URLConstants.LoginAppUsername, DrasatixConstants.URLConstants.LoginAppPassword);

            var dict = new Dictionary<string, string>();
            dict.Add("username", username);
            dict.Add("password", password);
            dict.Add("grant_type", "password");
            // Encoded as application/x-www-form-urlencoded, with grant_type=password alongside the
            // username and password fields.
            var req = new FormUrlEncodedContent(dict);

            return await httpClient
                                    .PostAsync("connect/token", req)
                                    .ContinueWith((response) =>
                                     {
                                         // ContinueWith also runs for a faulted post. Reading
                                         // response.Result then throws, and the catch turns that
                                         // into KOD:005. Because this lambda catches every
                                         // exception, the awaited task always ends with a
                                         // LoginResponse.
                                         try
                                         {
                                             if (response.Result.StatusCode == HttpStatusCode.OK)
                                             {
                                                 var stringContent = response.Result.Content.ReadAsStringAsync().Result;
                                                 var t = JsonConvert.DeserializeObject<DrasatixToken>(stringContent);


                                                 var handler = new JwtSecurityTokenHandler();
                                                 // ReadJwtToken only parses the token so its claims
                                                 // can be read; they are not validated here.
                                                 var tokenS = handler.ReadJwtToken(t.AccessToken);
                                                 

                                                 // Access requires a claim of type "role" whose value
                                                 // is exactly "TRUXRole", compared case-sensitively.
                                                 // A token without it gets the "not authorized to use
                                                 // this app" response, and nothing is saved.
                                                 var roleClaim = tokenS.Claims.Where(x => x.Type == "role" && x.Value == "TRUXRole").FirstOrDefault();
                                                 if (roleClaim != null)
                                                 {
                                                     // Reached only for the required role. The state is
                                                     // stored, persisted with Save and the user name is
                                                     // published to CurrentUser before Ok is returned
                                                     // with the token.
                                                     UserInformation.Username = username;
                                                     UserInformation.Password = password;
                                                     UserInformation.UserToken = t;
                                                     UserInformation.FirstSigninTime = DateTime.UtcNow;
                                                     UserInformation.KeepSignin = keepSignin;
                                                     UserInformation.LastSigninTime = DateTime.UtcNow;
                                                     UserInformation.Save();

                                                     CurrentUser.SetUserName(username);

                                                     LoginResponse successResponse = new LoginResponse();
                                                     successResponse.Status = ResponseStatus.Ok;
                                                     successResponse.Token = t;

                                                     return successResponse;
                                                 }

                                                 LoginResponse unauthorizedResponse = new LoginResponse();
                                                 unauthorizedResponse.Status = ResponseStatus.Unauthorized;
                                                 unauthorizedResponse.Message = "Bu uygulamayı kullanmaya yetkiniz bulunmamaktadır.";
                                                 return unauthorizedResponse;
                                             }
                                             else if (response.Result.StatusCode == HttpStatusCode.Unauthorized)
                                             {

                                                 LoginResponse failedResponse = new LoginResponse();
                                                 failedResponse.Status = ResponseStatus.Unauthorized;
                                                 failedResponse.Message = "E-Posta Adresi veya Şifre yanlış. Lütfen kontrol ediniz.";
                                                 return failedResponse;

                                             }
                                             else if (response.Result.StatusCode == HttpStatusCode.BadRequest)
                                             {

                                                 // The 400 body is parsed as an OAuth-style error,
                                                 // and its Error field picks the message.
                                                 // invalid_grant means wrong credentials,
                                                 // invalid_client gets KOD:001, and anything else
                                                 // gets KOD:002 with the error text appended. A body
                                                 // that cannot be read this way ends in the catch
                                                 // with KOD:005.
                                                 var stringContent = response.Result.Content.ReadAsStringAsync().Result;
                                                 var t = JsonConvert.DeserializeObject<DrasatixLoginErrorResponse>(stringContent);
                                                 if (t.Error == "invalid_grant")
                                                 {
                                                     LoginResponse failedResponse = new LoginResponse();
                                                     failedResponse.Status = ResponseStatus.Unauthorized;
                                                     failedResponse.Message = "E-Posta Adresi veya Şifre yanlış. Lütfen kontrol ediniz.";
                                                     return failedResponse;
                                                 }
                                                 else if (t.Error == "invalid_client")
                                                 {
                                                     LoginResponse failedResponse = new LoginResponse();
                                                     failedResponse.Status = ResponseStatus.Unauthorized;
                                                     failedResponse.Message = "Uygulama Hatası. Lütfen Teleradyoloji ekibi ile görüşünüz. KOD:001";
                                                     return failedResponse;
                                                 }
                                                 else
                                                 {
                                                     LoginResponse failedResponse = new LoginResponse();
                                                     failedResponse.Status = ResponseStatus.Unauthorized;
                                                     failedResponse.Message = "Sunucu Hatası. Lütfen Teleradyoloji ekibi ile görüşünüz. KOD:002 " + t.Error;
                                                     return failedResponse;

                                                 }



                                             }
                                             else if (response.Result.StatusCode == HttpStatusCode.InternalServerError)
                                             {

                                                 LoginResponse failedResponse = new LoginResponse();
                                                 failedResponse.Status = ResponseStatus.ServerError;
                                                 failedResponse.Message = "Sunucu Hatası. Lütfen Teleradyoloji ekibi ile görüşünüz.";
                                                 return failedResponse;

                                             }
                                             else
                                             {

                                                 // Any other status, e.g. 403 or 503, gets Unknown
                                                 // with KOD:003.
                                                 LoginResponse failedResponse = new LoginResponse();
                                                 failedResponse.Status = ResponseStatus.Unknown;
                                                 failedResponse.Message = "Bilinmeyen Hata. Lütfen daha sonra tekrar deneyiniz. KOD:003";
                                                 return failedResponse;
                                             }
                                         }
                                         catch (Exception e)
                                         {
                                             // Exceptions inside the continuation, including a
                                             // faulted post, end here with KOD:005; the exception
                                             // itself is not attached to the response.
                                             LoginResponse failedResponse = new LoginResponse();
                                             failedResponse.Status = ResponseStatus.Unknown;
                                             failedResponse.Message = "Bilinmeyen Hata. Lütfen daha sonra tekrar deneyiniz. KOD:005";
                                             return failedResponse;
                                         }

                                     });
        }

        /// <summary>
        /// Fetches pools through the shared BaseURL client. The blocking GetAsync and the body read
        /// run inside Task.Run. A non-200 status leaves Pools null with the mapped status, and any
        /// exception becomes an exception response.
        /// </summary>
        public async Task<GetPoolsResponse> GetPools()
        {
            GetPoolsResponse baseResponse = new GetPoolsResponse();

            if (!CheckConnection(baseResponse))
            {
                return baseResponse;
            }

            return await Task.Run(() =>
            {
               
                try
                {
                    var getTask = GetAsync("GetPool", UserInformation.UserToken);
                    // Wait rethrows failures as an AggregateException, which
                    // CreateExceptionResponse unwraps through InnerException.
                    getTask.Wait();

                    GetPoolsResponse response;
                    var t = CreateHttpResponseMessageResponse<List<Pool>, GetPoolsResponse>(getTask.Result, out response);
                    response.Pools = t;

                    return response;
                }
                catch (Exception e)
                {
                    return CreateExceptionResponse<GetPoolsResponse>(e);
                }


            });
        }

        /// <summary>
        /// Same flow as GetPools for the "GetWorklist" endpoint, deserializing a
        /// List&lt;Worklist&gt;; on a non-200 status Worklists is null.
        /// </summary>
        public async Task<GetWorkListResponse> GetWorklists()
        {
            GetWorkListResponse baseResponse = new GetWorkListResponse();

            if (!CheckConnection(baseResponse))
            {
                return baseResponse;
            }

            return await Task.Run(() =>
            {

                try
                {
                    var getTask = GetAsync("GetWorklist", UserInformation.UserToken);
                    getTask.Wait();

                    GetWorkListResponse response;
                    var t = CreateHttpResponseMessageResponse<List<Worklist>, GetWorkListResponse>(getTask.Result,
                        out response);

                    response.Worklists = t;

                    return response;
                }
                catch (Exception e)
                {
                    return CreateExceptionResponse<GetWorkListResponse>(e);
                }


            });
        }
        /// <summary>
        /// Searches orders on the viewer API. The search object is adjusted, serialized to JSON and
        /// sent URL-encoded as a single "parameter" query value, and each returned summary is
        /// mapped to an Order. A failed HTTP status, a false Status in the body or any exception
        /// comes back as an exception response rather than a partial list.
        /// </summary>
        public async Task<GetOrdersResponse> GetOrderList(AdvancedSearchParameters advancedSearch)
        {
            GetOrdersResponse baseResponse = new GetOrdersResponse();

            if (!CheckConnection(baseResponse))
            {
                return baseResponse;
            }

            return await Task.Run(() =>
            {

                try
                {
                    GetOrdersResponse result = new GetOrdersResponse();

                    result.Orders = new List<Order>();

                    // A full name is split at its last word: "Jane Ann Doe" becomes PatientName
                    // "Jane Ann" and PatientSurname "Doe". A single word is rejected with a
                    // message that a surname is required. advancedSearch is changed in place, so
                    // passing the same object again splits the already shortened name: "Jane Ann"
                    // would become name "Jane" and surname "Ann".
                    if (!string.IsNullOrEmpty(advancedSearch.PatientName))
                    {
                        var parts = advancedSearch.PatientName.Split(" ", StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length == 1)
                        {
                            return CreateExceptionResponse<GetOrdersResponse>(new Exception("İsim arama için soyisim zorunldur."));
                        }
                        else if (parts.Length > 1)
                        {
                            advancedSearch.PatientSurname = parts.Last();
                            IEnumerable<string> selectedList = parts.Take(parts.Length - 1);
                            advancedSearch.PatientName = String.Join(" ", selectedList);
                        }
                    }

                    // A null Modality is replaced so that the JSON sends an empty array.
                    if (advancedSearch.Modality == null)
                        advancedSearch.Modality = new List<string>();

                    var str = JsonConvert.SerializeObject(advancedSearch);
                    HttpClient httpClient = GetTeleradyolojiClient();
                    // Uses a new viewer client with the current token; no expiry check or
                    // AutoLogin happens on this path.
                    var response = httpClient.GetAsync("GetOrderList?parameter=" + System.Net.WebUtility.UrlEncode(str)).Result;
                    if (response.IsSuccessStatusCode)
                    {
                        string responseString = response.Content.ReadAsStringAsync().Result;

                        GetOrderListResponse serverResponse = JsonConvert.DeserializeObject<GetOrderListResponse>(responseString);

                        // HTTP success is not enough: the body carries its own Status flag, and
                        // when it is false its Message is returned as the error.
                        if (!serverResponse.Status)
                        {
                            return CreateExceptionResponse<GetOrdersResponse>(new Exception(serverResponse.Message));
                        }

                        foreach (GetOrderListOrderSummary order in serverResponse.OrderList)
                        {
                            DateTime d;
                            // A date that does not parse leaves d at DateTime.MinValue instead of
                            // failing the whole list.
                            DateTime.TryParse(order.PerformedDate, out d);
                            // Mapping: OtherPatientId fills PatientTCKN and RequestingDepartment
                            // fills InstitutionName. A null StudyId becomes 0, and a null
                            // ActiveWorkFlowTaskId becomes the string "0".
                            result.Orders.Add(new Order()
                            {
                                ID = order.Id,
                                InstitutionName = order.RequestingDepartment,
                                Modality = order.Modality,
                                PatientID = order.PatientId,
                                PatientName = order.PatientName,
                                PatientTCKN = order.OtherPatientId,
                                StateName = order.StateName,
                                StateID = order.StateId,
                                PerformedDate = d,
                                RequestedProcedureDescription = order.RequestedProcedureDesciption,
                                StudyID = order.StudyId ?? 0,
                                ActiveWorkFlowTaskId = (order.ActiveWorkFlowTaskId ?? 0).ToString()
                            });
                        }
                    }
                    else
                    {
                        return CreateExceptionResponse<GetOrdersResponse>(new Exception("Geçersiz istek."));
                    }

               

                    return result;
                }
                catch (Exception e)
                {
                    return CreateExceptionResponse<GetOrdersResponse>(e);
                }


            });
        }

        /// <summary>
        /// Loads one order's details and its series thumbnails from the viewer API. The request is
        /// keyed by orderId alone, sent as workflowId.
        /// </summary>
        public async Task<GetOrderDetailsResponse> GetOrderDetails(string patientId, string orderId)
        {
            GetOrderDetailsResponse baseResponse = new GetOrderDetailsResponse();

            if (!CheckConnection(baseResponse))
            {
                return baseResponse;
            }

            return await Task.Run(() =>
            {
                try
                {

                    HttpClient httpClient = GetTeleradyolojiClient();

                    patientId = System.Net.WebUtility.UrlEncode(patientId);
                    orderId = System.Net.WebUtility.UrlEncode(orderId);


                    var response = httpClient.GetAsync("GetOrderDetailsMobile?workflowId=" + orderId).Result;

                    if (!response.IsSuccessStatusCode)
                    {
                        return CreateExceptionResponse<GetOrderDetailsResponse>(new Exception("Geçersiz istek."));
                    }
                    string responseString = response.Content.ReadAsStringAsync().Result;

                    // Unlike the order list and report replies, this body has no Status flag to
                    // check. A missing OrderDetail or OrderThumbnailList throws inside the try and
                    // returns an exception response.
                    GetOrderDetailsTeleradyolojiResponse serverResponse = JsonConvert.DeserializeObject<GetOrderDetailsTeleradyolojiResponse>(responseString);

                    DateTime rd, sd;
                    // Request or schedule dates that do not parse become DateTime.MinValue.
                    DateTime.TryParse(serverResponse.OrderDetail.RequestDate, out rd);
                    DateTime.TryParse(serverResponse.OrderDetail.ScheduleDate, out sd);

                    var result = new GetOrderDetailsResponse();
                    // Fields the reply does not supply are fixed: Prediagnosis and PatientGender
                    // are "-", and PatientDateOfBirth and UpdatedDate are null. InstitutionName is
                    // filled from AssignedUserName and RequestingDepartment from
                    // RequestingPhysician.
                    result.Details = new OrderDetail()
                    {
                        InstitutionName = serverResponse.OrderDetail.AssignedUserName,
                        PatientComplaints = serverResponse.OrderDetail.PatientComplaints,
                        PatientDateOfBirth = null,
                        PatientHistory = serverResponse.OrderDetail.PatientHistory,
                        PatientICD10 = serverResponse.OrderDetail.ICD10s,
                        Prediagnosis = "-",
                        RequestDate = rd,
                        RequestingDepartment = serverResponse.OrderDetail.RequestingPhysician,
                        ScheduleDate = sd,
                        UpdatedDate = null,
                        PatientGender = "-"
                    };

                    result.Thumbnails = new List<OrderThumbnail>();
                    // Thumbnails keep the server order, and each copies the image, image count,
                    // modality and series description as received.
                    foreach (var item in serverResponse.OrderThumbnailList)
                    {
                        result.Thumbnails.Add(new OrderThumbnail()
                        {
                            Image = item.Image,
                            ImageCount = item.ImageCount,
                            Modality = item.Modality,
                            SeriesDescription = item.SeriesDescription
                        });
                    }

                    return result;
                }
                catch (Exception e)
                {
                    return CreateExceptionResponse<GetOrderDetailsResponse>(e);
                }


            });
        }

        /// <summary>
        /// Fetches the report text for a workflow id. The lambda is async and awaits the request
        /// and the body read, unlike the blocking sibling methods. An HTTP failure or a false
        /// Status in the body becomes an exception response; on success only ResponseValue is
        /// copied into ApprovedText.
        /// </summary>
        public async Task<GetReportResponse> GetReport(string workflowId)
        {
            GetReportResponse baseResponse = new GetReportResponse();

            if (!CheckConnection(baseResponse))
            {
                return baseResponse;
            }

            return await Task.Run(async () =>
            {
                try
                {

                    HttpClient httpClient = GetTeleradyolojiClient();

                    var response = await httpClient.GetAsync("GetReportForMobile?workflowId=" + System.Net.WebUtility.UrlEncode(workflowId));

                    if (!response.IsSuccessStatusCode)
                    {
                        return CreateExceptionResponse<GetReportResponse>(new Exception("Rapor getirilemedi."));
                    }
                    var responseString = await response.Content.ReadAsStringAsync();

                    GetNewReportResponse serverResponse = JsonConvert.DeserializeObject<GetNewReportResponse>(responseString);

                    if (!serverResponse.Status)
                    {
                        return CreateExceptionResponse<GetReportResponse>(new Exception(serverResponse.Message));
                    }

                    return new GetReportResponse()
                    {
                        Report = new OrderReport()
                        {
                            ApprovedText = serverResponse.ResponseValue
                        }
                    };
                }
                catch (Exception e)
                {
                    return CreateExceptionResponse<GetReportResponse>(e);
                }
            });
        }

        /// <summary>
        /// Loads the studies of a work item and builds the DICOM model tree: one DicomStudy per
        /// server study, each holding its series, and each series holding its instances. Patient
        /// and order data are repeated on every study, taken from the work item's patient and
        /// primary order.
        /// </summary>
        public async Task<LoadStudyResponse> LoadStudy(string orderId , int studyId)
        {
            LoadStudyResponse baseResponse = new LoadStudyResponse();

            if (!CheckConnection(baseResponse))
            {
                return baseResponse;
            }

            return await Task.Run(async () =>
            {
                try
                {

                    HttpClient httpClient = GetTeleradyolojiClient();
                    // orderId is URL-encoded and sent as workflowid; studyId is an int and goes in
                    // as its plain number.
                    string suffix =String.Format( "LoadWorkItem?workflowid={0}&studyid={1}", System.Net.WebUtility.UrlEncode(orderId),studyId);

                    var response = await httpClient.GetAsync(suffix);
                    if (!response.IsSuccessStatusCode)
                    {
                        return CreateExceptionResponse<LoadStudyResponse>(new Exception("Görüntü getirilemedi."));
                    }

                    var responseString = response.Content.ReadAsStringAsync().Result;

                    LoadWorkItemResponse serverResponse = JsonConvert.DeserializeObject<LoadWorkItemResponse>(responseString);

                    if (!serverResponse.Status)
                    {
                        return CreateExceptionResponse<LoadStudyResponse>(new Exception("Görüntü getirilemedi."));
                    }

                    var result = new LoadStudyResponse();

                    result.DicomSource = new List<DicomStudy>();

                    // Each study gets its own Patient and Order objects, built from the same work
                    // item data.
                    foreach (var item in serverResponse.WorkItem.Patient.Studies)
                    {
                        DateTime std;
                        DateTime.TryParse(item.StudyDate, out std);

                        // The same primary order is reused for every study; only InstitutionName
                        // varies, taken from each study's HospitalName.
                        var mainOrder = serverResponse.WorkItem.PrimaryOrder;

                        var dicomStudy = new DicomStudy()
                        {
                            ID = item.Id,
                            StudyInstanceUID = item.StudyInstanceUID,
                            StudyDatetime = std,
                            AccessionNumber = item.AccessionNumber,
                            Patient = new Drasatix.Mobil.Common.Models.Patient()
                            {
                                ID = serverResponse.WorkItem.Patient.Id,
                                Name = serverResponse.WorkItem.Patient.Name,
                                PatientTCKN = serverResponse.WorkItem.Patient.TCKN,
                            },
                            ModalitiesInStudy = item.ModalitiesInStudy,
                            ImageSize = 0,
                            RetrieveLocationUIDList = null,
                            StudyDescription = item.Description,
                            SeriesList = new List<DicomSeries>(),
                            OrderList = new List<Common.Models.Order>()
                            {
                                new Common.Models.Order()
                                {
                                    InstitutionName = item.HospitalName,
                                    PatientName = mainOrder.PatientName,
                                    ActiveWorkFlowTaskId = (mainOrder.ActiveWorkFlowTaskId ?? 0).ToString(),
                                    ID = serverResponse.WorkItem.WorkFlowId,
                                    Modality = mainOrder.Modality,
                                     PatientTCKN = mainOrder.OtherPatientId
                                }
                            }
                        };

                        // ImageSize counts series, not images or bytes: a study with 3 series gets
                        // 3. A null series list is replaced with an empty one on the server
                        // object, so the loop below runs zero times and ImageSize stays 0.
                        if (item.Series != null)
                        {
                            dicomStudy.ImageSize = item.Series.Count;
                        }
                        else
                        {
                            item.Series = new List<LoadWorkSeriesItem>();
                        }

                        // The WADO address, when present, becomes the study's only retrieve
                        // location; otherwise the list stays null.
                        if (item.WadoAddress != null)
                        {
                            dicomStudy.RetrieveLocationUIDList = new List<string>() { item.WadoAddress };
                        }
                        foreach (var serie in item.Series)
                        {
                            var dicomSerie = new DicomSeries()
                            {
                                ID = serie.Id,
                                SeriesIntanceUID = serie.SeriesInstanceUID,
                                SeriesNumber = serie.SeriesNumber,
                                Modality = serie.Modality,
                                SeriesDescription = serie.Description,
                                ThumbnailImage = serie.ThumbnailImage,
                                Instances = new List<DicomInstance>()
                            };

                            // Instances are copied one to one in server order, and a null
                            // FrameCount becomes 0.
                            foreach (var instance in serie.Instances)
                            {
                                dicomSerie.Instances.Add(new DicomInstance()
                                {
                                    FrameCount = instance.FrameCount ?? 0,
                                    ID = instance.Id,
                                    InstanceNumber = instance.InstanceNumber,
                                    SOPInstanceUID = instance.SopInstanceUID
                                });
                            }

                            dicomStudy.SeriesList.Add(dicomSerie);
                        }

                        result.DicomSource.Add(dicomStudy);
                    }

                    return result;
                }
                catch (Exception e)
                {
                    return CreateExceptionResponse<LoadStudyResponse>(e);
                }
            });
        }

        /// <summary>
        /// Fetches the instance list behind a download item's URL as JSON text, with no
        /// connectivity check. Any non-200 reply or exception returns a DicomResponse with Data
        /// null and Item unset, so callers can test Data to tell success from failure.
        /// </summary>
        public async Task<DicomResponse> DownloadDicomAsync(DicomDownloadItem item)
        {
            HttpClient httpClient = GetTeleradyolojiClient();
            try
            {
                // The whole URL is lower-cased with en-US rules, the path segment is switched to
                // its JSON variant, and the WADO value is restored to upper case. Example:
                // ".../GetStudyInstances?RequestType=wado&Id=X" becomes
                // ".../getstudyinstancesasjson?requesttype=WADO&id=x", so other query values are
                // lower-cased too.
                var url = item.URL.ToLower(new System.Globalization.CultureInfo("en-US")).Replace("getstudyinstances", "getstudyinstancesasjson").Replace("requesttype=wado","requesttype=WADO");

                var response = await httpClient.GetAsync(url);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var responseString = response.Content.ReadAsStringAsync().Result;
                    return new DicomResponse()
                    {
                        Data = responseString,
                        Item = item
                    };
                }
                else
                {
                    return new DicomResponse()
                    {
                        Data = null
                    };
                }
            }
            catch (Exception ex)
            {
                return new DicomResponse()
                {
                    Data = null
                };
            }
        }

        /// <summary>
        /// Downloads an absolute URL with a fresh client that carries only the stored token,
        /// applying the same expiry check and AutoLogin as GetAsync. The raw HttpResponseMessage is
        /// returned without any status check, and exceptions are not caught.
        /// </summary>
        public async Task<HttpResponseMessage> DownloadDicomAsync(string url)
        {

            if (UserInformation.UserToken != null)
            {
                // Compared against the stored token's own ExpiresIn, e.g. 60 s after an SSO
                // sign-in.
                if ((DateTime.UtcNow - UserInformation.LastSigninTime).TotalSeconds > UserInformation.UserToken.ExpiresIn)
                {
                    //Await Auto login process before request
                    AutoLogin().Wait();

                    // Built after AutoLogin so the header takes the stored token as it stands at
                    // that point.
                    HttpClient httpClient2 = new HttpClient();
                    httpClient2.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(UserInformation.UserToken.TokenType, UserInformation.UserToken.AccessToken);

                    var response2 = await httpClient2.GetAsync(url);
                    return response2;
                }
            }

            HttpClient httpClient = new HttpClient();
            if (UserInformation.UserToken != null)
            {
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(UserInformation.UserToken.TokenType, UserInformation.UserToken.AccessToken);
            }

            var response = await httpClient.GetAsync(url);
            return response;
        }

        /// <summary>
        /// Posts the crash logs as a JSON array to "PostMobileCrashLog" through PostAsync with the
        /// stored token, so an expired token triggers AutoLogin first. There is no connectivity
        /// check. A 200 body is read as a bool into Result, any other status leaves Result false,
        /// and exceptions become an ApiResponse.
        /// </summary>
        public async Task<Common.Network.Responses.Response> SendCrashes(List<CrashLog> crashes)
        {
            return await Task.Run(() =>
            {
                try
                {
                    var postTask = PostAsync("PostMobileCrashLog", crashes, UserInformation.UserToken);
                    postTask.Wait();

                    ApiResponse response;
                    var t = CreateHttpResponseMessageResponse<bool, ApiResponse>(postTask.Result, out response);
                    response.Result = t;
                    return response;
                }
                catch (Exception e)
                {
                    return CreateExceptionResponse<ApiResponse>(e);
                }

            });
        }
    }
}
