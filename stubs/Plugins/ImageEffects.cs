// Stand-in for the engine's standard image effects: behaviours that the graphics option turns off.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class VignetteAndChromaticAberration : MonoBehaviour { }

	public class BloomAndFlares : MonoBehaviour { }

	public class ScreenSpaceAmbientOcclusion : MonoBehaviour { }
}
