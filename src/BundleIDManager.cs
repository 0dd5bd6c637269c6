/*
 * Describes the settings a build package needs, such as product name, iOS bundle identifier,
 * provisioning profiles and signing certificate, and hands out the configuration to use for a
 * build.
 */
using UnityEngine;

public abstract class BasePackageConfig
{
    public virtual string ProductName { get; set; }
    public virtual string iOSBundleIdentifier { get; set; }
    public virtual string iOSProvisionDev { get; set; }
    public virtual string iOSProvisionAppstore { get; set; }
    public virtual string iOSProvisionAdhoc { get; set; }

    public virtual string DistributionCertification { get; set; }
    public virtual string CertificationId { get; set; }
    public virtual string KeychainPlistReleasePath { get; set; }

    /// <summary>
    /// Get-only, so each concrete config fixes its channel by overriding this; the base returns the
    /// enum's default value.
    /// </summary>
    public virtual ChannelType ChannelType { get; }
}

public class PackageConfigManager : SimpleSingleton<PackageConfigManager>
{
    private NormalPackageConfig _normalConfig;

    public BasePackageConfig CurPackageConfig
    {
            get
            {
                BasePackageConfig generalConfig = null;

                // Falls back to a new NormalPackageConfig whenever _normalConfig is null, and the
                // result is not stored back. GetiOSBuildConfig uses the same fallback, so both
                // give equivalent configurations.
                generalConfig = _normalConfig ?? new NormalPackageConfig();

                return generalConfig;
            }
    }

    public BasePackageConfig GetiOSBuildConfig()
        {
            BasePackageConfig generalConfig = _normalConfig ?? new NormalPackageConfig();
            return generalConfig;
        }
}
