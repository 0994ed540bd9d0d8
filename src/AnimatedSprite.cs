/*
 * Draws a vertical scroll indicator: a one-pixel outline `length` pixels tall and a thumb
 * `CurrentSize` pixels tall that slides over `travel` pixels. A setup method such as `Configure`
 * stores position, length and color and derives `travel`. `ApplyScaledOffsetJ` then turns a value
 * out of a total into the thumb offset and keeps any excess past either end as a clamped
 * overshoot. `DrawFrameS` paints from that state. Setup must run first, since `travel` otherwise
 * stays 0 and pins the thumb at the top.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class AnimatedSprite {
    private int PositionX;
    private int PositionY;
    private int length;
    private int color;
    /// <summary>
    /// Thumb top, in pixels below `PositionY`, kept within 0..`travel`.
    /// </summary>
    private int thumbOffset;
    private int travel;
    /// <summary>
    /// Signed overrun, in steps of 18 pixels: negative past the top, positive past the bottom.
    /// </summary>
    private int overshoot;
    /// <summary>
    /// Static, so every instance shares it, and any setup call on any instance resets it.
    /// </summary>
    public static int CurrentSize = 24;
    public static int DefaultSize = 24;
    public AnimatedSprite() {
    }
    public void WrapPhaseB() {
        // Clamps the overshoot to -12..12, so the thumb shrinks by at most 12 pixels.
        if (overshoot > 12) {
            overshoot = 12;
            return;
        }
        if (overshoot < -12) {
            overshoot = -12;
        }
    }
    public void ApplyScaledOffsetJ(int value, int total) {
        // A zero or negative total would divide by zero or flip the scale, so the state is left as
        // it was.
        if (total <= 0) {
            return;
        }
        // With length 124 (`travel` 100), value 50 of total 200 gives 50*100/200 = 25, inside the
        // range, so there is no overshoot.
        thumbOffset = value * travel / total;
        if (thumbOffset >= 0 && thumbOffset <= travel) {
            overshoot = 0;
            return;
        }
        if (thumbOffset > travel) {
            // Value 300 of total 200 gives 150, so overshoot is (150-100)/18 = 2 and the thumb
            // stays at 100.
            overshoot = (thumbOffset - travel) / 18;
            thumbOffset = travel;
        }
        if (thumbOffset < 0) {
            // Value -100 of total 200 gives -50, so -50/18 truncates toward zero to -2.
            overshoot = thumbOffset / 18;
            thumbOffset = 0;
        }
        WrapPhaseB();
    }
    public void DrawFrameS(CustomGuiRenderer renderer) {
        renderer.SetColorFromInt(color);
        // The top and bottom caps and the two side lines enclose the 3-pixel-wide column that the
        // thumb fills.
        renderer.DrawRect(PositionX - 2, PositionY - 1, 3, 1);
        renderer.DrawRect(PositionX - 3, PositionY, 1, length - 1);
        renderer.DrawRect(PositionX + 1, PositionY, 1, length - 1);
        renderer.DrawRect(PositionX - 2, PositionY + length - 1, 3, 1);
        // Past the top, the thumb keeps its top edge and loses height from below.
        if (overshoot <= 0) {
            renderer.DrawRect(PositionX - 2, PositionY + thumbOffset, 3, CurrentSize - TrigLookup.AbsoluteValueC(overshoot));
            return;
        }
        // Past the bottom, the top edge moves down as the height shrinks, so the bottom edge stays
        // at `thumbOffset + CurrentSize`.
        renderer.DrawRect(PositionX - 2, PositionY + thumbOffset + TrigLookup.AbsoluteValueC(overshoot), 3, CurrentSize - TrigLookup.AbsoluteValueC(overshoot));
    }
    public void Render2(CustomGuiRenderer renderer) { DrawFrameS(renderer); }
    public void Configure(int positionX, int positionY, int length, int color) {
        this.PositionX = positionX;
        this.PositionY = positionY;
        this.length = length;
        this.color = color;
        CurrentSize = DefaultSize;
        // `travel` uses `DefaultSize`, not `CurrentSize`, and goes negative when `length` is under
        // 24.
        travel = length - DefaultSize;
    }
    public void Reconfigure(int positionX, int positionY, int length, int color) {
        this.PositionX = positionX;
        this.PositionY = positionY;
        this.length = length;
        this.color = color;
        CurrentSize = DefaultSize;
        travel = length - DefaultSize;
    }
    public void SetGeometry(int positionX, int positionY, int length, int color) {
        this.PositionX = positionX;
        this.PositionY = positionY;
        this.length = length;
        this.color = color;
        CurrentSize = DefaultSize;
        travel = length - DefaultSize;
    }
    public void SetLayout(int positionX, int positionY, int length, int color) {
        this.PositionX = positionX;
        this.PositionY = positionY;
        this.length = length;
        this.color = color;
        CurrentSize = DefaultSize;
        travel = length - DefaultSize;
    }
    public void SetBounds(int positionX, int positionY, int length, int color) {
        this.PositionX = positionX;
        this.PositionY = positionY;
        this.length = length;
        this.color = color;
        CurrentSize = DefaultSize;
        travel = length - DefaultSize;
    }
    public void SetPlacement(int positionX, int positionY, int length, int color) {
        this.PositionX = positionX;
        this.PositionY = positionY;
        this.length = length;
        this.color = color;
        CurrentSize = DefaultSize;
        travel = length - DefaultSize;
    }
    public void SetExtent(int positionX, int positionY, int length, int color) {
        this.PositionX = positionX;
        this.PositionY = positionY;
        this.length = length;
        this.color = color;
        CurrentSize = DefaultSize;
        travel = length - DefaultSize;
    }
    public void SetFrame(int positionX, int positionY, int length, int color) {
        this.PositionX = positionX;
        this.PositionY = positionY;
        this.length = length;
        this.color = color;
        CurrentSize = DefaultSize;
        travel = length - DefaultSize;
    }
    public void SetRect(int positionX, int positionY, int length, int color) {
        this.PositionX = positionX;
        this.PositionY = positionY;
        this.length = length;
        this.color = color;
        CurrentSize = DefaultSize;
        travel = length - DefaultSize;
    }
}
