using UnityEngine;

public class TestQuit : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        
    }
	
    // Update is called once per frame
    void Update ()
    {
		
    }

    public void QuitApplication()
    {
        Application.Quit();
    }
}
