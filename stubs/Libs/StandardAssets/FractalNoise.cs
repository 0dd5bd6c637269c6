// Stand-in for Unity Standard Assets' FractalNoise (fractal sums of Perlin noise).
using System;

// Hybrid multifractal (Musgrave): octaves of gradient noise at rising frequencies, each weighted by
// frequency^-H and by the running result, so rough areas get rougher. The gradient noise's permutation
// comes from a fixed seed, so the values are the same on every run.
public class FractalNoise
{
	private readonly float _lacunarity;
	private readonly float _octaves;
	private readonly float[] _exponent;
	private readonly int[] _perm = new int[512];

	public FractalNoise(float inH, float inLacunarity, float inOctaves)
	{
		_lacunarity = inLacunarity;
		_octaves = inOctaves;
		_exponent = new float[(int)inOctaves + 1];
		float frequency = 1f;
		for (int i = 0; i < _exponent.Length; i++)
		{
			_exponent[i] = (float)Math.Pow(frequency, -inH);
			frequency *= inLacunarity;
		}

		int[] p = new int[256];
		for (int i = 0; i < 256; i++)
			p[i] = i;
		Random random = new Random(12345);
		for (int i = 255; i > 0; i--)
		{
			int j = random.Next(i + 1);
			(p[i], p[j]) = (p[j], p[i]);
		}
		for (int i = 0; i < 512; i++)
			_perm[i] = p[i & 255];
	}

	public float HybridMultifractal(float x, float y, float offset)
	{
		float result = (Noise(x, y) + offset) * _exponent[0];
		float weight = result;
		x *= _lacunarity;
		y *= _lacunarity;
		int i = 1;
		for (; i < (int)_octaves; i++)
		{
			if (weight > 1f)
				weight = 1f;
			float signal = (Noise(x, y) + offset) * _exponent[i];
			result += weight * signal;
			weight *= signal;
			x *= _lacunarity;
			y *= _lacunarity;
		}
		float remainder = _octaves - (int)_octaves;
		result += remainder * Noise(x, y) * _exponent[i];
		return result;
	}

	// 2D gradient noise in about [-1, 1].
	private float Noise(float x, float y)
	{
		int xi = (int)Math.Floor(x);
		int yi = (int)Math.Floor(y);
		float xf = x - xi;
		float yf = y - yi;
		xi &= 255;
		yi &= 255;
		float u = Fade(xf);
		float v = Fade(yf);
		int aa = _perm[_perm[xi] + yi];
		int ab = _perm[_perm[xi] + yi + 1];
		int ba = _perm[_perm[xi + 1] + yi];
		int bb = _perm[_perm[xi + 1] + yi + 1];
		float x1 = Lerp(Grad(aa, xf, yf), Grad(ba, xf - 1f, yf), u);
		float x2 = Lerp(Grad(ab, xf, yf - 1f), Grad(bb, xf - 1f, yf - 1f), u);
		return Lerp(x1, x2, v);
	}

	private static float Fade(float t)
	{
		return t * t * t * (t * (t * 6f - 15f) + 10f);
	}

	private static float Lerp(float a, float b, float t)
	{
		return a + (b - a) * t;
	}

	private static float Grad(int hash, float x, float y)
	{
		switch (hash & 7)
		{
			case 0: return x + y;
			case 1: return -x + y;
			case 2: return x - y;
			case 3: return -x - y;
			case 4: return x;
			case 5: return -x;
			case 6: return y;
			default: return -y;
		}
	}
}
