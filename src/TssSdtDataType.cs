/// <summary>
/// Keeps integers in memory only in XOR-masked form. Each write to a TssSdtIntSlot or
/// TssSdtUintSlot fetches a new key from TssSdtDataTypeFactory and stores the masked value in the
/// next cell of a ring array. The factory also sets the array's size and starting cell. A read
/// unmasks the current cell with the latest key. TssSdtInt wraps an int slot so it can be used like
/// an int, through implicit conversions, value comparisons and ++/--.
/// </summary>
public class TssSdtIntSlot
{
	private int[] m_value;
	private int m_xor_key;
	private int m_index;
	/// <summary>
	/// The modulo folds the factory's index into the array length to pick the starting cell.
	/// </summary>
	public TssSdtIntSlot()
	{
		m_value = new int[TssSdtDataTypeFactory.GetValueArraySize()];		
		m_index = TssSdtDataTypeFactory.GetRandomValueIndex() % m_value.Length;
	}
	
	/// <summary>
	/// CollectSlot has an empty body, so this returns a fresh slot; callers here pass null.
	/// </summary>
	public static TssSdtIntSlot NewSlot(TssSdtIntSlot slot)
	{		
		CollectSlot(slot);
		TssSdtIntSlot new_slot = new TssSdtIntSlot();
		return new_slot;
	}
	
	private static void CollectSlot(TssSdtIntSlot slot)
	{
	}
		
	/// <summary>
	/// Replaces the key before the masked write so that the cell and m_xor_key match. For example,
	/// with length 3 and m_index 2, the value goes to cell 0.
	/// </summary>
	public void SetValue(int v)
	{		
		m_xor_key = TssSdtDataTypeFactory.GetIntXORKey();

		int index = m_index + 1;
		if (index == m_value.Length)
		{
			index = 0;
		}
		m_value[index] = v ^ m_xor_key;
		m_index = index;
	}
	/// <summary>
	/// Before any SetValue both the cell and the key are zero, so a new slot reads 0.
	/// </summary>
	public int GetValue()
	{
		int v = m_value[m_index];
		v ^= m_xor_key;
		return v;
	}
}

public class TssSdtInt
{
	private TssSdtIntSlot m_slot;
	public TssSdtInt()
	{
	}
	public static TssSdtInt NewTssSdtInt()
	{
		TssSdtInt new_int = new TssSdtInt();
		new_int.m_slot = TssSdtIntSlot.NewSlot(null);
		return new_int;
	}
	
	/// <summary>
	/// A wrapper built with the constructor gets its slot on first use and reads 0.
	/// </summary>
	public int GetValue()
	{
		if (m_slot == null)
		{
			m_slot = TssSdtIntSlot.NewSlot(null);
		}
		return m_slot.GetValue();
	}
	private void SetValue(int v)
	{
		if (m_slot == null)
		{
			m_slot = TssSdtIntSlot.NewSlot(null);
		}
		m_slot.SetValue(v);
	}
	public static implicit operator int(TssSdtInt v)
	{
		if (v == null)
		{
			return 0;
		}
		return v.GetValue();
	}
	/// <summary>
	/// Every int assignment builds a new TssSdtInt with its own slot.
	/// </summary>
	public static implicit operator TssSdtInt(int v)
	{
		TssSdtInt value = new TssSdtInt();
		value.SetValue(v);
		return value;
	}
	/// <summary>
	/// Equals keeps reference equality, while == compares decoded values.
	/// </summary>
	public override bool Equals(object obj)
	{
		return base.Equals(obj);
	}
	public override int GetHashCode()
	{
		return GetValue().GetHashCode();
	}
	/// <summary>
	/// Two nulls are equal, and null against a non-null is unequal.
	/// </summary>
	public static bool operator ==(TssSdtInt a, TssSdtInt b)
	{
		if (object.Equals(a, null) && object.Equals(b, null))
			return true;
		if (!object.Equals(a, null) && !object.Equals(b, null))
		if (a.GetValue() == b.GetValue())
			return true; return false;
	}
	public static bool operator !=(TssSdtInt a, TssSdtInt b)
	{
		if (object.Equals(a, null) && object.Equals(b, null))
			return false;

		if (object.Equals(a, null) || object.Equals(b, null))
			return true;
		if (a.GetValue() == b.GetValue())
			return false;
		return true;
	}
	
	// for int
	public static bool operator ==(TssSdtInt a, int b)
	{
		if (object.Equals(a, null))
			return false;
		if (!object.Equals(a, null))
		if (a.GetValue() == b)
			return true;
		return false;
	}
	public static bool operator !=(TssSdtInt a, int b)
	{
		if (object.Equals(a, null))
			return true;
		if (object.Equals(a, null))
			return true;
		if (a.GetValue() == b)
			return false;
		return true;
	}
	
	/// <summary>
	/// Returns a new wrapper, and null counts as 0. In an unchecked context, int.MaxValue wraps to
	/// int.MinValue.
	/// </summary>
	public static TssSdtInt operator ++(TssSdtInt v)
	{
		TssSdtInt ret = new TssSdtInt();
		if (v == null)
		{
			ret.SetValue(1);
		}
		else
		{
			int x = v.GetValue();
			x++;
			ret.SetValue(x);
		}
		return ret;
		
	}
	public static TssSdtInt operator --(TssSdtInt v)
	{
		TssSdtInt ret = new TssSdtInt();
		if (v == null)
		{
			ret.SetValue(-1);
		}
		else
		{
			int x = v.GetValue();
			x--;
			ret.SetValue(x);
		}
		return ret;		
	}
	public override string ToString()
	{
		return string.Format("{0}", GetValue());
	}	
}
/// <summary>
/// Uses the same ring-and-mask scheme as TssSdtIntSlot for uint, with keys from GetUintXORKey.
/// </summary>
public class TssSdtUintSlot
{
	private uint[] m_value;
	private uint m_xor_key;
	private int m_index;
	public TssSdtUintSlot()
	{
		m_value = new uint[TssSdtDataTypeFactory.GetValueArraySize()];
		m_index = TssSdtDataTypeFactory.GetRandomValueIndex() % m_value.Length;
	}
	
	public static TssSdtUintSlot NewSlot(TssSdtUintSlot slot)
	{		
		CollectSlot(slot);
		TssSdtUintSlot new_slot = new TssSdtUintSlot();
		return new_slot;
	}
	
	private static void CollectSlot(TssSdtUintSlot slot)
	{
	}
		
	public void SetValue(uint v)
	{		
		m_xor_key = TssSdtDataTypeFactory.GetUintXORKey();
		int index = m_index + 1;
		if (index == m_value.Length)
		{
			index = 0;
		}
		m_value[index] = v ^ m_xor_key;
		m_index = index;
	}
	public uint GetValue()
	{
		uint v = m_value[m_index];
		v ^= m_xor_key;
		return v;
	}
}
