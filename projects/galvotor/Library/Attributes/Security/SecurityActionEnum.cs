/*
 * Mirrors nine members of System.Security.Permissions.SecurityAction, each set equal to its
 * counterpart, so casting between the two enums keeps the meaning.
 */
using SecurityAction = System.Security.Permissions.SecurityAction;


namespace galvotor.Library.Attributes.Security
{
    public enum SecurityActionEnum
    {
        Demand = SecurityAction.Demand,
        Assert = SecurityAction.Assert,
        Deny = SecurityAction.Deny,
        PermitOnly = SecurityAction.PermitOnly,
        LinkDemand = SecurityAction.LinkDemand,
        InheritanceDemand = SecurityAction.InheritanceDemand,
        RequestMinimum = SecurityAction.RequestMinimum,
        RequestOptional = SecurityAction.RequestOptional,
        RequestRefuse = SecurityAction.RequestRefuse,
    }
}
