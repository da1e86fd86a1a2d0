// Stand-in for the Facebook SDK for Unity (Facebook.Unity), a sign-in and sharing service that
// cannot be had here: FB.Init marks it initialised and calls back; nobody is ever logged in, and
// log-in and sharing call back with a result whose Error says that sign-in is not available.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult { }
    public interface IShareResult : IResult { }

    class Refused : ILoginResult, IShareResult
    {
        public string Error => "Sign-in is not available here (stand-in)";
        public bool Cancelled => false;
        public string RawResult => "";
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => false;

        internal static void Reset() => IsInitialized = false;

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
            => callback?.Invoke(new Refused());

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
            => callback?.Invoke(new Refused());

        public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "", string linkDescription = "", Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
            => callback?.Invoke(new Refused());
    }
}
