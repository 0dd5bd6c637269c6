/*
 * Button handler that fetches the Facebook social account and starts its login, passing null.
 */
using UnityEngine;
using UnityEngine.UI;

public class FbTest : MonoBehaviour
{
    public Text LabelText;
    public void ClickButton() {
        var fb = SocialAccountManager.Instance.GetFacebookSocialAccount();
        fb.Login(null);
    }
}
