/*
 * Keeps a single BackBehaviour alive across scene loads. While the static response flag is set,
 * releasing Escape clears the flag and reloads build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackBehaviour : MonoBehaviour
{
    static bool created = false;

    public static bool response = false;

    void Start()
    {
        Debug.Log("BackBehaviour Start");
        // Later copies, such as the one created when scene 0 reloads, are deactivated rather than
        // destroyed, so only the first instance keeps running.
        if (created)
        {
            Debug.Log("BackBehaviour Destroy Self");
            this.gameObject.SetActive(false);
        }
        else
        {
            Debug.Log("BackBehaviour DontDestroyOnLoad Self");
            DontDestroyOnLoad(this);
        }
        created = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (response)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                // The flag is cleared first, so one key release gives one reload until the flag is
                // set again.
                response = false;
                SceneManager.LoadScene(0);
            }
        }
    }
}
