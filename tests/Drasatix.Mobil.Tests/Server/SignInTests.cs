/*
 * Seed keeps the seeded users' sign-in pairs and a helper that signs the shared app in as the
 * radiologist through APIHandler.Login and asserts Ok. SignInTests shares one AppFixture with the
 * rest of the "App" collection, so every sign-in here changes the UserInformation that later tests
 * use. xUnit creates a new SignInTests for each test and disposes it afterwards, so Dispose signs
 * the radiologist in again after every test, whichever user the test left signed in. The tests
 * cover the saved token, a refused role, a wrong password and a token that expires before the next
 * call.
 */
using System;
using System.Threading.Tasks;
using Drasatix.Mobil.ClientCommon.IO;
using Drasatix.Mobil.ClientCommon.Network;
using Drasatix.Mobil.ClientCommon.Platform;
using Drasatix.Mobil.Common.Network.Responses;
using Drasatix.Mobil.Common.Remote;
using Xunit;

namespace Drasatix.Mobil.Tests.Server
{
    /// <summary>Users of stubs/Server/seed.json.</summary>
    internal static class Seed
    {
        /// <summary>
        /// Each pair must match a seeded user; the short-lived user's token lifetime sets the wait
        /// in ExpiredTokenSignsInAgainBeforeTheCall.
        /// </summary>
        public const string Radiologist = "radyolog@drasatix.test", RadiologistPassword = "Radyo.2024";
        public const string Clinician = "klinisyen@drasatix.test", ClinicianPassword = "Klinik.2024";
        public const string ShortLived = "kisa@drasatix.test", ShortLivedPassword = "Kisa.2024";

        /// <summary>Signs the app in as the radiologist, as AutoLogin and the tests of other jobs need.</summary>
        public static async Task SignInRadiologist(AppFixture app)
        {
            // Passes false for the last argument; RadiologistSignsInAndTheTokenIsSaved passes true
            // and then finds KeepSignin set in the saved file.
            LoginResponse response = await app.Resolve<APIHandler>().Login(Radiologist, RadiologistPassword, false);
            Assert.Equal(ResponseStatus.Ok, response.Status);
        }
    }

    /// <summary>
    /// Each test leaves the app signed in as the radiologist with an hour's token, as the other
    /// tests of the collection (searches on the phone) expect.
    /// </summary>
    [Collection("App")]
    public class SignInTests : IDisposable
    {
        private const string WrongCredentials = "E-Posta Adresi veya Şifre yanlış. Lütfen kontrol ediniz.";
        private readonly AppFixture App;

        public SignInTests(AppFixture app)
        {
            App = app;
        }

        public void Dispose()
        {
            // Dispose is synchronous, so the task is waited on; a failed Ok assertion surfaces as
            // an exception from Dispose.
            Seed.SignInRadiologist(App).Wait();
        }

        [Fact]
        public async Task RadiologistSignsInAndTheTokenIsSaved()
        {
            LoginResponse response = await App.Resolve<APIHandler>().Login(Seed.Radiologist, Seed.RadiologistPassword, true);

            Assert.Equal(ResponseStatus.Ok, response.Status);
            // A second UserInformation over the same storage reads only what Login wrote to
            // user.json, so these assertions check the saved file, not the instance the handler
            // holds.
            var saved = new UserInformation(App.Resolve<PlatformStorage>());
            saved.Load();
            Assert.Equal(Seed.Radiologist, saved.Username);
            Assert.True(saved.KeepSignin);
            Assert.Equal(response.Token.AccessToken, saved.UserToken.AccessToken);
            Assert.Equal("Bearer", saved.UserToken.TokenType);
            Assert.Equal(3600, saved.UserToken.ExpiresIn);
            // Reads the raw file text, so the password must not appear anywhere in it, in any
            // field.
            Assert.DoesNotContain(Seed.RadiologistPassword, App.Resolve<PlatformStorage>().ReadAllText("user.json"));

            // Reset deletes the file and puts the defaults back (Dispose signs in and saves again).
            saved.Reset();

            // Reset is checked on the file and on the instance: no user.json, and null username
            // and token.
            Assert.False(App.Resolve<PlatformStorage>().FileExists("user.json"));
            Assert.Null(saved.Username);
            Assert.Null(saved.UserToken);
        }

        [Fact]
        public async Task UserWithoutTheRoleIsRefused()
        {
            UserInformation user = App.Resolve<UserInformation>();
            // The later Assert.Same checks reference identity, so a refused login must leave the
            // very same token object in place, not even an equal copy.
            DrasatixToken before = user.UserToken;

            LoginResponse response = await App.Resolve<APIHandler>().Login(Seed.Clinician, Seed.ClinicianPassword, false);

            Assert.Equal(ResponseStatus.Unauthorized, response.Status);
            Assert.Equal("Bu uygulamayı kullanmaya yetkiniz bulunmamaktadır.", response.Message);
            Assert.Same(before, user.UserToken);
        }

        [Fact]
        public async Task WrongPasswordIsRefused()
        {
            LoginResponse response = await App.Resolve<APIHandler>().Login(Seed.Radiologist, "Yanlis.2024", false);

            Assert.Equal(ResponseStatus.Unauthorized, response.Status);
            Assert.Equal(WrongCredentials, response.Message);
        }

        /// <summary>kisa@'s token lives 3 s: the next call through GetHttpClient signs in again first.</summary>
        [Fact]
        public async Task ExpiredTokenSignsInAgainBeforeTheCall()
        {
            APIHandler api = App.Resolve<APIHandler>();
            UserInformation user = App.Resolve<UserInformation>();
            Assert.Equal(ResponseStatus.Ok, (await api.Login(Seed.ShortLived, Seed.ShortLivedPassword, false)).Status);
            string firstToken = user.UserToken.AccessToken;
            DateTime firstSignin = user.LastSigninTime;
            // With the 3 s token this waits 3.5 s, so the token has expired when GetPools runs.
            await Task.Delay(TimeSpan.FromSeconds(user.UserToken.ExpiresIn + 0.5));

            GetPoolsResponse pools = await api.GetPools();

            Assert.Equal(ResponseStatus.Ok, pools.Status);
            // A later LastSigninTime and a new access token show that the call signed in again
            // before it reached the server.
            Assert.True(user.LastSigninTime > firstSignin);
            Assert.NotEqual(firstToken, user.UserToken.AccessToken);
        }
    }
}
