namespace Facebook.Unity.Mobile
{
  using System;
  using System.Collections.Generic;
  using Facebook.Unity;

  interface IMobileFacebook : Facebook.Unity.IFacebook
  {
    /// <summary>
    /// Adds share-dialog mode, app invites and deferred app links to the common interface.
    /// </summary>
    Facebook.Unity.ShareDialogMode ShareDialogMode { get; set; }

    void AppInvite(System.Uri appLinkUrl, System.Uri previewImageUrl, Facebook.Unity.FacebookDelegate<Facebook.Unity.IAppInviteResult> callback);

    void FetchDeferredAppLink(Facebook.Unity.FacebookDelegate<Facebook.Unity.IAppLinkResult> callback);
  }

  // The Mobile Callback Handler
  interface IMobileFacebookCallbackHandler :
    Facebook.Unity.IFacebookCallbackHandler
  {
    void OnAppInviteComplete(string message);

    void OnFetchDeferredAppLinkComplete(string message);
  }
}

namespace Facebook.Unity.Mobile.Android
{
  using System;
  using System.Collections.Generic;
  using Facebook.Unity;

  interface IAndroidJavaClass
  {
    /// <summary>
    /// The generic overload returns the static call's result; the other only invokes it with
    /// arguments.
    /// </summary>
    T CallStatic<T>(string methodName);

    void CallStatic(string methodName, params object[] args);
  }
}

namespace Facebook.Unity
{
  using System;
  using System.Collections.Generic;
  using UnityEngine;

  /// <summary>
  /// Restricting T to IResult lets every handler read Error, Cancelled and the raw result.
  /// </summary>
  public delegate void FacebookDelegate<T>(T result) where T : IResult;
  public delegate void HideUnityDelegate(bool isUnityShown);
  public enum HttpMethod { GET, POST, DELETE }

  // Results can take 3 forms
  // 1. Just IResult which is a basic result with no access to the raw data
  // 2. IGraphResult which is a graph result with access to the raw data and some properties pulled out
  // 3. A dialog specific result specifying it's responses such as IScoreResult
  public interface IAppLinkResult : IResult
  {
    string Url { get; }

    string TargetUrl { get; }

    string Ref { get; }

    /// <summary>
    /// Extras carries any other app-link data as string keys with object values.
    /// </summary>
    IDictionary<string, object> Extras { get; }
  }

  public interface IAppRequestResult : IResult
  {
    string RequestID { get; }

    IEnumerable<string> To { get; }
  }

  public interface IGraphResult : IResult
  {
    IList<object> ResultList { get; }

    Texture2D Texture { get; }
  }

  public interface IGroupCreateResult : IResult
  {
    string GroupId { get; }
  }

  interface IInternalResult : IResult
  {
    string CallbackId { get; }
  }

  public interface ILoginResult : IResult
  {
    AccessToken AccessToken { get; }
  }

  /// <summary>
  /// Base of every result type. Specific results add fields on top of Error, Cancelled, RawResult
  /// and ResultDictionary.
  /// </summary>
  public interface IResult
  {
    string Error { get; }

    IDictionary<string, System.Object> ResultDictionary { get; }

    string RawResult { get; }

    bool Cancelled { get; }
  }

  public interface IShareResult : IResult
  {
    string PostId { get; }
  }

  /// <summary>
  /// Callback invoked from the <see cref="FB"/> <see cref="FB.Init(InitDelegate,HideUnityDelegate,string)"/> method.
  /// </summary>
  public delegate void InitDelegate();

  /// <summary>
  /// The SEND, ASKFOR and TURN action types, as used by the SDK's request calls.
  /// </summary>
  public enum OGActionType
  {
    SEND,
    ASKFOR,
    TURN
  }

  public enum ShareDialogMode
  {
    AUTOMATIC,
    NATIVE,
    WEB,
    FEED
  }
}
