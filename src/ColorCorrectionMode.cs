/*
 * Serializable choice between two colour correction modes, Simple or Advanced.
 */
using System;
using UnityEngine;
[Serializable]
public enum ColorCorrectionMode
{
	Simple = 0,
	Advanced = 1,
}
