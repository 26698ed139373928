using System;
using System.Linq;
using Drasatix.Mobil.ClientCommon.Managers;
using Drasatix.Mobil.ClientCommon.Platform;
using Xunit;
using ServerProgram = Server.Program;

namespace Drasatix.Mobil.Tests.Server
{
    [Collection("App")]
    public class CrashUploadTests
    {
        private readonly AppFixture App;

        public CrashUploadTests(AppFixture app)
        {
            App = app;
        }

        /// <summary>
        /// A crash goes to the fatal log (Logs/crash.json, set up when storage was allowed at the
        /// splash); loading and sending the stored logs posts it and deletes the file.
        /// </summary>
        [Fact]
        public void StoredCrashIsPostedAndThenDeleted()
        {
            ClientCrashManager crashes = App.Resolve<ClientCrashManager>();
            PlatformStorage storage = App.Resolve<PlatformStorage>();
            string message = "Test çökmesi " + Guid.NewGuid();

            crashes.Add(message, "at Drasatix.Mobil.Tests");
            Assert.True(storage.FileExists("Logs/crash.json"));
            crashes.Load();
            crashes.SendCrashes();

            AppFixture.WaitUntil(() => ServerProgram.CrashLogs.Any(c => c.Message == message), "the server got the crash");
            var posted = ServerProgram.CrashLogs.Single(c => c.Message == message);
            Assert.Equal("at Drasatix.Mobil.Tests", posted.StackTrace);
            Assert.False(string.IsNullOrEmpty(posted.Model));
            Assert.True(DateTimeOffset.Now - posted.CrashDate < TimeSpan.FromMinutes(1));
            AppFixture.WaitUntil(() => !storage.FileExists("Logs/crash.json"), "the sent crash file is deleted");
        }
    }
}
