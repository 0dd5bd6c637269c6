/*
 * Draws a scrolling, half-transparent red and green checkerboard of 30-pixel squares into a
 * 300×300 texture shown by a RawImage, rewriting every pixel each frame and then uploading the
 * result.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
public class AllTest : MonoBehaviour
{
    public RawImage _raw;
    public RenderTexture _rt;
    public float _totalTime;

    [Range(1, 60)]
    public float _speed = 30;

    void OnEnable()
    {
        // Each enable creates a fresh blank texture and replaces the previous one.
        _ownTexture = new Texture2D(300, 300);
        _raw.texture = _ownTexture;
    }

    private Texture2D _ownTexture;

    void OnDisable()
    {
        if (_ownTexture != null)
        {
            Destroy(_ownTexture);
            _ownTexture = null;
        }
    }

    // Update is called once per frame
    void Update()
    {
        _totalTime += Time.deltaTime;
        int offset = (int)(_totalTime * _speed);
        var texture2D = _raw.texture as Texture2D;
        for (int x = 0; x < 300; x++)
        {
            for (int y = 0; y < 300; y++)
            {
                // The offset grows by _speed pixels per second; at _speed 30 after 1 s it is 30,
                // so x=0 falls in square column 1 and the pattern has shifted one whole square.
                int column = (x + offset) / 30;
                int row = y / 30;
                int parity = (column + row) % 2;
                Color c = parity == 1 ? Color.green : Color.red;
                c.a = 0.5f;
                texture2D.SetPixel(x, y, c);
            }

        }

        texture2D.Apply();
    }
}
