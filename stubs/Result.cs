// Stand-in for the Welririx framework: the result of an operation, with the worst severity met.
namespace Welririx.Core
{
    using System;

    /// <summary>
    /// Severity levels of a result, mildest first.
    /// </summary>
    public enum ResultSeverity
    {
        Success = 0,
        NoDataFound = 1,
        Error = 2,
        Severe = 3,
        FatalError = 4
    }

    /// <summary>
    /// Outcome of an operation; adding results keeps the worst severity with its code and message.
    /// </summary>
    public class Result
    {
        #region Constructors
        private Result()
        {
            Severity = ResultSeverity.Success;
            Message = string.Empty;
        }

        public Result(object p_Source, long p_Code, ResultSeverity p_Severity, string p_Message)
            : this(p_Source, p_Code, p_Severity, p_Message, null)
        {
        }

        public Result(object p_Source, long p_Code, ResultSeverity p_Severity, string p_Message, Exception p_Exception)
        {
            Source = p_Source;
            Code = p_Code;
            Severity = p_Severity;
            Message = p_Message;
            Exception = p_Exception;
        }
        #endregion

        #region Properties
        /// <summary>
        /// A new successful result each time.
        /// </summary>
        public static Result Success { get { return new Result(); } }

        public object Source { get; private set; }
        public long Code { get; private set; }
        public ResultSeverity Severity { get; private set; }
        public string Message { get; private set; }
        public Exception Exception { get; private set; }

        /// <summary>
        /// True while the worst severity is below Error.
        /// </summary>
        public bool IsSuccess { get { return Severity < ResultSeverity.Error; } }

        public bool IsNoDataFound { get { return Severity == ResultSeverity.NoDataFound; } }
        #endregion

        /// <summary>
        /// Keeps the worse of the two results; on equal severity the first stays.
        /// </summary>
        public static Result operator +(Result p_Left, Result p_Right)
        {
            if (p_Left == null)
            {
                return p_Right;
            }
            if (p_Right == null || p_Right.Severity <= p_Left.Severity)
            {
                return p_Left;
            }
            return p_Right;
        }
    }
}
