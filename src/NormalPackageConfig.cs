/// <summary>
/// Supplies fixed iOS packaging values to the base package config: the display name, bundle
/// identifier, provisioning profile names for development, App Store and ad hoc builds, the signing
/// certificate and team id, the keychain access-group plist path, and the iOS channel type.
/// </summary>
public class NormalPackageConfig : BasePackageConfig {
	public NormalPackageConfig() : base() { }
	
	public override string ProductName { get { return "Ya Home"; } }


	public override string iOSBundleIdentifier { get { return "cn.valvilia.njord.yahome"; } }
	
	public override string iOSProvisionDev { get { return "GarvoraNjordHome_dev"; } }
	public override string iOSProvisionAppstore { get { return "GarvoraNjordHome_as"; } }	
	public override string iOSProvisionAdhoc { get { return "GarvoraNjordHome_ah"; } }
	

	public override string DistributionCertification { get { return "iPhone Distribution: Alex Sample (YOUR_TEAM_ID)"; } }
	public override string CertificationId { get { return "YOUR_TEAM_ID"; } }

	public override string KeychainPlistReleasePath { get { return "/../Assets/Plugins/iOS/KeychainAccessGroups.plist";}}

	public override ChannelType ChannelType {
		get { return ChannelType.iOS; }
	}
}
