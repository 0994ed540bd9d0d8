/*
 * Static feature toggles, each read once from PlatformFlags when the class first initializes;
 * feature C is on when either of its two flags is set.
 */
using UnityEngine;
public class FeatureFlags {
	public static bool useFeatureA = PlatformFlags.IsEditor;
	public static bool useFeatureB = PlatformFlags.IsDevelopment;
	public static bool useFeatureC = PlatformFlags.IsReady || PlatformFlags.IsFullScreen;
	public static bool useFeatureD = PlatformFlags.IsMobile;
}
