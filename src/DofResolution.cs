/*
 * Serializable set of three resolution levels valued 2, 3 and 4.
 */
using System;
using UnityEngine;
[Serializable]
public enum DofResolution
{
	High = 2,
	Medium = 3,
	Low = 4,
}
