// Stand-in for TouchControlsKit: the on-screen controls' axes and touch phase, which the host
// sets for a named control (Joystick0).
using System.Collections.Generic;

namespace TouchControlsKit
{
	public enum TCKTouchPhase { NoTouch, Began, Moved, Stationary, Ended }

	public static class TCKInput
	{
		private static readonly Dictionary<string, float[]> s_dicAxes = new Dictionary<string, float[]>();
		private static readonly Dictionary<string, TCKTouchPhase> s_dicPhases = new Dictionary<string, TCKTouchPhase>();

		/// <summary>
		/// Axes and phase come only from this call, not from screen touches as in TouchControlsKit,
		/// and persist until set again.
		/// </summary>
		public static void SetControl(string controlName, float fHorizontal, float fVertical, TCKTouchPhase phase)
		{
			s_dicAxes[controlName] = new float[] { fHorizontal, fVertical };
			s_dicPhases[controlName] = phase;
		}

		public static float GetAxis(string controlName, string axisName)
		{
			float[] axes;
			if (!s_dicAxes.TryGetValue(controlName, out axes)) return 0f;
			return axisName == "Horizontal" ? axes[0] : axes[1];
		}

		public static TCKTouchPhase GetTouchPhase(string controlName)
		{
			TCKTouchPhase phase;
			return s_dicPhases.TryGetValue(controlName, out phase) ? phase : TCKTouchPhase.NoTouch;
		}
	}
}
