using UnityEngine;

/// <summary>
/// Internal helper class for UniWebView.
/// </summary>
public class UniWebViewHelper {
    /// <summary>
    /// Gets current screen height, in points.
    /// Not the pixel height.
    /// </summary>
    /// <value>The height of the screen.</value>
    public static int screenHeight {
        get {
            return Screen.height;
        }
    }

    /// <summary>
    /// Gets current screen width, in points.
    /// Not the pixel width.
    /// </summary>
    /// <value>The width of the screen.</value>
    public static int screenWidth {
        get {
            return Screen.width;
        }
    }

    /// <summary>
    /// Gets current screen scale factor.
    /// </summary>
    /// <value>The screen scale.</value>
    public static int screenScale {
        get {
            // Always 1, so callers treat the reported sizes as already in points.
            return 1;
        }
    }

    public static string streamingAssetURLForPath(string path) {
        // Builds a path inside the bundled asset folder of an Android package, where streaming
        // assets are kept; it has no meaning on other platforms.
        return "file:///android_asset/" + path;
    }
}
