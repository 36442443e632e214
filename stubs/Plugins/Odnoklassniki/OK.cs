// Stand-in for the Odnoklassniki (OK.ru) Unity SDK (namespace Odnoklassniki), only the members the game calls
// (SocialManager). There is no OK.ru session in this build: the user is never logged in, Auth answers false,
// API calls and the publish dialog answer with an error response, and user look-ups find nobody.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Odnoklassniki
{
    public delegate void OKRequestCallback(HTTP.Response response);

    public static class HTTP
    {
        public enum Method { GET }

        public class Response
        {
            public Dictionary<string, object> Object;
            public ArrayList Array;
            public string Error;
        }
    }

    public class OKUserInfo
    {
        public string uid;
        public string name;
        public string firstName;
        public string lastName;
        public string pic128x128;

        public static class Field
        {
            public const string uid = "uid";
            public const string name = "name";
            public const string first_name = "first_name";
            public const string last_name = "last_name";
            public const string pic128x128 = "pic128x128";
        }
    }

    public class OKMedia
    {
        readonly object content;

        OKMedia(object content)
        {
            this.content = content;
        }

        public static OKMedia Text(string text) { return new OKMedia(text); }

        public static OKMedia Photo(Texture2D photo) { return new OKMedia(photo); }
    }

    public static class OKWidgets
    {
        public static Canvas canvas;
    }

    public static class OK
    {
        const string NotLoggedIn = "not logged in to OK.ru";

        public static bool IsLoggedIn { get { return false; } }

        public static void Auth(Action<bool> callback)
        {
            if (callback != null) callback(false);
        }

        /// <summary>
        /// This does nothing here, whereas the SDK's Logout ends the OK.ru session. In this stub
        /// there is no session to end.
        /// </summary>
        public static void Logout()
        {
        }

        public static void API(string method, HTTP.Method httpMethod, OKRequestCallback callback, bool useSession)
        {
            API(method, httpMethod, null, callback, useSession);
        }

        public static void API(string method, HTTP.Method httpMethod, Dictionary<string, string> args, OKRequestCallback callback, bool useSession)
        {
            if (callback != null) callback(ErrorResponse());
        }

        public static void GetCurrentUser(Action<OKUserInfo> callback, string[] fields)
        {
            if (callback != null) callback(null);
        }

        public static void GetAppUsers(Action<string[]> callback)
        {
            if (callback != null) callback(new string[0]);
        }

        public static void GetInfo(Action<OKUserInfo[]> callback, string[] uids, string[] fields, bool useSession)
        {
            if (callback != null) callback(new OKUserInfo[0]);
        }

        public static void OpenPublishDialog(OKRequestCallback callback, List<OKMedia> media)
        {
            if (callback != null) callback(ErrorResponse());
        }

        static HTTP.Response ErrorResponse()
        {
            return new HTTP.Response
            {
                Error = NotLoggedIn,
                Object = new Dictionary<string, object> { { "error_code", 102 }, { "error_msg", NotLoggedIn } },
            };
        }
    }
}
