/*
 * Serializable set of three sun shaft resolutions, Low to High.
 */
using System;
using UnityEngine;
[Serializable]
public enum SunShaftsResolution
{
	Low = 0,
	Normal = 1,
	High = 2,
}
