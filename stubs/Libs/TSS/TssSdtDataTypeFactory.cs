// Stand-in for the TSS SDK's TssSdtDataTypeFactory (the anti-cheat value slots' sizes and keys).
// The SDK draws indexes and xor keys at random; here they come from a fixed-seed xorshift sequence.
public static class TssSdtDataTypeFactory
{
	private static uint _state = 0x9E3779B9u;

	private static uint Next()
	{
		_state ^= _state << 13;
		_state ^= _state >> 17;
		_state ^= _state << 5;
		return _state;
	}

	public static int GetValueArraySize()
	{
		return 3;
	}

	public static int GetRandomValueIndex()
	{
		return (int)(Next() & 0x7FFFFFFF);
	}

	public static int GetIntXORKey()
	{
		return (int)Next();
	}

	public static uint GetUintXORKey()
	{
		return Next();
	}
}
