// Stand-in for the Facebook SDK: FBResult, the answer handed to a login callback (plain stand-in, not Facebook's code).
namespace Facebook
{
    public class FBResult
    {
        /// <summary>
        /// Only Error is kept here; the SDK's FBResult also carries Text.
        /// </summary>
        public string Error { get; private set; }

        public FBResult(string error)
        {
            Error = error;
        }
    }
}
