/*
 * Fixed build identity: product name, version, build number and the versions of built-in level and
 * settings data.
 */
using UnityEngine;

public static class BundleInfo {
    public static readonly string productName = "Islash";
    public static readonly string version = "1.1.0";
    public static readonly int buildNumber = 93;
	public static readonly int builtInLevelDataVersion = 24;
	public static readonly int builtInGameSettingsVersion = 39;
}
