/*
 * Serializable bokeh target with three values; value 3 equals 1 plus 2.
 */
using System;
using UnityEngine;
[Serializable]
public enum BokehDestination
{
	Background = 1,
	Foreground = 2,
	BackgroundAndForeground = 3,
}
