/*
 * Pairs a result of any type with an optional ErrorResult. ErrorResult carries a message, details,
 * a severity and an abort flag, filled in through chained constructors.
 */
namespace LiftServicesDB.Util
{
    using System;

    [Serializable]
    public class MethodListResult<T1>
    {
        public MethodListResult()
        {
        }

        public MethodListResult(T1 oResult)
        {
            this.Result = oResult;
        }

        /// <summary>
        /// Chains to the one-argument constructor, so Result is set before Error.
        /// </summary>
        public MethodListResult(T1 oResult, ErrorResult oError)
            : this(oResult)
        {
            this.Error = oError;
        }

        public T1 Result { get; set; }
        public ErrorResult Error { get; set; }
    }

    #region ErrorResult

    [Serializable]
    public class ErrorResult
    {
        public ErrorResult()
        {
        }

        public ErrorResult(String strMessage)
            : this()
        {
            this.Message = strMessage;
        }

        /// <summary>
        /// Serverity keeps its enum default of zero unless one of the severity overloads is used.
        /// </summary>
        public ErrorResult(String strMessage, Serverity oSeverity)
            : this(strMessage)
        {
            this.Serverity = oSeverity;
        }

        public ErrorResult(String strMessage, String strDetails)
            : this(strMessage)
        {
            this.Details = strDetails;
        }

        /// <summary>
        /// Chains through the severity constructor, which in turn sets Message first. Details is
        /// therefore set last.
        /// </summary>
        public ErrorResult(String strMessage, String strDetails, Serverity oSeverity)
            : this(strMessage, oSeverity)
        {
            this.Details = strDetails;
        }

        public String Message { get; set; }
        public String Details { get; set; }
        public Serverity Serverity { get; set; }
        /// <summary>
        /// No constructor sets this flag, so it stays false unless assigned.
        /// </summary>
        public bool IsActionAborted { get; set; }
    }

    #endregion
}
