/*
 * Resolves asset names against the shared resource prefix Main.res and opens them through
 * AssetReader.OpenAssetByName. Every public loader has the same body: prepend the prefix, try the
 * open, and turn any thrown exception into a null result. The loaders keep no state of their own;
 * Main.res is their only shared input and is read at each call, so changing it affects all later
 * loads. Callers pick a loader by name only, and must check for null before using the reader.
 */
using System;

public class AssetLoader {

	public static AssetReader LoadPrimary1(string path) {
		// Plain string concatenation adds no separator, so with a prefix of "res/" a path of
		// "a.bin" becomes "res/a.bin" while "/a.bin" gives "res//a.bin"; a null path concatenates
		// as empty and leaves only the prefix.
		path = Main.res + path;

		try {
			// The reader is returned directly from inside the try, so nothing here disposes it;
			// the caller owns it.
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	public static AssetReader LoadPrimary2(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	public static AssetReader LoadPrimary3(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	/// <summary>
	/// Same prefix and null-on-failure rule as the primary loaders.
	/// </summary>
	public static AssetReader LoadSecondary1(string path) {
		// Reassigning the parameter changes only this method's local copy; the caller's string is
		// untouched.
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	/// <summary>
	/// Same prefix and null-on-failure rule.
	/// </summary>
	public static AssetReader LoadTertiary1(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	public static AssetReader LoadPrimary4(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	public static AssetReader LoadTertiary2(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	public static AssetReader LoadPrimary5(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	public static AssetReader LoadSecondary2(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	public static AssetReader LoadPrimary6(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	public static AssetReader LoadPrimary7(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	public static AssetReader LoadSecondary3(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	/// <summary>
	/// Same body as the loaders above; each call invokes OpenAssetByName again, as no result is
	/// cached here.
	/// </summary>
	public static AssetReader LoadPrimary8(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	public static AssetReader LoadPrimary9(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	public static AssetReader LoadSecondary4(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	public static AssetReader LoadTertiary3(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	public static AssetReader LoadSecondary5(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	public static AssetReader LoadTertiary4(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	public static AssetReader LoadTertiary5(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	public static AssetReader LoadSecondary6(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	public static AssetReader LoadSecondary7(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	public static AssetReader LoadPrimary10(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	public static AssetReader LoadTertiary6(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	public static AssetReader LoadPrimary11(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	public static AssetReader LoadTertiary7(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}

	/// <summary>
	/// Like every loader in this class, the result depends on Main.res at the moment of the call,
	/// not when the class loads.
	/// </summary>
	public static AssetReader LoadPrimary12(string path) {
		path = Main.res + path;

		try {
			return AssetReader.OpenAssetByName(path);
		} catch (Exception) {
			return null;
		}
	}
}
