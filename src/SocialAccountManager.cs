/*
 * Creates and caches the Facebook account object, and builds server account keys by putting a
 * per-network tag in front of a social user id.
 */
using UnityEngine;
using XLua;

[LuaCallCSharp]
public class SocialAccountManager : SimpleSingleton<SocialAccountManager>
{
    private ISocialAccount _facebookAccount;

    public static SocialAccountManager Instance
    {
        get { return SimpleSingleton<SocialAccountManager>.Instance; }
    }

    public ISocialAccount GetFacebookSocialAccount()
    {
        // Created lazily once and then reused, so all callers share the same pending callback
        // state.
        if (_facebookAccount == null)
        {
            _facebookAccount = new FacebookAccount();
        }

        return _facebookAccount;
    }

    public string GetSocialAccount(SocialAccountType type, string id)
    {
        string prefix = GetPrefix(type);
        return prefix + id;
    }

    public string GetPrefix(SocialAccountType type)
    {
        string prefix = string.Empty;
        // Only Facebook has a prefix; any other type yields an empty prefix, and GetSocialAccount
        // returns the id unchanged.
        switch (type)
        {
            case SocialAccountType.Facebook:
                {
                    prefix = "fb_";
                    break;
                }
        }
        return prefix;
    }
}
