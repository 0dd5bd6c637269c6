/*
 * Plays a flipbook from a sprite-sheet texture on a quad the component builds for itself,
 * optionally turning it toward the game camera, growing it and fading an added Light. Awake sets
 * effectEnd and hides the renderer, so nothing shows until Restart stamps the start time and
 * resets scale, light and roll. Update then picks the atlas tile from elapsed time each frame.
 * When a one-shot run ends, Update hides the quad and may destroy the object once sound and light
 * are done.
 */
using UnityEngine;
using Garvora.Construct;

public class HTSpriteSheet : MonoBehaviour
{
	#region Variables
	/// <summary>
	/// Scale restored by Restart at the start of each run; speedGrowing then adds to it every
	/// frame.
	/// </summary>
	public Vector3 size = new Vector3(1f,1f,1f);
	public Material spriteSheetMaterial;
	/// <summary>
	/// spriteCount frames are read from a grid of uvAnimationTileX columns by uvAnimationTileY
	/// rows, left to right starting at the top row.
	/// </summary>
	public int spriteCount;
	public int uvAnimationTileX;
	public int uvAnimationTileY;
	public int framesPerSecond;
	public float speedGrowing;
	public bool randomRotation;
	public bool isDestroyOnEnd;
	public bool isOneShot = true;
    public CameraFacingMode billboarding;
	
	public bool addLightEffect;
	public float lightRange;
	public Color lightColor;
	public float lightFadeSpeed = 1f;
	
	Material mat;
	Mesh mesh;
	MeshRenderer meshRender;
	AudioSource soundEffect;


	float startTime;
    Camera mainCam;
    
	bool effectEnd;
	/// <summary>
	/// Roll applied after billboarding: a random value in −180..180 when randomRotation is set,
	/// otherwise 0.
	/// </summary>
	float randomZAngle = 0f;
	/// <summary>
	/// Intensity captured right after the light is added; Restart restores it before each fade.
	/// </summary>
	float lightIntensity;
	#endregion
	
	#region Mono
	void Awake () 
	{	
		effectEnd = true;
		CreateParticle();
		mainCam = ConstructManager.Instance.GameCamera;
		soundEffect = GetComponent("AudioSource") as AudioSource;
		
		if (addLightEffect) 
		{
			gameObject.AddComponent<Light>();
			gameObject.GetComponent<Light>().color = lightColor;
			gameObject.GetComponent<Light>().range= lightRange;
			lightIntensity = gameObject.GetComponent<Light>().intensity;
		}
        GetComponent<Renderer>().enabled = false;
	}
	void Start ()
	{
		
	}
	void Update () 
	{
        // A finished one-shot that is not meant to be destroyed does no work until Restart.
        if (effectEnd && isOneShot && !isDestroyOnEnd)
        {
            return;
        }
		bool destroyObject = false;
        
		Camera_BillboardingMode();
		// Elapsed frames as a fraction, so 0.2 s at 30 fps gives 6; a one-shot keeps drawing while
		// this is at most spriteCount, and a looping effect wraps it with the modulo.
		float timeInFrames = (Time.time - startTime) * framesPerSecond;
        //每个颗帧图播放一次
        //没看完
        if ((timeInFrames <= spriteCount || !isOneShot) && !effectEnd)
        {
            timeInFrames %= spriteCount;
            if (timeInFrames == spriteCount)
            {
                startTime = Time.time;
                timeInFrames = 0;
            }
            Vector2 size = new Vector2
                (
                    1.0f / uvAnimationTileX,
                    1.0f / uvAnimationTileY
                );
            // With a 4 by 4 grid and 6 frames elapsed, the column is 6 mod 4 = 2 and the row is
            // floor(6 / 4) = 1. With cells 0.25 wide and tall, the offset is (0.5, 1 − 0.25 − 0.25
            // = 0.5), because V runs upward while rows are counted from the top.
            float uIndex = Mathf.Floor(timeInFrames % uvAnimationTileX);
            float vIndex = Mathf.Floor(timeInFrames / uvAnimationTileX);

            Vector2 offset = new Vector2
                (
                    uIndex * size.x,
                    1.0f - size.y - vIndex * size.y
                );
            // Renderer.material gives this renderer its own material instance, so other objects
            // sharing the sprite sheet material are unaffected.
            GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
            GetComponent<Renderer>().material.SetTextureScale("_MainTex", size);
            transform.localScale += new Vector3(speedGrowing, speedGrowing, speedGrowing) * Time.deltaTime;

            GetComponent<Renderer>().enabled = true;
        }
        //已经演播完
        else
        {
            // Past the last frame the quad is hidden. With isDestroyOnEnd, the object is destroyed
            // only once any audio has stopped and, with the light effect, the intensity is no
            // longer above zero; until then this branch repeats every frame.
            GetComponent<Renderer>().enabled = false;
            effectEnd = true;
            if (isDestroyOnEnd)
            {
                destroyObject = true;
                if (soundEffect)
                {
                    if (soundEffect.isPlaying)
                    {
                        destroyObject = false;
                    }
                }
                if (addLightEffect)
                {
                    if (destroyObject && gameObject.GetComponent<Light>().intensity > 0)
                    {
                        destroyObject = false;
                    }
                }
                if (destroyObject)
                {
                    Destroy(gameObject);
                }
            }
        }
        // The light dims by lightFadeSpeed per second whether or not frames are still playing.
        if (addLightEffect)
        {
            if (lightFadeSpeed != 0)
                gameObject.GetComponent<Light>().intensity -= (lightFadeSpeed * Time.deltaTime);
        }

	}
	
	#endregion
	
	#region Functions
	public bool IsEffecting {
		get { return !effectEnd; }	
	}
	/// <summary>
	/// Builds a unit quad centred on the origin in the XY plane from two triangles, with UVs
	/// covering the whole texture, so the scale and offset set in Update select a single cell.
	/// </summary>
	void CreateParticle()
	{
		mesh = gameObject.AddComponent<MeshFilter>().mesh;
		meshRender = gameObject.AddComponent<MeshRenderer>();
		mesh.vertices = new Vector3[]{
			new Vector3(-0.5f,-0.5f,0f),
			new Vector3(-0.5f,0.5f,0f),
			new Vector3(0.5f,0.5f,0f),
			new Vector3(0.5f,-0.5f,0f)
		};
		mesh.triangles = new int[]{0,1,2,2,3,0};
		mesh.uv = new Vector2[]{
				new Vector2(0f,0f),
				new Vector2(0f,1f),
				new Vector2(1f,1f),
				new Vector2(1f,0f)
				};
		meshRender.castShadows = false;
		meshRender.receiveShadows = false;
		mesh.RecalculateNormals();
		
		gameObject.GetComponent<Renderer>().material = spriteSheetMaterial;
	}
    #region CameraFacing
    public enum CameraFacingMode
    {
        BillBoard = 0,  //about rotation
        Horizontal = 1, //about horizontal rotation
        Vertical = 2,   //about verticalrotation
        Never = 3,      //never face camera
    }
    /// <summary>
    /// BillBoard aims straight at the camera. Horizontal drops the x and z parts of the camera
    /// offset, so the target sits at the object's height and the object turns only about the
    /// vertical axis. Vertical drops y and z, so the target shares the object's x and it turns only
    /// about the x axis. Never skips LookAt. Every mode then replaces the z rotation with
    /// randomZAngle.
    /// </summary>
    void Camera_BillboardingMode()
    {
        Vector3 lookAt = mainCam.transform.position - transform.position;
        switch (billboarding)
        {
            case CameraFacingMode.BillBoard:
                transform.LookAt(mainCam.transform.position);
                break;
            case CameraFacingMode.Horizontal:
                lookAt.x = lookAt.z = 0f;
                transform.LookAt(mainCam.transform.position - lookAt);
                break;
            case CameraFacingMode.Vertical:
                lookAt.y = lookAt.z = 0f;
                transform.LookAt(mainCam.transform.position - lookAt);
                break;
        }
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, randomZAngle);
    }
    #endregion
	/// <summary>
	/// Can be run from the inspector context menu; a one-shot effect plays again from its first
	/// frame after this call.
	/// </summary>
	[ContextMenu("重启")]
	public void Restart()
	{
		effectEnd = false;
		startTime = Time.time;
		transform.localScale = size;
		if (addLightEffect)
		{
			gameObject.GetComponent<Light>().intensity = lightIntensity;
		}
		if (randomRotation) 
		{
			randomZAngle = Random.Range(-180f, 180f);
		} else
		{
			randomZAngle = 0;
		}
	}
	#endregion
}
