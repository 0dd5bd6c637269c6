/*
 * Switches to the build-index scene stored in sceneIndex when SwitchScene runs, setting
 * BackBehaviour.response to true first.
 */
using UnityEngine;

public class SceneSwitchBehaviour : MonoBehaviour {
    public int sceneIndex = 0;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SwitchScene()
    {
        BackBehaviour.response = true;
        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneIndex);
    }
}
