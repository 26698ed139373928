/*
 * Describes one authorization entry attached to an order row, naming an action function, its icon,
 * its pool and its parameters.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;

namespace DrasatixAndroid.Model
{
    public class ListUserAuthorization
    {
        public int Id { get; set; }
        public string RunFunctionName { get; set; }
        public string IconName { get; set; }
        public string PoolAuthorizationName { get; set; }
        public int AuthorizationId { get; set; }
        public string FunctionParameters { get; set; }
        public string DefaultParameters { get; set; }
        public int DisplayFlags { get; set; }
        /// <summary>
        /// Newtonsoft.Json neither reads nor writes this property, so it is never filled from JSON
        /// and can only be set in code.
        /// </summary>
        [JsonIgnore]
        public string PerformAction { get; set; }
    }
    }
