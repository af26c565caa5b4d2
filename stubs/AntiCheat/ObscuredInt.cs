// Plain stand-in for Anti-Cheat Toolkit's ObscuredInt: it holds the value plainly and encodes nothing.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		private int value;
		public static implicit operator ObscuredInt(int value) => new ObscuredInt { value = value };
		public static implicit operator int(ObscuredInt value) => value.value;
		public override string ToString() => value.ToString();
	}
}
