namespace galvotor.Library.SynchronizationObjects.Enums
{
    /// <summary>
    /// What the scope id of a corporate-rating synchronisation names: with ContractSpecific it is
    /// the contract's id.
    /// </summary>
    public enum ScopeTypeEnum
    {
        ContractSpecific = 0
    }
}
