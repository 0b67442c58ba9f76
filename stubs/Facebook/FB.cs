// Stand-in for the Facebook Unity SDK, a sign-in service that is not rebuilt and that no registry here serves.
// It signs in as its own user (UserId and UserName, which a run or test can set), answers the two queries
// the game makes, and answers Feed and AppRequest as a user who accepted, or who cancelled when Cancels is set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Facebook
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate(FBResult result);

    public enum HttpMethod { GET, POST, DELETE }

    public class FBResult
    {
        public string Text;
        public string Error;

        public FBResult(string text, string error)
        {
            Text = text;
            Error = error;
        }
    }

    public static class FB
    {
        public static bool IsLoggedIn;
        public static string UserId = "10001";
        public static string UserName = "Facebook Player";
        public static bool Cancels;

        private static int posts;

        public static void Init(InitDelegate onInitComplete)
        {
            onInitComplete();
        }

        public static void Login(string scope, FacebookDelegate callback)
        {
            IsLoggedIn = true;
            callback(result("user_id", UserId));
        }

        // "me?fields=name", and the picture query (USER/picture?...), whose image is a blank placeholder.
        public static void API(string query, HttpMethod method, FacebookDelegate callback)
        {
            if (!IsLoggedIn || method != HttpMethod.GET)
            {
                callback(new FBResult(null, "Not allowed"));
            }
            else if (query == "me?fields=name")
            {
                callback(result("name", UserName));
            }
            else if (query.Contains("/picture?"))
            {
                string url = new Uri(Path.Combine(AppContext.BaseDirectory, "blank.png")).AbsoluteUri;
                callback(result("data", new Dictionary<string, string> { { "url", url } }));
            }
            else
            {
                callback(new FBResult(null, "Unknown query: " + query));
            }
        }

        public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription,
            string picture, string mediaSource, string actionName, string actionLink, string reference,
            Dictionary<string, string[]> properties, FacebookDelegate callback)
        {
            callback(Cancels ? result("cancelled", true) : result("id", UserId + "_" + ++posts));
        }

        public static void AppRequest(string message, string[] to, string filters, string[] excludeIds,
            int? maxRecipients, string data, string title, FacebookDelegate callback)
        {
            callback(Cancels ? result("cancelled", true) : result("request", (++posts).ToString()));
        }

        private static FBResult result(string key, object value)
        {
            return new FBResult(JsonSerializer.Serialize(new Dictionary<string, object> { { key, value } }), null);
        }
    }
}
