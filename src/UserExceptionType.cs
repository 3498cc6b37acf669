namespace Welririx.Core.BatchProcessing
{
    /// <summary>
    /// The kind of a user exception code: system (common, calculated) or user-defined (custom).
    /// </summary>
    public enum UserExceptionType
    {
        SysGeneratedException = 1,
        UsrDefinedException = 2,
        Calculated = 1,
        Custom = 2
    }
}
