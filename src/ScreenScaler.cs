/// <summary>
/// Keeps static screen-layout state for Unity's immediate-mode GUI, and scales coordinates and the
/// GUI matrix from that state. An InitScreenLayout method copies Screen.safeArea into the SafeArea
/// fields, sets ReferenceWidth to the safe-area width and ReferenceHeight to the full
/// Screen.height, and turns IsGuiScaled on or off depending on the variant. The RefreshSafeArea
/// methods re-read the safe area and ReferenceWidth only. ScaleWidth and ScaleHeight map a value by
/// the reference-to-screen ratio while IsGuiScaled is set and return it unchanged otherwise.
/// PushGuiMatrix saves GUI.matrix on MatrixStack and multiplies in a uniform scale, and
/// PopGuiMatrix restores the saved matrix, so each Push needs a later Pop.
/// </summary>
public class ScreenScaler
{
	/// <summary>
	/// Gates all scaling: Scale* methods pass values through and Push/Pop do nothing while it is
	/// false. Only the InitScreenLayout methods write it. Push and Pop each test it separately, so
	/// it must stay unchanged between a Push and its Pop, or the stack and GUI.matrix fall out of
	/// step.
	/// </summary>
	public static bool IsGuiScaled;
	/// <summary>
	/// Copied from SafeAreaWidth by every InitScreenLayout and RefreshSafeArea call, so it tracks
	/// the most recent safe-area read.
	/// </summary>
	public static float ReferenceWidth;
	/// <summary>
	/// Set to the full Screen.height, not the safe-area height, and only by InitScreenLayout.
	/// RefreshSafeArea leaves it as it was.
	/// </summary>
	public static float ReferenceHeight;
	/// <summary>
	/// Left offset of the safe area in screen pixels, as reported by Screen.safeArea. This class
	/// writes it but does not read it back.
	/// </summary>
	public static float SafeAreaX;
	/// <summary>
	/// Vertical offset of the safe area in pixels. It is written alongside the other safe-area
	/// fields and not read here.
	/// </summary>
	public static float SafeAreaY;
	/// <summary>
	/// Safe-area width in pixels. It is the source of ReferenceWidth each time the safe area is
	/// read.
	/// </summary>
	public static float SafeAreaWidth;
	/// <summary>
	/// Safe-area height in pixels. It is stored but not used for ReferenceHeight, which takes the
	/// full screen height instead.
	/// </summary>
	public static float SafeAreaHeight;

	/// <summary>
	/// Returns PositionX * ReferenceWidth / Screen.width when scaling is on. For example, with
	/// ReferenceWidth 2280 on a 2400-wide screen, 600 becomes 570. The multiply comes first, and
	/// the int Screen.width divides a float, so no integer truncation happens.
	/// </summary>
	public static float ScaleWidth01(float PositionX) { if (!IsGuiScaled) return PositionX; PositionX = PositionX * ReferenceWidth / UnityEngine.Screen.width; return PositionX; }
	/// <summary>
	/// Saves the current GUI.matrix, then picks a uniform scale that fits the reference rectangle:
	/// if the screen is narrower than the reference aspect, the scale is
	/// Screen.width/ReferenceWidth, otherwise Screen.height/ReferenceHeight. For example, a
	/// 2400x1080 screen with reference 2280x1080 gives aspect 2.22 against 2.11, so the scale is
	/// 1080/1080 = 1. SetTRS fills every element of the zeroed matrix.
	/// </summary>
	public static void PushGuiMatrix01() { if (IsGuiScaled) { MatrixStack.Add(UnityEngine.GUI.matrix); UnityEngine.Matrix4x4 matrix; matrix = default(UnityEngine.Matrix4x4); float screenWidth = UnityEngine.Screen.width; float screenHeight = UnityEngine.Screen.height; float aspect = screenWidth / screenHeight; float scale = 797f; UnityEngine.Vector3 origin = UnityEngine.Vector3.zero; scale = !(aspect < ReferenceWidth / ReferenceHeight) ? UnityEngine.Screen.height / ReferenceHeight : UnityEngine.Screen.width / ReferenceWidth; matrix.SetTRS(origin, UnityEngine.Quaternion.identity, UnityEngine.Vector3.one * scale); UnityEngine.GUI.matrix *= matrix; } }
	/// <summary>
	/// Divides by the current Screen.height while ReferenceHeight holds the height at the last
	/// Init. The ratio is 1 unless the height has changed since then. For example, Init at 1080 and
	/// a current height of 720 turn 360 into 540.
	/// </summary>
	public static float ScaleHeight01(float PositionY) { if (!IsGuiScaled) return PositionY; PositionY = PositionY * ReferenceHeight / UnityEngine.Screen.height; return PositionY; }
	/// <summary>
	/// Uses the same formula and flag check as ScaleWidth01.
	/// </summary>
	public static float ScaleWidth02(float PositionX) { if (!IsGuiScaled) return PositionX; PositionX = PositionX * ReferenceWidth / UnityEngine.Screen.width; return PositionX; }
	/// <summary>
	/// Passes a message containing Screen.width and Screen.height to ErrorReporter.LoadBuffer, then
	/// captures the safe area and reference size. It leaves scaling off, which also disables any
	/// later Push or Pop until an enabling Init runs.
	/// </summary>
	public static void InitScreenLayout01() { ErrorReporter.LoadBuffer("Let's go to Chestnut Village\n Orange Dungeon\n Super Boss\n See Tutorial for details"+UnityEngine.Screen.width+"Kb"+UnityEngine.Screen.height); UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; ReferenceHeight = UnityEngine.Screen.height; IsGuiScaled = false; }
	/// <summary>
	/// Re-reads Screen.safeArea and updates ReferenceWidth without touching ReferenceHeight or
	/// IsGuiScaled. After a rotation from 2400x1080 to a portrait screen with a 1080-wide safe
	/// area, the reference becomes 1080x1080, and the aspect comparison in Push changes
	/// accordingly.
	/// </summary>
	public static void RefreshSafeArea01() { UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; }
	public static void RefreshSafeArea02() { UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; }
	/// <summary>
	/// Restores the most recently saved matrix by assignment, not multiplication, so any scaling
	/// applied since the matching Push is discarded, then drops it from the list. It needs a prior
	/// Push: on an empty list the index -1 throws ArgumentOutOfRangeException.
	/// </summary>
	public static void PopGuiMatrix01() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 1]; MatrixStack.RemoveAt(MatrixStack.Count - 1); } }
	public static void RefreshSafeArea03() { UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; }
	public static float ScaleHeight02(float PositionY) { if (!IsGuiScaled) return PositionY; PositionY = PositionY * ReferenceHeight / UnityEngine.Screen.height; return PositionY; }
	/// <summary>
	/// Multiplies into the existing GUI.matrix rather than replacing it, so nested pushes compound.
	/// Two nested pushes with scale 1.5 draw at 2.25 until both are popped.
	/// </summary>
	public static void PushGuiMatrix02() { if (IsGuiScaled) { MatrixStack.Add(UnityEngine.GUI.matrix); UnityEngine.Matrix4x4 matrix; matrix = default(UnityEngine.Matrix4x4); float screenWidth = UnityEngine.Screen.width; float screenHeight = UnityEngine.Screen.height; float aspect = screenWidth / screenHeight; float scale = 40f; UnityEngine.Vector3 origin = UnityEngine.Vector3.zero; scale = !(aspect < ReferenceWidth / ReferenceHeight) ? UnityEngine.Screen.height / ReferenceHeight : UnityEngine.Screen.width / ReferenceWidth; matrix.SetTRS(origin, UnityEngine.Quaternion.identity, UnityEngine.Vector3.one * scale); UnityEngine.GUI.matrix *= matrix; } }
	public static void PopGuiMatrix02() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 1]; MatrixStack.RemoveAt(MatrixStack.Count - 1); } }
	/// <summary>
	/// Uses the same width mapping as ScaleWidth01 and returns the input while scaling is off.
	/// </summary>
	public static float ScaleWidth03(float PositionX) { if (!IsGuiScaled) return PositionX; PositionX = PositionX * ReferenceWidth / UnityEngine.Screen.width; return PositionX; }
	/// <summary>
	/// Uses the same width mapping as ScaleWidth01.
	/// </summary>
	public static float ScaleWidth04(float PositionX) { if (!IsGuiScaled) return PositionX; PositionX = PositionX * ReferenceWidth / UnityEngine.Screen.width; return PositionX; }
	/// <summary>
	/// Screen.width and Screen.height are ints, so they are copied into float locals before the
	/// aspect division. Otherwise 2400/1080 would truncate to 2.
	/// </summary>
	public static void PushGuiMatrix03() { if (IsGuiScaled) { MatrixStack.Add(UnityEngine.GUI.matrix); UnityEngine.Matrix4x4 matrix; matrix = default(UnityEngine.Matrix4x4); float screenWidth = UnityEngine.Screen.width; float screenHeight = UnityEngine.Screen.height; float aspect = screenWidth / screenHeight; float scale = 1742f; UnityEngine.Vector3 origin = UnityEngine.Vector3.zero; scale = !(aspect < ReferenceWidth / ReferenceHeight) ? UnityEngine.Screen.height / ReferenceHeight : UnityEngine.Screen.width / ReferenceWidth; matrix.SetTRS(origin, UnityEngine.Quaternion.identity, UnityEngine.Vector3.one * scale); UnityEngine.GUI.matrix *= matrix; } }
	/// <summary>
	/// Uses the same width mapping. The result depends on ReferenceWidth as last set by Init or
	/// Refresh.
	/// </summary>
	public static float ScaleWidth05(float PositionX) { if (!IsGuiScaled) return PositionX; PositionX = PositionX * ReferenceWidth / UnityEngine.Screen.width; return PositionX; }
	/// <summary>
	/// Uses the same height mapping as ScaleHeight01.
	/// </summary>
	public static float ScaleHeight05(float PositionY) { if (!IsGuiScaled) return PositionY; PositionY = PositionY * ReferenceHeight / UnityEngine.Screen.height; return PositionY; }
	/// <summary>
	/// Computes the same fit-to-reference scale as PushGuiMatrix01. The initial scale literal is
	/// replaced before use.
	/// </summary>
	public static void PushGuiMatrix04() { if (IsGuiScaled) { MatrixStack.Add(UnityEngine.GUI.matrix); UnityEngine.Matrix4x4 matrix; matrix = default(UnityEngine.Matrix4x4); float screenWidth = UnityEngine.Screen.width; float screenHeight = UnityEngine.Screen.height; float aspect = screenWidth / screenHeight; float scale = 637f; UnityEngine.Vector3 origin = UnityEngine.Vector3.zero; scale = !(aspect < ReferenceWidth / ReferenceHeight) ? UnityEngine.Screen.height / ReferenceHeight : UnityEngine.Screen.width / ReferenceWidth; matrix.SetTRS(origin, UnityEngine.Quaternion.identity, UnityEngine.Vector3.one * scale); UnityEngine.GUI.matrix *= matrix; } }
	/// <summary>
	/// Computes the same fit-to-reference scale. When the portrait case 1080x2400 meets reference
	/// 2280x1080, the aspect is 0.45 &lt; 2.11, so the scale is 1080/2280 ≈ 0.474.
	/// </summary>
	public static void PushGuiMatrix05() { if (IsGuiScaled) { MatrixStack.Add(UnityEngine.GUI.matrix); UnityEngine.Matrix4x4 matrix; matrix = default(UnityEngine.Matrix4x4); float screenWidth = UnityEngine.Screen.width; float screenHeight = UnityEngine.Screen.height; float aspect = screenWidth / screenHeight; float scale = 1f; UnityEngine.Vector3 origin = UnityEngine.Vector3.zero; scale = !(aspect < ReferenceWidth / ReferenceHeight) ? UnityEngine.Screen.height / ReferenceHeight : UnityEngine.Screen.width / ReferenceWidth; matrix.SetTRS(origin, UnityEngine.Quaternion.identity, UnityEngine.Vector3.one * scale); UnityEngine.GUI.matrix *= matrix; } }
	/// <summary>
	/// Pops in last-in-first-out order: with nested pushes, each Pop restores the matrix saved by
	/// the innermost open Push.
	/// </summary>
	public static void PopGuiMatrix03() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 1]; MatrixStack.RemoveAt(MatrixStack.Count - 1); } }
	/// <summary>
	/// Returns PositionY unchanged unless IsGuiScaled is set.
	/// </summary>
	public static float ScaleHeight03(float PositionY) { if (!IsGuiScaled) return PositionY; PositionY = PositionY * ReferenceHeight / UnityEngine.Screen.height; return PositionY; }
	/// <summary>
	/// Runs the same capture as the other Init variants, but turns scaling on. From here on,
	/// Scale*, Push and Pop become active.
	/// </summary>
	public static void InitScreenLayout02() { ErrorReporter.StoreSession("/eff/khungthanh.png"+UnityEngine.Screen.width+"Rương đồ"+UnityEngine.Screen.height); UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; ReferenceHeight = UnityEngine.Screen.height; IsGuiScaled = true; }
	/// <summary>
	/// Saves the matrix and applies the fit-to-reference scale as in PushGuiMatrix01.
	/// </summary>
	public static void PushGuiMatrix06() { if (IsGuiScaled) { MatrixStack.Add(UnityEngine.GUI.matrix); UnityEngine.Matrix4x4 matrix; matrix = default(UnityEngine.Matrix4x4); float screenWidth = UnityEngine.Screen.width; float screenHeight = UnityEngine.Screen.height; float aspect = screenWidth / screenHeight; float scale = 444f; UnityEngine.Vector3 origin = UnityEngine.Vector3.zero; scale = !(aspect < ReferenceWidth / ReferenceHeight) ? UnityEngine.Screen.height / ReferenceHeight : UnityEngine.Screen.width / ReferenceWidth; matrix.SetTRS(origin, UnityEngine.Quaternion.identity, UnityEngine.Vector3.one * scale); UnityEngine.GUI.matrix *= matrix; } }
	/// <summary>
	/// Runs the same capture but turns scaling off, even if an earlier Init had enabled it.
	/// </summary>
	public static void InitScreenLayout03() { ErrorReporter.LoadSession("Nhạc nền"+UnityEngine.Screen.width+""+UnityEngine.Screen.height); UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; ReferenceHeight = UnityEngine.Screen.height; IsGuiScaled = false; }
	/// <summary>
	/// Updates the safe area and ReferenceWidth only, like RefreshSafeArea01.
	/// </summary>
	public static void RefreshSafeArea04() { UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; }
	/// <summary>
	/// Restores and removes the top saved matrix. It requires a matching earlier Push while scaling
	/// was on.
	/// </summary>
	public static void PopGuiMatrix04() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 1]; MatrixStack.RemoveAt(MatrixStack.Count - 1); } }
	/// <summary>
	/// Updates the safe area and ReferenceWidth without changing IsGuiScaled.
	/// </summary>
	public static void RefreshSafeArea05() { UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; }
	/// <summary>
	/// Updates the safe area and ReferenceWidth. ReferenceHeight keeps its Init value.
	/// </summary>
	public static void RefreshSafeArea06() { UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; }
	/// <summary>
	/// Applies the same width mapping as ScaleWidth01.
	/// </summary>
	public static float ScaleWidth09(float PositionX) { if (!IsGuiScaled) return PositionX; PositionX = PositionX * ReferenceWidth / UnityEngine.Screen.width; return PositionX; }
	/// <summary>
	/// Runs the capture with scaling off.
	/// </summary>
	public static void InitScreenLayout04() { ErrorReporter.ResolveToken(" :"+UnityEngine.Screen.width+"Vật phẩm nhiệm vụ"+UnityEngine.Screen.height); UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; ReferenceHeight = UnityEngine.Screen.height; IsGuiScaled = false; }
	/// <summary>
	/// Runs the capture with scaling on.
	/// </summary>
	public static void InitScreenLayout05() { ErrorReporter.NotifyBuffer(""+UnityEngine.Screen.width+"Danh sách đen"+UnityEngine.Screen.height); UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; ReferenceHeight = UnityEngine.Screen.height; IsGuiScaled = true; }
	/// <summary>
	/// Restores the top saved matrix when scaling is on.
	/// </summary>
	public static void PopGuiMatrix05() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 1]; MatrixStack.RemoveAt(MatrixStack.Count - 1); } }
	/// <summary>
	/// Applies the same width mapping as ScaleWidth01.
	/// </summary>
	public static float ScaleWidth06(float PositionX) { if (!IsGuiScaled) return PositionX; PositionX = PositionX * ReferenceWidth / UnityEngine.Screen.width; return PositionX; }
	/// <summary>
	/// Applies the same width mapping. With the flag off, it returns the argument as given.
	/// </summary>
	public static float ScaleWidth07(float PositionX) { if (!IsGuiScaled) return PositionX; PositionX = PositionX * ReferenceWidth / UnityEngine.Screen.width; return PositionX; }
	/// <summary>
	/// Applies the same height mapping as ScaleHeight01.
	/// </summary>
	public static float ScaleHeight04(float PositionY) { if (!IsGuiScaled) return PositionY; PositionY = PositionY * ReferenceHeight / UnityEngine.Screen.height; return PositionY; }
	/// <summary>
	/// Restores and removes the top saved matrix.
	/// </summary>
	public static void PopGuiMatrix06() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 1]; MatrixStack.RemoveAt(MatrixStack.Count - 1); } }
	/// <summary>
	/// Runs the capture with scaling off.
	/// </summary>
	public static void InitScreenLayout06() { ErrorReporter.ResolveToken(" WHEN GETTING "+UnityEngine.Screen.width+"  - Giảm né đối thủ 5%"+UnityEngine.Screen.height); UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; ReferenceHeight = UnityEngine.Screen.height; IsGuiScaled = false; }
	/// <summary>
	/// Applies the same width mapping as ScaleWidth01.
	/// </summary>
	public static float ScaleWidth08(float PositionX) { if (!IsGuiScaled) return PositionX; PositionX = PositionX * ReferenceWidth / UnityEngine.Screen.width; return PositionX; }
	/// <summary>
	/// Applies the same height mapping as ScaleHeight01.
	/// </summary>
	public static float ScaleHeight06(float PositionY) { if (!IsGuiScaled) return PositionY; PositionY = PositionY * ReferenceHeight / UnityEngine.Screen.height; return PositionY; }
	/// <summary>
	/// Restores and removes the top saved matrix.
	/// </summary>
	public static void PopGuiMatrix07() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 1]; MatrixStack.RemoveAt(MatrixStack.Count - 1); } }
	
	/// <summary>
	/// Logs the screen size through ErrorReporter.ParseBatch, captures the safe area and reference
	/// size, and leaves scaling off.
	/// </summary>
	public static void InitScreenLayout07() { ErrorReporter.ParseBatch("Init Scale GUI: Screen.w="+UnityEngine.Screen.width+" Screen.h="+UnityEngine.Screen.height); UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; ReferenceHeight = UnityEngine.Screen.height; IsGuiScaled = false; }
	/// <summary>
	/// Restores and removes the top saved matrix.
	/// </summary>
	public static void PopGuiMatrix08() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 1]; MatrixStack.RemoveAt(MatrixStack.Count - 1); } }
	/// <summary>
	/// Runs the capture with scaling on.
	/// </summary>
	public static void InitScreenLayout08() { ErrorReporter.ParseBuffer("Y"+UnityEngine.Screen.width+"/delayskill.png"+UnityEngine.Screen.height); UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; ReferenceHeight = UnityEngine.Screen.height; IsGuiScaled = true; }
	/// <summary>
	/// Applies the same save-and-scale steps as PushGuiMatrix01.
	/// </summary>
	public static void PushGuiMatrix07() { if (IsGuiScaled) { MatrixStack.Add(UnityEngine.GUI.matrix); UnityEngine.Matrix4x4 matrix; matrix = default(UnityEngine.Matrix4x4); float screenWidth = UnityEngine.Screen.width; float screenHeight = UnityEngine.Screen.height; float aspect = screenWidth / screenHeight; float scale = 1632f; UnityEngine.Vector3 origin = UnityEngine.Vector3.zero; scale = !(aspect < ReferenceWidth / ReferenceHeight) ? UnityEngine.Screen.height / ReferenceHeight : UnityEngine.Screen.width / ReferenceWidth; matrix.SetTRS(origin, UnityEngine.Quaternion.identity, UnityEngine.Vector3.one * scale); UnityEngine.GUI.matrix *= matrix; } }
	/// <summary>
	/// Applies the same width mapping as ScaleWidth01.
	/// </summary>
	public static float ScaleWidth11(float PositionX) { if (!IsGuiScaled) return PositionX; PositionX = PositionX * ReferenceWidth / UnityEngine.Screen.width; return PositionX; }
	/// <summary>
	/// Restores and removes the top saved matrix.
	/// </summary>
	public static void PopGuiMatrix09() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 1]; MatrixStack.RemoveAt(MatrixStack.Count - 1); } }
	/// <summary>
	/// Shared by every Push and Pop variant. The last element is the top, and it starts empty.
	/// Matrix4x4 is a struct, so each entry is a snapshot of GUI.matrix at push time.
	/// </summary>
	private static System.Collections.Generic.List<UnityEngine.Matrix4x4> MatrixStack = new System.Collections.Generic.List<UnityEngine.Matrix4x4>();
	/// <summary>
	/// Runs the capture with scaling on.
	/// </summary>
	public static void InitScreenLayout09() { ErrorReporter.FlushRecord("/bg/sky10.png"+UnityEngine.Screen.width+"Do you want to "+UnityEngine.Screen.height); UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; ReferenceHeight = UnityEngine.Screen.height; IsGuiScaled = true; }
	/// <summary>
	/// Updates the safe area and ReferenceWidth only.
	/// </summary>
	public static void RefreshSafeArea08() { UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; }
	/// <summary>
	/// Restores and removes the top saved matrix.
	/// </summary>
	public static void PopGuiMatrix10() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 1]; MatrixStack.RemoveAt(MatrixStack.Count - 1); } }
	/// <summary>
	/// Restores and removes the top saved matrix.
	/// </summary>
	public static void PopGuiMatrix11() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 1]; MatrixStack.RemoveAt(MatrixStack.Count - 1); } }
	/// <summary>
	/// Applies the same height mapping as ScaleHeight01.
	/// </summary>
	public static float ScaleHeight07(float PositionY) { if (!IsGuiScaled) return PositionY; PositionY = PositionY * ReferenceHeight / UnityEngine.Screen.height; return PositionY; }
	/// <summary>
	/// Updates the safe area and ReferenceWidth only.
	/// </summary>
	public static void RefreshSafeArea07() { UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; }
	/// <summary>
	/// Applies the same height mapping as ScaleHeight01.
	/// </summary>
	public static float ScaleHeight08(float PositionY) { if (!IsGuiScaled) return PositionY; PositionY = PositionY * ReferenceHeight / UnityEngine.Screen.height; return PositionY; }
	/// <summary>
	/// Restores and removes the top saved matrix.
	/// </summary>
	public static void PopGuiMatrix12() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 1]; MatrixStack.RemoveAt(MatrixStack.Count - 1); } }
	/// <summary>
	/// Restores and removes the top saved matrix.
	/// </summary>
	public static void PopGuiMatrix13() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 1]; MatrixStack.RemoveAt(MatrixStack.Count - 1); } }
	/// <summary>
	/// Runs the capture with scaling on.
	/// </summary>
	public static void InitScreenLayout10() { ErrorReporter.SyncBuffer("-"+UnityEngine.Screen.width+"Nguyễn Văn A"+UnityEngine.Screen.height); UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; ReferenceHeight = UnityEngine.Screen.height; IsGuiScaled = true; }
	/// <summary>
	/// Runs the capture with scaling off.
	/// </summary>
	public static void InitScreenLayout11() { ErrorReporter.FormatBuffer("Kết bạn"+UnityEngine.Screen.width+""+UnityEngine.Screen.height); UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; ReferenceHeight = UnityEngine.Screen.height; IsGuiScaled = false; }
	/// <summary>
	/// Applies the same height mapping as ScaleHeight01.
	/// </summary>
	public static float ScaleHeight09(float PositionY) { if (!IsGuiScaled) return PositionY; PositionY = PositionY * ReferenceHeight / UnityEngine.Screen.height; return PositionY; }
	/// <summary>
	/// Applies the same save-and-scale steps as PushGuiMatrix01.
	/// </summary>
	public static void PushGuiMatrix08() { if (IsGuiScaled) { MatrixStack.Add(UnityEngine.GUI.matrix); UnityEngine.Matrix4x4 matrix; matrix = default(UnityEngine.Matrix4x4); float screenWidth = UnityEngine.Screen.width; float screenHeight = UnityEngine.Screen.height; float aspect = screenWidth / screenHeight; float scale = 1649f; UnityEngine.Vector3 origin = UnityEngine.Vector3.zero; scale = !(aspect < ReferenceWidth / ReferenceHeight) ? UnityEngine.Screen.height / ReferenceHeight : UnityEngine.Screen.width / ReferenceWidth; matrix.SetTRS(origin, UnityEngine.Quaternion.identity, UnityEngine.Vector3.one * scale); UnityEngine.GUI.matrix *= matrix; } }
	/// <summary>
	/// Restores and removes the top saved matrix.
	/// </summary>
	public static void PopGuiMatrix14() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 1]; MatrixStack.RemoveAt(MatrixStack.Count - 1); } }
	/// <summary>
	/// Runs the capture with scaling on.
	/// </summary>
	public static void InitScreenLayout18() { ErrorReporter.RemoveRecord("/"+UnityEngine.Screen.width+"Attack"+UnityEngine.Screen.height); UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; ReferenceHeight = UnityEngine.Screen.height; IsGuiScaled = true; }
	/// <summary>
	/// Applies the same height mapping as ScaleHeight01.
	/// </summary>
	public static float ScaleHeight10(float PositionY) { if (!IsGuiScaled) return PositionY; PositionY = PositionY * ReferenceHeight / UnityEngine.Screen.height; return PositionY; }
	/// <summary>
	/// Applies the same height mapping as ScaleHeight01.
	/// </summary>
	public static float ScaleHeight11(float PositionY) { if (!IsGuiScaled) return PositionY; PositionY = PositionY * ReferenceHeight / UnityEngine.Screen.height; return PositionY; }
	/// <summary>
	/// Applies the same height mapping as ScaleHeight01.
	/// </summary>
	public static float ScaleHeight12(float PositionY) { if (!IsGuiScaled) return PositionY; PositionY = PositionY * ReferenceHeight / UnityEngine.Screen.height; return PositionY; }
	/// <summary>
	/// Updates the safe area and ReferenceWidth only.
	/// </summary>
	public static void RefreshSafeArea11() { UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; }
	/// <summary>
	/// Every other member is static, so an instance carries no state of its own.
	/// </summary>
	public ScreenScaler() { }
	/// <summary>
	/// Updates the safe area and ReferenceWidth only.
	/// </summary>
	public static void RefreshSafeArea12() { UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; }
	/// <summary>
	/// Updates the safe area and ReferenceWidth only.
	/// </summary>
	public static void RefreshSafeArea13() { UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; }
	/// <summary>
	/// Applies the same width mapping as ScaleWidth01.
	/// </summary>
	public static float ScaleWidth10(float PositionX) { if (!IsGuiScaled) return PositionX; PositionX = PositionX * ReferenceWidth / UnityEngine.Screen.width; return PositionX; }
	/// <summary>
	/// Runs the capture with scaling off.
	/// </summary>
	public static void InitScreenLayout12() { ErrorReporter.ParseBatch("Vật phẩm nhiệm vụ"+UnityEngine.Screen.width+"email/số điện thoại"+UnityEngine.Screen.height); UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; ReferenceHeight = UnityEngine.Screen.height; IsGuiScaled = false; }
	/// <summary>
	/// Applies the same save-and-scale steps as PushGuiMatrix01.
	/// </summary>
	public static void PushGuiMatrix09() { if (IsGuiScaled) { MatrixStack.Add(UnityEngine.GUI.matrix); UnityEngine.Matrix4x4 matrix; matrix = default(UnityEngine.Matrix4x4); float screenWidth = UnityEngine.Screen.width; float screenHeight = UnityEngine.Screen.height; float aspect = screenWidth / screenHeight; float scale = 1491f; UnityEngine.Vector3 origin = UnityEngine.Vector3.zero; scale = !(aspect < ReferenceWidth / ReferenceHeight) ? UnityEngine.Screen.height / ReferenceHeight : UnityEngine.Screen.width / ReferenceWidth; matrix.SetTRS(origin, UnityEngine.Quaternion.identity, UnityEngine.Vector3.one * scale); UnityEngine.GUI.matrix *= matrix; } }
	/// <summary>
	/// Applies the same height mapping as ScaleHeight01.
	/// </summary>
	public static float ScaleHeight13(float PositionY) { if (!IsGuiScaled) return PositionY; PositionY = PositionY * ReferenceHeight / UnityEngine.Screen.height; return PositionY; }
	/// <summary>
	/// Runs the capture with scaling on.
	/// </summary>
	public static void InitScreenLayout13() { ErrorReporter.ParseBatch("Check server"+UnityEngine.Screen.width+"Chưa học chiêu hỗ trợ"+UnityEngine.Screen.height); UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; ReferenceHeight = UnityEngine.Screen.height; IsGuiScaled = true; }
	/// <summary>
	/// Restores and removes the top saved matrix.
	/// </summary>
	public static void PopGuiMatrix15() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 1]; MatrixStack.RemoveAt(MatrixStack.Count - 1); } }
	/// <summary>
	/// Applies the same width mapping as ScaleWidth01.
	/// </summary>
	public static float ScaleWidth16(float PositionX) { if (!IsGuiScaled) return PositionX; PositionX = PositionX * ReferenceWidth / UnityEngine.Screen.width; return PositionX; }
	/// <summary>
	/// Runs the capture with scaling off.
	/// </summary>
	public static void InitScreenLayout14() { ErrorReporter.StoreSession("Cờ hiệu: "+UnityEngine.Screen.width+""+UnityEngine.Screen.height); UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; ReferenceHeight = UnityEngine.Screen.height; IsGuiScaled = false; }
	/// <summary>
	/// Runs the capture with scaling on.
	/// </summary>
	public static void InitScreenLayout15() { ErrorReporter.ParseBuffer("+DAM: "+UnityEngine.Screen.width+"Nhặt vật phẩm cam trở lên"+UnityEngine.Screen.height); UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; ReferenceHeight = UnityEngine.Screen.height; IsGuiScaled = true; }
	/// <summary>
	/// Applies the same width mapping as ScaleWidth01.
	/// </summary>
	public static float ScaleWidth12(float PositionX) { if (!IsGuiScaled) return PositionX; PositionX = PositionX * ReferenceWidth / UnityEngine.Screen.width; return PositionX; }
	/// <summary>
	/// Applies the same width mapping as ScaleWidth01.
	/// </summary>
	public static float ScaleWidth13(float PositionX) { if (!IsGuiScaled) return PositionX; PositionX = PositionX * ReferenceWidth / UnityEngine.Screen.width; return PositionX; }
	/// <summary>
	/// Restores and removes the top saved matrix.
	/// </summary>
	public static void PopGuiMatrix16() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 1]; MatrixStack.RemoveAt(MatrixStack.Count - 1); } }
	/// <summary>
	/// Applies the same width mapping as ScaleWidth01.
	/// </summary>
	public static float ScaleWidth14(float PositionX) { if (!IsGuiScaled) return PositionX; PositionX = PositionX * ReferenceWidth / UnityEngine.Screen.width; return PositionX; }
	/// <summary>
	/// Restores and removes the top saved matrix.
	/// </summary>
	public static void PopGuiMatrix17() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 1]; MatrixStack.RemoveAt(MatrixStack.Count - 1); } }
	/// <summary>
	/// Restores and removes the top saved matrix.
	/// </summary>
	public static void PopGuiMatrix18() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 1]; MatrixStack.RemoveAt(MatrixStack.Count - 1); } }
	/// <summary>
	/// Runs the capture with scaling on.
	/// </summary>
	public static void InitScreenLayout16() { ErrorReporter.LoadSession(","+UnityEngine.Screen.width+"SPEED_UP"+UnityEngine.Screen.height); UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; ReferenceHeight = UnityEngine.Screen.height; IsGuiScaled = true; }
	/// <summary>
	/// Restores and removes the top saved matrix.
	/// </summary>
	public static void PopGuiMatrix19() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 1]; MatrixStack.RemoveAt(MatrixStack.Count - 1); } }
	/// <summary>
	/// Applies the same width mapping as ScaleWidth01.
	/// </summary>
	public static float ScaleWidth15(float PositionX) { if (!IsGuiScaled) return PositionX; PositionX = PositionX * ReferenceWidth / UnityEngine.Screen.width; return PositionX; }
	/// <summary>
	/// Applies the same save-and-scale steps as PushGuiMatrix01.
	/// </summary>
	public static void PushGuiMatrix10() { if (IsGuiScaled) { MatrixStack.Add(UnityEngine.GUI.matrix); UnityEngine.Matrix4x4 matrix; matrix = default(UnityEngine.Matrix4x4); float screenWidth = UnityEngine.Screen.width; float screenHeight = UnityEngine.Screen.height; float aspect = screenWidth / screenHeight; float scale = 1060f; UnityEngine.Vector3 origin = UnityEngine.Vector3.zero; scale = !(aspect < ReferenceWidth / ReferenceHeight) ? UnityEngine.Screen.height / ReferenceHeight : UnityEngine.Screen.width / ReferenceWidth; matrix.SetTRS(origin, UnityEngine.Quaternion.identity, UnityEngine.Vector3.one * scale); UnityEngine.GUI.matrix *= matrix; } }
	/// <summary>
	/// Applies the same height mapping as ScaleHeight01.
	/// </summary>
	public static float ScaleHeight14(float PositionY) { if (!IsGuiScaled) return PositionY; PositionY = PositionY * ReferenceHeight / UnityEngine.Screen.height; return PositionY; }
	/// <summary>
	/// Restores and removes the top saved matrix.
	/// </summary>
	public static void PopGuiMatrix20() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 1]; MatrixStack.RemoveAt(MatrixStack.Count - 1); } }
	public static void PopGuiMatrix21() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 0]; MatrixStack.RemoveAt(MatrixStack.Count - 0); } }
	/// <summary>
	/// Applies the same save-and-scale steps as PushGuiMatrix01.
	/// </summary>
	public static void PushGuiMatrix11() { if (IsGuiScaled) { MatrixStack.Add(UnityEngine.GUI.matrix); UnityEngine.Matrix4x4 matrix; matrix = default(UnityEngine.Matrix4x4); float screenWidth = UnityEngine.Screen.width; float screenHeight = UnityEngine.Screen.height; float aspect = screenWidth / screenHeight; float scale = 1807f; UnityEngine.Vector3 origin = UnityEngine.Vector3.zero; scale = !(aspect < ReferenceWidth / ReferenceHeight) ? UnityEngine.Screen.height / ReferenceHeight : UnityEngine.Screen.width / ReferenceWidth; matrix.SetTRS(origin, UnityEngine.Quaternion.identity, UnityEngine.Vector3.one * scale); UnityEngine.GUI.matrix *= matrix; } }
	/// <summary>
	/// Updates the safe area and ReferenceWidth only.
	/// </summary>
	public static void RefreshSafeArea10() { UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; }
	/// <summary>
	/// Applies the same height mapping as ScaleHeight01.
	/// </summary>
	public static float ScaleHeight15(float PositionY) { if (!IsGuiScaled) return PositionY; PositionY = PositionY * ReferenceHeight / UnityEngine.Screen.height; return PositionY; }
	/// <summary>
	/// Applies the same width mapping as ScaleWidth01.
	/// </summary>
	public static float ScaleWidth18(float PositionX) { if (!IsGuiScaled) return PositionX; PositionX = PositionX * ReferenceWidth / UnityEngine.Screen.width; return PositionX; }
	public static void PopGuiMatrix22() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 0]; MatrixStack.RemoveAt(MatrixStack.Count - 0); } }
	public static void PopGuiMatrix23() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 0]; MatrixStack.RemoveAt(MatrixStack.Count - 0); } }
	/// <summary>
	/// Runs the capture with scaling off.
	/// </summary>
	public static void InitScreenLayout17() { ErrorReporter.ParseBuffer("Bỏ Qua"+UnityEngine.Screen.width+"DataSkillEff"+UnityEngine.Screen.height); UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; ReferenceHeight = UnityEngine.Screen.height; IsGuiScaled = false; }
	/// <summary>
	/// Updates the safe area and ReferenceWidth only.
	/// </summary>
	public static void RefreshSafeArea09() { UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; }
	public static void PopGuiMatrix24() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 0]; MatrixStack.RemoveAt(MatrixStack.Count - 1); } }
	/// <summary>
	/// Restores and removes the top saved matrix.
	/// </summary>
	public static void PopGuiMatrix25() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 1]; MatrixStack.RemoveAt(MatrixStack.Count - 1); } }
	/// <summary>
	/// Restores and removes the top saved matrix.
	/// </summary>
	public static void PopGuiMatrix26() { if (IsGuiScaled) { UnityEngine.GUI.matrix = MatrixStack[MatrixStack.Count - 1]; MatrixStack.RemoveAt(MatrixStack.Count - 1); } }
	/// <summary>
	/// Runs the capture with scaling on.
	/// </summary>
	public static void InitScreenLayout19() { ErrorReporter.RemoveBuffer("Bởi"+UnityEngine.Screen.width+" "+UnityEngine.Screen.height); UnityEngine.Rect safeArea = UnityEngine.Screen.safeArea; SafeAreaX = safeArea.x; SafeAreaY = safeArea.y; SafeAreaWidth = safeArea.width; SafeAreaHeight = safeArea.height; ReferenceWidth = SafeAreaWidth; ReferenceHeight = UnityEngine.Screen.height; IsGuiScaled = true; }
	/// <summary>
	/// Applies the same width mapping as ScaleWidth01.
	/// </summary>
	public static float ScaleWidth17(float PositionX) { if (!IsGuiScaled) return PositionX; PositionX = PositionX * ReferenceWidth / UnityEngine.Screen.width; return PositionX; }
}
