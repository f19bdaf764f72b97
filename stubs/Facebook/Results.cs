// Stands in for the Facebook SDK's result types handed to FB callbacks.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        bool Cancelled { get; }
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IAppRequestResult : IResult
    {
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; private set; }

        internal AccessToken(string userId)
        {
            UserId = userId;
        }
    }

    /// <summary>One result class serves every callback kind; the answer is built as JSON and read back as ResultDictionary.</summary>
    internal class Result : IGraphResult, ILoginResult, IAppRequestResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public Texture2D Texture { get; set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }

        internal Result(object answer)
        {
            ResultDictionary = Facebook.MiniJSON.Json.Deserialize(Facebook.MiniJSON.Json.Serialize(answer)) as Dictionary<string, object>;
        }
    }
}
