using SecurityAction = System.Security.Permissions.SecurityAction;


namespace galvotor.Library.Attributes.Security
{
    public enum SecurityActionEnum
    {
        /// <summary>
        /// Each member takes the numeric value of the matching
        /// System.Security.Permissions.SecurityAction, so a cast between the two enums keeps its
        /// meaning in both directions.
        /// </summary>
        Demand = (int)SecurityAction.Demand,
        Assert = (int)SecurityAction.Assert,
        Deny = (int)SecurityAction.Deny,
        PermitOnly = (int)SecurityAction.PermitOnly,
        LinkDemand = (int)SecurityAction.LinkDemand,
        InheritanceDemand = (int)SecurityAction.InheritanceDemand,
        /// <summary>
        /// The Request members map to assembly-level actions, while the ones above them apply to
        /// types and methods.
        /// </summary>
        RequestMinimum = (int)SecurityAction.RequestMinimum,
        RequestOptional = (int)SecurityAction.RequestOptional,
        RequestRefuse = (int)SecurityAction.RequestRefuse,
    }
}
