/*
 * Facebook.Unity types with the SDK's call signatures but no network access. FB reports not
 * initialized and not logged in, and Init runs its completion callback immediately. Each request
 * method calls its callback synchronously with a result whose Error is non-empty, so FBEngine's
 * handlers take their error branches. AccessToken supplies a fixed numeric user id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public class FB
	{
		/// <summary>
		/// Always false, so FBEngine's constructor goes through CallFBInit.
		/// </summary>
		public static bool IsInitialized{ get{ return false; } }

		public static bool IsLoggedIn{ get{ return false; } }

		public static void Init(Action onInitComplete = null, Action<bool> onHideUnity = null)
		{
			if (onInitComplete != null)
			{
				onInitComplete();
			}
		}

		public static void LogOut()	{}

		/// <summary>
		/// Ignores the path, method and form data; the callback runs before API returns.
		/// </summary>
		public static void API(string v, HttpMethod method, Action<IGraphResult> callback = null, WWWForm formData = null)
		{
			if (callback != null)
			{
				callback(new GraphResult());
			}
		}

		public static void LogInWithPublishPermissions(List<string> list, Action<IGraphResult> callback = null)
		{
			if (callback != null)
			{
				callback(new GraphResult());
			}
		}

		public static void LogInWithReadPermissions(List<string> list, Action<IGraphResult> callback = null)
		{
			if (callback != null)
			{
				callback(new GraphResult());
			}
		}

		public static void ShareLink (Uri uri, string linkName, string linkDescription, object p1, Action<IShareResult> callback = null)
		{
			if (callback != null)
			{
				callback(new ShareResult());
			}
		}

		public static void AppRequest (string message, string[] toIds, object p1, object p2, object p3, string v, string title, Action<IAppRequestResult> callback = null)
		{
			if (callback != null)
			{
				callback(new AppRequestResult());
			}
		}
	}

	public class GraphResult : IResult, IGraphResult
	{
		public string Error{ get{ return "NOT IMPLEMENTED"; } }

		public string RawResult{ get{ return string.Empty; } }

		public bool Cancelled{ get{ return false; } }
	}

	public class ShareResult : IResult, IShareResult
	{
		public string Error{ get{ return "NOT IMPLEMENTED"; } }

		public string RawResult{ get{ return string.Empty; } }

		public bool Cancelled{ get{ return false; } }

		public string PostId { get { return string.Empty; } }
	}

	public class AppRequestResult : IResult, IAppRequestResult
	{
		public string Error{ get{ return "NOT IMPLEMENTED"; } }

		public string RawResult{ get{ return string.Empty; } }

		public bool Cancelled{ get{ return false; } }

		public string RequestID { get { return string.Empty; } }

		/// <summary>
		/// Null, so sendNotification's success branch cannot match this result.
		/// </summary>
		public IEnumerable<string> To { get { return null; } }
	}

	public class AccessToken
	{
		public string UserId{ get; private set; }

		/// <summary>
		/// The internal setter means only code in this assembly can replace the current token.
		/// </summary>
		public static AccessToken CurrentAccessToken { get; internal set;}

		/// <summary>
		/// Sets CurrentAccessToken before its first use, with an id that long.Parse accepts in
		/// OnLogginIn.
		/// </summary>
		static AccessToken()
		{
			CurrentAccessToken = new AccessToken() { UserId = "1010101"};
		}
	}
}
