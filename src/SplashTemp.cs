/*
 * Polls InitHelper every frame until start-up reports finished, then acts once, guarded by
 * hasDone. On success it waits delay seconds before opening the login page and starting login; on
 * failure it pops in the InitFailed dialog. A LoginEndEvent listener, added in Start and removed
 * in OnDestroy, loads LoginScene when login ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Garvora.Athena;
using DG.Tweening;

public class SplashTemp : MonoBehaviour
{
    [SerializeField]
    float delay = 0.5f;

    public GameObject InitFailed;

    bool hasDone = false;

    void LoginEndResult(LoginHelper.LoginEndEvent evt)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("LoginScene");
    }

    void Start()
    {
        PelviRio.CitrusEventManager.instance.AddListener<LoginHelper.LoginEndEvent>(LoginEndResult);
    }

    void Update()
    {
        if (InitHelper.isInited)
        {
            if (InitHelper.isInitedSuccess && !hasDone)
            {
                hasDone = true;
                PelviRio.UnityTimer.Start(null, delay, () =>
                {
                    LoginHelper.OpenLoginPage();
                    LoginHelper.Login();
                });
            }
            else if (!InitHelper.isInitedSuccess && !hasDone)
            {
                hasDone = true;
                ShowInitFailedDialog();
            }
        }
    }

    private void ShowInitFailedDialog()
    {
        InitFailed.SetActive(true);
        // Starting from 1% scale lets the 0.25-second DOScale tween grow the dialog to full size.
        InitFailed.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

        InitFailed.transform.DOScale(1, 0.25f);
    }

    public void InitFailedCallback()
    {
        Application.Quit();
    }

    void OnDestroy()
    {
        PelviRio.CitrusEventManager.instance.RemoveListener<LoginHelper.LoginEndEvent>(LoginEndResult);
    }
}
