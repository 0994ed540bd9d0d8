/*
 * Keeps the screen's safe-area margins in static properties so any code can read them without
 * holding an instance. One live instance polls Screen.safeArea and orientation each frame and
 * recomputes every margin only when either changes. Any later instance destroys its own GameObject
 * in Awake. The values stay zero until the first instance wakes.
 */
using UnityEngine;

public class SafeAreaHandler : MonoBehaviour
{
    public static int BottomPixels { get; private set; }
    public static int TopPixels { get; private set; }
    public static int RightPixels { get; private set; }
    public static int LeftPixels { get; private set; }
    public static float LeftInset { get; private set; }
    public static float RightInset { get; private set; }
    public static int HeightPixels { get; private set; }
    public static int WidthPixels { get; private set; }
    public static float BottomInset { get; private set; }
    public static float TopInset { get; private set; }

    /// <summary>
    /// Holds the first instance that woke; later ones compare against it.
    /// </summary>
    static SafeAreaHandler otherSafeAreaHandler;

    Rect lastSafeArea;
    ScreenOrientation lastOrientation;

    void Awake()
    {
        if (otherSafeAreaHandler != null && otherSafeAreaHandler != this)
        {
            Destroy(gameObject);
            return;
        }
        otherSafeAreaHandler = this;

        RefreshSafeArea();
    }

    void Update()
    {
        if (Screen.safeArea != lastSafeArea || Screen.orientation != lastOrientation)
        {
            RefreshSafeArea();
        }
    }

    private void RefreshSafeArea()
    {
        Rect safeArea = Screen.safeArea;

        lastSafeArea = safeArea;
        lastOrientation = Screen.orientation;

        LeftPixels = (int)safeArea.x;
        // Example: width 1080 and a safe area from x 0, width 1000 gives 80.
        RightPixels = Screen.width - (int)(safeArea.x + safeArea.width);
        TopPixels = Screen.height - (int)(safeArea.y + safeArea.height);
        BottomPixels = (int)safeArea.y;

        WidthPixels = (int)safeArea.width;

        HeightPixels = (int)safeArea.height;

        LeftInset = safeArea.x;
        RightInset = Screen.width - (safeArea.x + safeArea.width);
        TopInset = Screen.height - (safeArea.y + safeArea.height);
        BottomInset = safeArea.y;
    }

    public static Rect GetSafeArea()
    {
        return Screen.safeArea;
    }

    /// <summary>
    /// Shifts a screen position so the safe area's bottom-left corner becomes the origin, using the
    /// insets cached at the last refresh.
    /// </summary>
    public static Vector2 ScreenToSafe(Vector2 pos)
    {
        return new Vector2(pos.x - LeftInset, pos.y - BottomInset);
    }
}
