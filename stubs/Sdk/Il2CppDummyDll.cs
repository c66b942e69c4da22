// Stand-in for Il2CppDummyDll: the marker attributes that the dumped scripts carry (no run-time effect).
using System;

namespace Il2CppDummyDll
{
	[AttributeUsage(AttributeTargets.All, Inherited = false)]
	public class TokenAttribute : Attribute
	{
		public string Token;
	}

	[AttributeUsage(AttributeTargets.All, Inherited = false)]
	public class FieldOffsetAttribute : Attribute
	{
		public string Offset;
	}
}
