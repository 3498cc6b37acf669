namespace Welririx.Core.BatchProcessing
{
    /// <summary>
    /// The batch process a user exception code belongs to.
    /// </summary>
    public enum UserExceptionProcessType
    {
        Computed = 0,
        LedgerActivity = 1,
        ApplicationProcessing = 2,
        InspectionRequest = 3,
        AssetActivity = 4,
        CreateBills = 5,
        Delinquent = 6,
        DirectDebit = 7,
        Payment = 8,
        Penalty = 9
    }
}
