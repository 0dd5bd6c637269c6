/// <summary>
/// Holds one member, Facebook, with the implicit value 0.
/// </summary>
public enum SocialAccountType
{
    Facebook,
}
