/*
 * Serializable choice between two sun shaft blend modes, Screen and Add.
 */
using System;
using UnityEngine;
[Serializable]
public enum ShaftsScreenBlendMode
{
	Screen = 0,
	Add = 1,
}
