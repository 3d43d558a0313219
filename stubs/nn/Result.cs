// Stand-in for the console SDK's nn.Result: plain working code, not the vendor's.
using System;

namespace nn
{
    public struct Result
    {
        // 0 is success; any other value is a failure code.
        internal readonly int code;

        internal Result(int code)
        {
            this.code = code;
        }

        public bool IsSuccess()
        {
            return code == 0;
        }

        public void abortUnlessSuccess()
        {
            if (code != 0)
                throw new InvalidOperationException("nn.Result failure " + code);
        }
    }

    // A failure kind: Includes tells whether a result is of this kind.
    public class ErrorRange
    {
        readonly int code;

        internal ErrorRange(int code)
        {
            this.code = code;
        }

        public bool Includes(Result result)
        {
            return result.code == code;
        }

        internal Result ToResult()
        {
            return new Result(code);
        }
    }
}
