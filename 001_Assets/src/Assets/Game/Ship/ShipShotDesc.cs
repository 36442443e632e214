// a shot of the ship's ballista: a struct, so that a shot taken from a list is changed on its own
public struct ShipShotDesc
{
	public ArrowType type;
	public int count;
	public bool isShotInGoup;

	public ShipShotDesc(ArrowType type, int count, bool isShotInGoup)
	{
		this.type = type;
		this.count = count;
		this.isShotInGoup = isShotInGoup;
	}

	public override string ToString()
	{
		return type + " x" + count + (isShotInGoup ? " (group)" : "");
	}
}
