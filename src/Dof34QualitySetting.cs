/*
 * Serializable pair of depth-of-field quality options, valued 1 and 2.
 */
using System;
using UnityEngine;
[Serializable]
public enum Dof34QualitySetting
{
	OnlyBackground = 1,
	BackgroundAndForeground = 2,
}
