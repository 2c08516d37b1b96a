/*
 * Serializable three-way bloom switch: Auto, On or Off, valued 0 to 2.
 */
using System;
using UnityEngine;
[Serializable]
public enum HDRBloomMode
{
	Auto = 0,
	On = 1,
	Off = 2,
}
