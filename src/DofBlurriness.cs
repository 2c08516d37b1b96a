/*
 * Serializable set of three blurriness levels valued 1, 2 and 4.
 */
using System;
using UnityEngine;
[Serializable]
public enum DofBlurriness
{
	Low = 1,
	High = 2,
	VeryHigh = 4,
}
