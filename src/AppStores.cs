/*
 * Names seven app stores as a serializable enum, numbered from zero in declaration order.
 */
using System;

[System.Serializable]
public enum AppStores
{
	google,
	amazon,
	ios,
	slideme,
	opera,
	samsung,
	mobango,
}
