// Stand-in for the Facebook SDK types (namespace Facebook.Unity) that the project's own HTML5 stub
// (001_Assets/src/FacebookHTML5/FBStubClasses.cs: FB, GraphResult, ShareResult, AppRequestResult, AccessToken)
// implements and takes but does not declare. Only the members that stub and FBEngine use.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public enum HttpMethod { GET, POST }

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface IGraphResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    public interface IAppRequestResult : IResult
    {
        string RequestID { get; }
        IEnumerable<string> To { get; }
    }
}
