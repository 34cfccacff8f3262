// Stand-in for the store billing plugin (Result of its calls), written from what src/ calls: not
// the real plugin.
namespace Garlania
{
    /// <summary>
    /// Outcome of a store call: code 0 is success, a negative code a failure.
    /// </summary>
    public class Result
    {
        public int code;
        public string message;

        public Result(int code, string message)
        {
            this.code = code;
            this.message = message;
        }

        public bool IsSuccess()
        {
            return code == 0;
        }

        public string toString()
        {
            return string.Format("{0} ({1})", message, code);
        }
    }
}
