/*
 * Deployment environments, with zero as the unknown default; marked serializable.
 */
using System;

namespace galvotor.Library.OffSiteEnvironment
{
    [Serializable]
    public enum EnvironmentEnum
    {
        Unkown = 0,
        Local,
        Test,
        Production,
        Development,
        Core,
        Unstable,
        Publish,
        UnitTest
    }
}
