/*
 * Portal environments take 0 to 3 and Omega ones 10 to 13, from Core through Prod.
 */
namespace galvotor.Library.Environments
{
    public enum EnvironmentAndBranchEnum
    {
        PortalCore = 0,
        PortalDev,
        PortalTest,
        PortalProd,
        OmegaCore = 10,
        OmegaDev,
        OmegaTest,
        OmegaProd
    }
}
