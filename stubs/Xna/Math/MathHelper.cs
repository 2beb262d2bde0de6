// Stand-in for the XNA Framework 3.1 (not the real library): MathHelper.
using System;

namespace Microsoft.Xna.Framework
{
	public static class MathHelper
	{
		public const float Pi = (float)Math.PI;
		public const float TwoPi = (float)(Math.PI * 2);
		public const float PiOver2 = (float)(Math.PI / 2);
		public static float ToRadians(float degrees) => degrees * (Pi / 180f);
		public static float Lerp(float value1, float value2, float amount) => value1 + (value2 - value1) * amount;
	}
}
