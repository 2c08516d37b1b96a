/*
 * Serializable set of five edge detection modes, valued 0 through 4.
 */
using System;
using UnityEngine;
[Serializable]
public enum EdgeDetectMode
{
	TriangleDepthNormals = 0,
	RobertsCrossDepthNormals = 1,
	SobelDepth = 2,
	SobelDepthThin = 3,
	TriangleLuminance = 4,
}
