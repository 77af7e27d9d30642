// Stand-in for the Facebook SDK for Unity: the access token and the result interfaces its callbacks receive.
using System;
using System.Collections.Generic;

namespace Facebook.Unity {
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public class AccessToken {
        public AccessToken(string tokenString, string userId, DateTime expirationTime, IEnumerable<string> permissions, DateTime? lastRefresh) {
            TokenString = tokenString;
            UserId = userId;
            ExpirationTime = expirationTime;
            Permissions = permissions;
            LastRefresh = lastRefresh;
        }

        public static AccessToken CurrentAccessToken { get; set; }

        public string TokenString { get; private set; }
        public string UserId { get; private set; }
        public DateTime ExpirationTime { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }
        public DateTime? LastRefresh { get; private set; }

        public override string ToString() {
            return "{UserId: " + UserId + ", ExpirationTime: " + ExpirationTime + ", Permissions: " + string.Join(",", Permissions) + "}";
        }
    }

    public interface IResult {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { }
    public interface IShareResult : IResult { }
    public interface IAppRequestResult : IResult { }
    public interface IAppInviteResult : IResult { }

    public interface IAppLinkResult : IResult {
        string TargetUrl { get; }
        string Ref { get; }
    }

    public interface IPayResult : IResult {
        long ErrorCode { get; }
    }

    public interface IAccessTokenRefreshResult : IResult {
        AccessToken AccessToken { get; }
    }

    // One result class answers every kind of call; unset members stay empty.
    internal class Result : ILoginResult, IGraphResult, IShareResult, IAppRequestResult, IAppInviteResult, IAppLinkResult, IPayResult, IAccessTokenRefreshResult {
        public string Error { get; set; }
        public string RawResult { get; set; } = string.Empty;
        public bool Cancelled { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
        public string TargetUrl { get; set; }
        public string Ref { get; set; }
        public long ErrorCode { get; set; }
        public AccessToken AccessToken { get; set; }

        public override string ToString() {
            return "{Error: " + Error + ", Cancelled: " + Cancelled + ", RawResult: " + RawResult + "}";
        }
    }

    public static class Utilities {
        public static bool TryGetValue<T>(this IDictionary<string, object> dictionary, string key, out T value) {
            if (dictionary != null && dictionary.TryGetValue(key, out object found) && found is T typed) {
                value = typed;
                return true;
            }
            value = default(T);
            return false;
        }
    }
}
