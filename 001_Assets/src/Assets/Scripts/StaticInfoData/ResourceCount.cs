using System;

/// <summary>
/// A value type that pairs a resource kind with an integer amount and supplies equality and
/// arithmetic operators. The &gt;, &gt;=, &lt;=, + and - operators on two counts check that the
/// kinds match and throw when they differ. Operators that take a plain int only change the amount.
/// Because this is a struct, each operator edits its own copy of a and returns it, leaving the
/// caller's value as it was.
/// </summary>
public struct ResourceCount
{
	/// <summary>
	/// Fixed at construction; only count can change in place.
	/// </summary>
	public readonly ResourceKind kind;
	public int count;

	public ResourceCount(ResourceKind kind, int count)
	{
		this.kind = kind;
		this.count = count;
	}

	public override string ToString()
	{
		return string.Format("[ResourceCount ({0}, {1})]", kind, count);
	}

	public override bool Equals(object obj)
	{
		// GetType gives the runtime type, so only a boxed ResourceCount can compare equal.
		if (obj == null || base.GetType() != obj.GetType())
		{
			return false;
		}
		ResourceCount resourceCount = (ResourceCount)obj;
		return this.kind == resourceCount.kind && this.count == resourceCount.count;
	}

	public override int GetHashCode()
	{
		// Equal values hash alike, but different pairs can collide: count 1 with kind value 0 and
		// count 0 with kind value 1 both hash to 1.
		return this.count ^ (int)this.kind;
	}

	/// <summary>
	/// Throws a plain Exception when the two kinds differ.
	/// </summary>
	private static void checkKinds(ResourceCount a, ResourceCount b)
	{
		if (a.kind != b.kind)
		{
			throw new Exception("resource kinds not match");
		}
	}

	/// <summary>
	/// Requires the same kind and the same amount, and never throws.
	/// </summary>
	public static bool operator ==(ResourceCount a, ResourceCount b)
	{
		return a.kind == b.kind && a.count == b.count;
	}

	public static bool operator !=(ResourceCount a, ResourceCount b)
	{
		return !(a == b);
	}

	public static bool operator >(ResourceCount a, ResourceCount b)
	{
		ResourceCount.checkKinds(a, b);
		return a.count > b.count;
	}

	public static bool operator >=(ResourceCount a, ResourceCount b)
	{
		ResourceCount.checkKinds(a, b);
		return a.count >= b.count;
	}

	public static bool operator <(ResourceCount a, ResourceCount b)
	{
		return !(a.count >= b.count);
	}

	public static bool operator <=(ResourceCount a, ResourceCount b)
	{
		ResourceCount.checkKinds(a, b);
		return a.count <= b.count;
	}

	public static ResourceCount operator +(ResourceCount a, ResourceCount b)
	{
		ResourceCount.checkKinds(a, b);
		// Changes only this copy; for example, (Teeth, 10) + (Teeth, 5) returns (Teeth, 15).
		a.count += b.count;
		return a;
	}

	public static ResourceCount operator -(ResourceCount a, ResourceCount b)
	{
		ResourceCount.checkKinds(a, b);
		a.count -= b.count;
		return a;
	}

	/// <summary>
	/// No kind check is made; the int is taken as an amount of a's kind.
	/// </summary>
	public static ResourceCount operator +(ResourceCount a, int b)
	{
		a.count += b;
		return a;
	}

	public static ResourceCount operator -(ResourceCount a, int b)
	{
		a.count -= b;
		return a;
	}

	public static ResourceCount operator -(ResourceCount a)
	{
		a.count = -a.count;
		return a;
	}

	public static ResourceCount operator *(ResourceCount a, int b)
	{
		a.count *= b;
		return a;
	}

	public static ResourceCount operator /(ResourceCount a, int b)
	{
		// Integer division truncates toward zero, so 7 gives 3 and -7 gives -3 when divided by 2.
		// Dividing by 0 throws.
		a.count /= b;
		return a;
	}
}
