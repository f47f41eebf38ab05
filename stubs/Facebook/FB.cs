// Stand-in for the Facebook SDK for Unity: init, app activation and link sharing, printed; SDK types as plain declarations.
using System;

namespace Facebook.Unity
{
	public interface IFacebook { }
	public interface IFacebookCallbackHandler { }
	public interface IAppInviteResult : IResult { }
	public class AccessToken { }

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		public static void ActivateApp() { Console.WriteLine("Facebook ActivateApp"); }

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
		{
			Console.WriteLine("Facebook ShareLink: " + contentURL + " | " + contentTitle + " | " + contentDescription);
		}
	}
}
