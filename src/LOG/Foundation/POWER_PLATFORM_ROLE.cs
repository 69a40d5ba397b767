namespace PRIRETIA.ACE.LOG.Foundation
{
    /// <summary>
    /// The system role for power management, as PowerAPIs.PowerDeterminePlatformRole returns it.
    /// </summary>
    public enum POWER_PLATFORM_ROLE
    {
        PlatformRoleUnspecified = 0,
        PlatformRoleDesktop,
        PlatformRoleMobile,
        PlatformRoleWorkstation,
        PlatformRoleEnterpriseServer,
        PlatformRoleSOHOServer,
        PlatformRoleAppliancePC,
        PlatformRolePerformanceServer,
        PlatformRoleSlate,
        PlatformRoleMaximum,
    }
}
