/*
 * Serializable choice between two bloom blend modes, Screen and Add.
 */
using System;
using UnityEngine;
[Serializable]
public enum BloomScreenBlendMode
{
	Screen = 0,
	Add = 1,
}
