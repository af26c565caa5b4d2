// Plain stand-in for Standard Assets' CrossPlatformInputManager: the axis values that the on-screen joystick sets.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static void SetAxis(string name, float value) => axes[name] = value;
		public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0f;
	}
}
