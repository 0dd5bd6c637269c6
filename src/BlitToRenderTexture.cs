/*
 * Pushes three shadow settings from the switch configuration into global shader floats. It then
 * makes the camera draw with the Custom/ShadowOffset replacement shader and copies each rendered
 * frame into myTex.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class BlitToRenderTexture : MonoBehaviour
{
	public RenderTexture myTex;
	
	void Awake()
	{
	}

    void Start()
    {
        SwitchConfiguration config = RuntimeSingleton<SwitchConfiguration>.Instance;
        Shader.SetGlobalFloat("_ShadowBaseZ",config.ShadowBaseZ);
        Shader.SetGlobalFloat("_ShadowOffsetXRate", config.ShadowOffsetXRate);
        Shader.SetGlobalFloat("_ShadowOffsetYRate", config.ShadowOffsetYRate);

        var camera = this.GetComponent<Camera>();
        camera.SetReplacementShader(Shader.Find("Custom/ShadowOffset"),null);
    }
	
	//Post处理相关
	void OnRenderImage(RenderTexture src, RenderTexture dest) 
	{
		Graphics.Blit(src, myTex);
	}
}
