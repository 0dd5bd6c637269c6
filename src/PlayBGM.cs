/*
 * Starts the BGM named in the inspector once, when the component starts.
 */
using UnityEngine;

public class PlayBGM : MonoBehaviour
{
    public string bgm;
    void Start()
    {
        AudioManager.Instance.PlayBgm(bgm);
    }

    void Update() 
    {
        
    }
}
