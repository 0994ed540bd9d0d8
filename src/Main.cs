/*
 * Keeps one persistent MonoBehaviour that drives the game from Unity's callbacks and exposes
 * static helpers to the rest of the program. The tenth FixedUpdate runs the one-time setup in
 * setsizeChange, which creates Canvas and midlet. After that, FixedUpdate pumps several subsystems
 * each tick and raises a pending disconnect dialog. OnGUI turns mouse and key events into calls on
 * GameLauncher.State and draws an FPS readout on Canvas. Routines queued through the
 * EnqueueRoutine methods are started as coroutines on the next Update, and the static ReturnTo
 * methods end a session before quitting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

/// <summary>
/// Most state is static and shared by every instance, so the singleton rule in Awake keeps a single
/// live copy driving it.
/// </summary>
public class Main : MonoBehaviour
{
	public static string res = "res";

	/// <summary>
	/// Static guard so the thread naming and graphics setup in Start happen once per process, even
	/// if a later instance reaches Start.
	/// </summary>
	public static bool started = false;

	public static int versionIp = 0;

	public static Main main;

	public static global::CustomGuiRenderer Canvas;

	public static int numberQuit = 1;

	public static global::GameLauncher midlet;

	public static string mainThreadName;

	public static bool isIpod = false;

	public static bool isIphone4 = false;

	public static bool isWindowsPhone = false;

	public static bool isIPhone = false;

	public static bool IphoneVersionApp = false;

	public static string IMEI;

	/// <summary>
	/// Starts equal to PC_VERSION and is overwritten with PlatformFlags.Platform during setup.
	/// </summary>
	public static int typeClient = 4;

	public const sbyte PC_VERSION = 4;

	public const sbyte IP_APPSTORE = 5;

	public const sbyte WINDOWSPHONE = 6;

	public const sbyte IP_JB = 3;

	public static bool isMiniApp = true;

	public static int divisor = 1;

	private int fixedUpdateCount;

	private int guiFrameCount;

	/// <summary>
	/// Warm-up counter; FixedUpdate and OnGUI do nothing beyond the dialog update until it reaches
	/// 10.
	/// </summary>
	private int tickCount;

	/// <summary>
	/// Set by the setup methods so their body runs at most once per instance while it stays true.
	/// </summary>
	private bool isInitialized;

	public static int waitTick;

	public static int frameIndex;

	/// <summary>
	/// 0 means released and 1 means pressed; CheckInput uses it to pair each press with exactly one
	/// release.
	/// </summary>
	private int mouseState;

	public static bool isCompactDevice = true;

	/// <summary>
	/// Filled by the EnqueueRoutine methods and drained by Update in first-in, first-out order.
	/// </summary>
	private Queue<IEnumerator> routineQueue = new Queue<IEnumerator>();

	public static bool isResume;

	public static bool isQuitApp;

	private Vector2 lastPointer;

	/// <summary>
	/// Static backing field, so ActiveInstance and the GetParent methods return the same object
	/// whichever instance is asked.
	/// </summary>
	private static Main activeInstance;

	public Main ActiveInstance
	{
		get
		{
			return activeInstance;
		}
		private set
		{
			activeInstance = value;
		}
	}

	private void Awake()
	{
		// The bool cast uses Unity's object test, so a destroyed previous instance counts as
		// absent and the new one takes over.
		if ((bool)ActiveInstance && ActiveInstance != this)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		ActiveInstance = this;
		main = this;
		// Keeps the singleton alive across scene loads so its static state is not torn down.
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	private void Start()
	{
		if (!started)
		{
			if (Thread.CurrentThread.Name != "Main")
			{
				Thread.CurrentThread.Name = "Main";
			}
			mainThreadName = Thread.CurrentThread.Name;
			// PageReady and the graphics quality step below both depend on the same
			// ready-or-full-screen condition.
			global::GameLauncher.PageReady = global::PlatformFlags.IsReady || global::PlatformFlags.IsFullScreen;
			started = true;
			if (global::PlatformFlags.IsReady || global::PlatformFlags.IsFullScreen)
			{
				global::GameClient.LoadGraphicsQuality();
				global::PlatformUtility.ApplyResolution(global::GameClient.GraphicsQuality);
			}
		}
	}

	/// <summary>
	/// Starts every queued routine in the same frame rather than one per frame.
	/// </summary>
	private void Update()
	{
		while (routineQueue.Count > 0)
		{
			StartCoroutine(routineQueue.Dequeue());
		}
	}

	private void FixedUpdate()
	{
		global::DialogService.Update();
		tickCount++;
		if (tickCount < 10)
		{
			return;
		}
		global::AudioHub.Update();
		// Runs its body only on the first call, because it sets isInitialized. On the tenth tick
		// it therefore creates Canvas before OnGUI can pass its own tickCount check.
		setsizeChange();
		fixedUpdateCount++;
		global::Ticker.ReportEmpty();
		global::GameLauncher.State.ForwardShutdown();
		global::AssetReader.RetryStreamLoad();
		global::WebTextLoader.CompleteEmptyRequest();
		// Cycles through 1 to 8 and then 0, a period of nine ticks.
		frameIndex++;
		if (frameIndex > 8)
		{
			frameIndex = 0;
		}
		if (global::GameClient.PendingDisconnectNotice)
		{
			global::GameClient.PendingDisconnectNotice = false;
			string text = global::Strings.ConnectionLost;
			// A stored address longer than 10 characters replaces the default lost-connection text
			// and is cleared so it is shown once. A value of 10 characters or fewer leaves the
			// default text.
			if (global::GameClient.PendingServerAddress != null && global::GameClient.PendingServerAddress.Length > 10)
			{
				text = global::GameClient.PendingServerAddress;
				global::GameClient.PendingServerAddress = "";
			}
			bool flag = false;
			global::ObjectList options = new global::ObjectList();
			// Outside the login and server-select screens, QuaternarySlot is listed first and the
			// disconnect variant of the dialog is used. ConfirmOption is always appended last.
			if (global::GameClient.CurrentScreen != global::GameClient.LoginScreen && global::GameClient.CurrentScreen != global::GameClient.ServerSelectScreen)
			{
				options.PushBack(global::SharedState.QuaternarySlot);
				flag = true;
			}
			options.PushBack(global::GameClient.MainGameScreen.ConfirmOption);
			if (flag)
			{
				global::GameClient.ShowDisconnectDialog(text, options, false);
			}
			else
			{
				global::GameClient.ShowDialog(text, options, false);
			}
		}
	}

	private void OnGUI()
	{
		if (tickCount >= 10)
		{
			CheckInput();
			global::GameSession.DispatchMainQueue();
			// Drawing happens only on the Repaint event. Input handling above runs for every GUI
			// event.
			if (Event.current.type.Equals(EventType.Repaint))
			{
				Matrix4x4 matrix = GUI.matrix;
				// Shifts drawing right by the left safe-area inset, and the saved matrix is
				// restored before the edge bar is drawn.
				GUI.matrix = Matrix4x4.Translate(new Vector3(Screen.safeArea.x, 0f));
				global::GameLauncher.State.ForwardScaleNotify(Canvas);
				guiFrameCount++;
				Canvas.ResetState();
				Canvas.SetColor(new Color(0.2f, 0.2f, 0.2f, 0.6f));
				// Example: a smoothDeltaTime of 0.016 at timeScale 1 gives 62.5. Replace forces a
				// dot separator under cultures that format decimals with a comma.
				double fps = Math.Round((double)(1f / Time.smoothDeltaTime * Time.timeScale), 1);
				string text = fps.ToString("F1").Replace(',', '.');
				// Backing box is the measured text width plus 2 and 12 units tall, drawn behind
				// the text at the origin.
				Canvas.DrawRect(0, 0, global::TextTheme.Preset03.MeasureTextWidthWrap(text) + 2, 12);
				global::TextTheme.Preset03.DrawTextBlock(Canvas, text, 2, 0, 0);
				GUI.matrix = matrix;
				Canvas.SetColorFromInt(0);
				// Fills the left inset, in unshifted coordinates, with color value 0, covering the
				// full scaled height.
				Canvas.DrawRect(0, 0, (int)(Screen.safeArea.x / global::CustomGuiRenderer.Scale), global::InputRouter.ScaledHeight);
			}
		}
	}

	private void CheckInput()
	{
		if (Input.GetMouseButtonDown(0) && mouseState == 0)
		{
			mouseState = 1;
			// Screen pixels become canvas units: subtract the safe-area inset, divide by Scale,
			// flip y from the bottom-left origin and add BaseLine. Example: Screen.height 1080,
			// mouse y 80, Scale 2 and BaseLine 0 give y = 500.
			Vector3 vector = Input.mousePosition - new Vector3(Screen.safeArea.x, 0f);
			global::GameLauncher.State.OnMouseDragEnd((int)(vector.x / global::CustomGuiRenderer.Scale), (int)((Screen.height - vector.y) / global::CustomGuiRenderer.Scale) + global::CustomGuiRenderer.BaseLine);
			lastPointer.x = vector.x / global::CustomGuiRenderer.Scale;
			lastPointer.y = vector.y / global::CustomGuiRenderer.Scale + global::CustomGuiRenderer.BaseLine;
		}
		// Sent every frame while the button is held, including the frame of the press.
		if (Input.GetMouseButton(0))
		{
			Vector3 vector2 = Input.mousePosition - new Vector3(Screen.safeArea.x, 0f);
			global::GameLauncher.State.OnMouseDown((int)(vector2.x / global::CustomGuiRenderer.Scale), (int)((Screen.height - vector2.y) / global::CustomGuiRenderer.Scale) + global::CustomGuiRenderer.BaseLine);
			lastPointer.x = vector2.x / global::CustomGuiRenderer.Scale;
			lastPointer.y = vector2.y / global::CustomGuiRenderer.Scale + global::CustomGuiRenderer.BaseLine;
		}
		// Release is reported only after a press passed through the branch above, so stray
		// releases are ignored.
		if (Input.GetMouseButtonUp(0) && mouseState == 1)
		{
			mouseState = 0;
			Vector3 vector3 = Input.mousePosition - new Vector3(Screen.safeArea.x, 0f);
			lastPointer.x = vector3.x / global::CustomGuiRenderer.Scale;
			lastPointer.y = vector3.y / global::CustomGuiRenderer.Scale + global::CustomGuiRenderer.BaseLine;
			global::GameLauncher.State.OnDragStart((int)(vector3.x / global::CustomGuiRenderer.Scale), (int)((Screen.height - vector3.y) / global::CustomGuiRenderer.Scale) + global::CustomGuiRenderer.BaseLine);
		}
		if (Input.anyKeyDown && Event.current.type == EventType.KeyDown)
		{
			// A result of 0 means the key has no mapping, and such events are dropped below.
			int keyValue = global::KeyCodeValueMap.ReadKeyValueOrZero24(Event.current.keyCode);
			// With Shift held, the Minus and Alpha2 keys get the values 95 and 64 instead of their
			// mapped values.
			if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
			{
				switch (Event.current.keyCode)
				{
				case KeyCode.Minus:
					keyValue = 95;
					break;
				case KeyCode.Alpha2:
					keyValue = 64;
					break;
				}
			}
			if (keyValue != 0)
			{
				global::GameLauncher.State.ForwardCursorDrag(keyValue);
			}
		}
		// Key releases go to State.ForwardMouseWheel with the same mapping, while presses go to
		// ForwardCursorDrag.
		if (Event.current.type == EventType.KeyUp)
		{
			int releasedValue = global::KeyCodeValueMap.ReadKeyValueOrZero24(Event.current.keyCode);
			if (releasedValue != 0)
			{
				global::GameLauncher.State.ForwardMouseWheel(releasedValue);
			}
		}
	}

	/// <summary>
	/// The paused argument is ignored, so the application quits on a pause or a resume callback
	/// whenever isQuitApp is set.
	/// </summary>
	private void OnApplicationPause(bool paused)
	{
		if (isQuitApp)
		{
			Application.Quit();
		}
	}

	private void OnApplicationQuit()
	{
		Debug.LogWarning("APP QUIT");
		global::GameSession.GetSessionInstance().ResetAfterConnectFailure();
	}

	/// <summary>
	/// Resets the session before asking the platform to quit, so the reset happens while the
	/// process is still running.
	/// </summary>
	public static void exit()
	{
		global::GameSession.GetSessionInstance().ResetAfterConnectFailure();
		global::PlatformUtility.QuitApplication();
	}

	/// <summary>
	/// Each ReturnTo method ends a session through one of the GameSession accessors, by Disconnect
	/// or ResetAfterConnectFailure, and then quits the application.
	/// </summary>
	public static void ReturnToFriends()
	{
		global::GameSession.GetSession().Disconnect();
		global::PlatformUtility.QuitApplication();
	}

	public static void ReturnToHome()
	{
		global::GameSession.GetSessionC().Disconnect();
		global::PlatformUtility.QuitApplication();
	}

	public static void ReturnToLobby()
	{
		global::GameSession.GetSessionInstance().Disconnect();
		global::PlatformUtility.QuitApplication();
	}

	public static void ReturnToProfile()
	{
		global::GameSession.GetSession().Disconnect();
		global::PlatformUtility.QuitApplication();
	}

	public static void ReturnToTitle()
	{
		global::GameSession.GetSessionB().ResetAfterConnectFailure();
		global::PlatformUtility.QuitApplication();
	}

	public static void ReturnToShop()
	{
		global::GameSession.GetSessionC().Disconnect();
		global::PlatformUtility.QuitApplication();
	}

	public static void ReturnToRanking()
	{
		global::GameSession.GetSessionC().ResetAfterConnectFailure();
		global::PlatformUtility.QuitApplication();
	}

	public static void ReturnToBattle()
	{
		global::GameSession.GetSession().ResetAfterConnectFailure();
		global::PlatformUtility.QuitApplication();
	}

	public static void ReturnToMap()
	{
		global::GameSession.GetSession().Disconnect();
		global::PlatformUtility.QuitApplication();
	}

	/// <summary>
	/// Only acts while text capture is active. It sets IsSecure on the current native keyboard,
	/// then drops the reference, so the setting must come first.
	/// </summary>
	public static void closeKeyBoard()
	{
		if (global::TextInputRequest.IsCaptureActive)
		{
			global::TextInputField.NativeKeyboard.IsSecure = false;
			global::TextInputField.NativeKeyboard = null;
		}
	}

	/// <summary>
	/// The Shown variants set IsSecure to false before releasing the keyboard.
	/// </summary>
	public static void ApplyKeyboardShown()
	{
		if (global::TextInputRequest.IsCaptureActive)
		{
			global::TextInputField.NativeKeyboard.IsSecure = false;
			global::TextInputField.NativeKeyboard = null;
		}
	}

	public static void ApplyKeyboardShownAgain()
	{
		if (global::TextInputRequest.IsCaptureActive)
		{
			global::TextInputField.NativeKeyboard.IsSecure = false;
			global::TextInputField.NativeKeyboard = null;
		}
	}

	public static void ApplyKeyboardShownThird()
	{
		if (global::TextInputRequest.IsCaptureActive)
		{
			global::TextInputField.NativeKeyboard.IsSecure = false;
			global::TextInputField.NativeKeyboard = null;
		}
	}

	/// <summary>
	/// The Hidden variants set IsSecure to true before releasing the keyboard.
	/// </summary>
	public static void ApplyKeyboardHidden()
	{
		if (global::TextInputRequest.IsCaptureActive)
		{
			global::TextInputField.NativeKeyboard.IsSecure = true;
			global::TextInputField.NativeKeyboard = null;
		}
	}

	public static void ApplyKeyboardHiddenAgain()
	{
		if (global::TextInputRequest.IsCaptureActive)
		{
			global::TextInputField.NativeKeyboard.IsSecure = true;
			global::TextInputField.NativeKeyboard = null;
		}
	}

	public static void ApplyKeyboardHiddenThird()
	{
		if (global::TextInputRequest.IsCaptureActive)
		{
			global::TextInputField.NativeKeyboard.IsSecure = true;
			global::TextInputField.NativeKeyboard = null;
		}
	}

	public static void ApplyKeyboardHiddenFourth()
	{
		if (global::TextInputRequest.IsCaptureActive)
		{
			global::TextInputField.NativeKeyboard.IsSecure = true;
			global::TextInputField.NativeKeyboard = null;
		}
	}

	/// <summary>
	/// Every method from here to IsDesktopDevice returns true when the platform does not report a
	/// low-end device.
	/// </summary>
	public static bool detectCompactDevice()
	{
		return !global::PlatformUtility.IsLowEndDevice();
	}

	public static bool IsPhoneDevice()
	{
		return !global::PlatformUtility.IsLowEndDevice();
	}

	public static bool IsLandscapeDevice()
	{
		return !global::PlatformUtility.IsLowEndDevice();
	}

	public static bool IsWebDevice()
	{
		return !global::PlatformUtility.IsLowEndDevice();
	}

	public static bool IsDesktopDevice()
	{
		return !global::PlatformUtility.IsLowEndDevice();
	}

	/// <summary>
	/// Comparing with true returns the low-end flag unchanged, and IsTabletDevice, IsCloudReady and
	/// IsSocialReady do the same.
	/// </summary>
	public static bool IsLowEndDevice()
	{
		bool expected = true;
		bool lowEnd = global::PlatformUtility.IsLowEndDevice();
		return lowEnd == expected;
	}

	public static bool IsTabletDevice()
	{
		bool expected = true;
		bool lowEnd = global::PlatformUtility.IsLowEndDevice();
		return lowEnd == expected;
	}

	public static bool IsCloudReady()
	{
		bool expected = true;
		bool lowEnd = global::PlatformUtility.IsLowEndDevice();
		return lowEnd == expected;
	}

	public static bool IsSocialReady()
	{
		bool expected = true;
		bool lowEnd = global::PlatformUtility.IsLowEndDevice();
		return lowEnd == expected;
	}

	/// <summary>
	/// This and the next four readiness checks all return the platform's mobile flag.
	/// </summary>
	public static bool checkCanSendSMS()
	{
		return global::PlatformFlags.IsMobile;
	}

	public static bool IsSmsReady()
	{
		return global::PlatformFlags.IsMobile;
	}

	public static bool IsPaymentReady()
	{
		return global::PlatformFlags.IsMobile;
	}

	public static bool IsAdReady()
	{
		return global::PlatformFlags.IsMobile;
	}

	public static bool IsStoreReady()
	{
		return global::PlatformFlags.IsMobile;
	}

	/// <summary>
	/// Empty body; calling this or the hooks below has no effect.
	/// </summary>
	public static void setBackupIcloud(string path)
	{
	}

	public static void EmptyStringHookA(string value)
	{
	}

	public static void EmptyStringHookB(string value)
	{
	}

	public static void EmptyStringHookC(string value)
	{
	}

	public static void EmptyStringHookD(string value)
	{
	}

	public void doClearRMS()
	{
	}

	public void EmptyHookA()
	{
	}

	public void EmptyHookB()
	{
	}

	public void EmptyHookC()
	{
	}

	public void EmptyHookD()
	{
	}

	public void EmptyHookE()
	{
	}

	/// <summary>
	/// Each EnqueueRoutine method adds to the same queue, and the routine starts on the next Update
	/// of this instance.
	/// </summary>
	internal void EnqueueRoutineA(IEnumerator routine)
	{
		routineQueue.Enqueue(routine);
	}

	internal void EnqueueRoutineB(IEnumerator routine)
	{
		routineQueue.Enqueue(routine);
	}

	internal void EnqueueRoutineC(IEnumerator routine)
	{
		routineQueue.Enqueue(routine);
	}

	internal void EnqueueRoutineD(IEnumerator routine)
	{
		routineQueue.Enqueue(routine);
	}

	internal void EnqueueRoutineE(IEnumerator routine)
	{
		routineQueue.Enqueue(routine);
	}

	internal void EnqueueRoutineF(IEnumerator routine)
	{
		routineQueue.Enqueue(routine);
	}

	internal void EnqueueRoutineG(IEnumerator routine)
	{
		routineQueue.Enqueue(routine);
	}

	internal void EnqueueRoutineH(IEnumerator routine)
	{
		routineQueue.Enqueue(routine);
	}

	internal void EnqueueRoutineI(IEnumerator routine)
	{
		routineQueue.Enqueue(routine);
	}

	internal void EnqueueRoutineJ(IEnumerator routine)
	{
		routineQueue.Enqueue(routine);
	}

	internal void EnqueueRoutineK(IEnumerator routine)
	{
		routineQueue.Enqueue(routine);
	}

	internal void EnqueueRoutineL(IEnumerator routine)
	{
		routineQueue.Enqueue(routine);
	}

	internal void EnqueueRoutineM(IEnumerator routine)
	{
		routineQueue.Enqueue(routine);
	}

	/// <summary>
	/// The GetParent methods ignore the instance they are called on and return the static active
	/// instance, which may be null before Awake.
	/// </summary>
	public Main GetParentA()
	{
		return activeInstance;
	}

	public Main GetParentB()
	{
		return activeInstance;
	}

	public Main GetParentC()
	{
		return activeInstance;
	}

	public Main GetParentD()
	{
		return activeInstance;
	}

	/// <summary>
	/// One-time setup that the tenth FixedUpdate triggers. useGUILayout set to false lets Unity
	/// skip the layout pass for this object's OnGUI. isInitialized is set early, so later calls
	/// return before repeating any of the steps.
	/// </summary>
	public void setsizeChange()
	{
		if (isInitialized)
		{
			return;
		}
		global::PlatformUtility.ApplyRuntimeSettings();
		base.useGUILayout = false;
		isCompactDevice = detectCompactDevice();
		if ((bool)main == false)
		{
			main = this;
		}
		isInitialized = true;
		global::ScreenScaler.InitScreenLayout07();
		IMEI = global::PlatformUtility.GetDeviceId();
		typeClient = (int)global::PlatformFlags.Platform;
		// The model name is lowercased and the searched strings are lowercase, so the match
		// ignores case.
		string text = SystemInfo.deviceModel.ToLower();
		if (text.Contains("ipod"))
		{
			isIpod = true;
		}
		if (text.Contains("iphone4"))
		{
			isIphone4 = true;
		}
		// Canvas must exist before OnGUI draws, and EnsureLineMaterial runs last, on the new
		// renderer.
		Canvas = new global::CustomGuiRenderer();
		midlet = new global::GameLauncher();
		global::HaiTacWebInputReceiver.Ensure();
		global::TuningPresets.ApplyPreset49();
		Canvas.EnsureLineMaterial();
	}

	/// <summary>
	/// Same sequence as setsizeChange but keeps GUI layout on. It takes the compact flag from
	/// IsLowEndDevice, uses layout 04 and CreateBlankMaterial, and does not call
	/// HaiTacWebInputReceiver.Ensure.
	/// </summary>
	public void SetupGameA()
	{
		if (isInitialized)
		{
			return;
		}
		global::PlatformUtility.ApplyRuntimeSettings();
		base.useGUILayout = true;
		isCompactDevice = IsLowEndDevice();
		if ((bool)main == false)
		{
			main = this;
		}
		isInitialized = true;
		global::ScreenScaler.InitScreenLayout04();
		IMEI = global::PlatformUtility.GetDeviceId();
		typeClient = (int)global::PlatformFlags.Platform;
		string text = SystemInfo.deviceModel.ToLower();
		if (text.Contains(""))
		{
			isIpod = true;
		}
		if (text.Contains("Tắt trạng thái đồ sát"))
		{
			isIphone4 = false;
		}
		Canvas = new global::CustomGuiRenderer();
		midlet = new global::GameLauncher();
		global::TuningPresets.ApplyPreset49();
		Canvas.CreateBlankMaterial();
	}

	/// <summary>
	/// Same sequence as setsizeChange with layout 08, the compact flag from IsLandscapeDevice, and
	/// no HaiTacWebInputReceiver.Ensure.
	/// </summary>
	public void SetupGameB()
	{
		if (isInitialized)
		{
			return;
		}
		global::PlatformUtility.ApplyRuntimeSettings();
		base.useGUILayout = false;
		isCompactDevice = IsLandscapeDevice();
		if ((bool)main == false)
		{
			main = this;
		}
		isInitialized = true;
		global::ScreenScaler.InitScreenLayout08();
		IMEI = global::PlatformUtility.GetDeviceId();
		typeClient = (int)global::PlatformFlags.Platform;
		string text = SystemInfo.deviceModel.ToLower();
		if (text.Contains("NHAP IP"))
		{
			isIpod = false;
		}
		if (text.Contains("Do you want to add 1 point here."))
		{
			isIphone4 = true;
		}
		Canvas = new global::CustomGuiRenderer();
		midlet = new global::GameLauncher();
		global::TuningPresets.ApplyPreset49();
		Canvas.EnsureLineMaterial();
	}

	/// <summary>
	/// Runs the setup sequence with layout 17, the compact flag from IsTabletDevice, and
	/// CreateMaterial on the new renderer.
	/// </summary>
	public void SetupGameC()
	{
		if (isInitialized)
		{
			return;
		}
		global::PlatformUtility.ApplyRuntimeSettings();
		base.useGUILayout = false;
		isCompactDevice = IsTabletDevice();
		if ((bool)main == false)
		{
			main = this;
		}
		isInitialized = false;
		global::ScreenScaler.InitScreenLayout17();
		IMEI = global::PlatformUtility.GetDeviceId();
		typeClient = (int)global::PlatformFlags.Platform;
		string text = SystemInfo.deviceModel.ToLower();
		if (text.Contains("Level: "))
		{
			isIpod = true;
		}
		if (text.Contains("/interface/bordericon.png"))
		{
			isIphone4 = false;
		}
		Canvas = new global::CustomGuiRenderer();
		midlet = new global::GameLauncher();
		global::TuningPresets.ApplyPreset49();
		Canvas.CreateMaterial();
	}

	/// <summary>
	/// Runs the setup sequence with GUI layout on, layout 10, the compact flag from
	/// IsLandscapeDevice, and EnsureLineMaterial.
	/// </summary>
	public void SetupGameD()
	{
		if (isInitialized)
		{
			return;
		}
		global::PlatformUtility.ApplyRuntimeSettings();
		base.useGUILayout = true;
		isCompactDevice = IsLandscapeDevice();
		if ((bool)main == false)
		{
			main = this;
		}
		isInitialized = false;
		global::ScreenScaler.InitScreenLayout10();
		IMEI = global::PlatformUtility.GetDeviceId();
		typeClient = (int)global::PlatformFlags.Platform;
		string text = SystemInfo.deviceModel.ToLower();
		if (text.Contains(" tienDatCuoc = "))
		{
			isIpod = false;
		}
		if (text.Contains(" WHEN GETTING "))
		{
			isIphone4 = true;
		}
		Canvas = new global::CustomGuiRenderer();
		midlet = new global::GameLauncher();
		global::TuningPresets.ApplyPreset49();
		Canvas.EnsureLineMaterial();
	}

	/// <summary>
	/// Same one-time sequence with GUI layout on, layout 01, the compact flag from
	/// IsLandscapeDevice, and CreateBlankMaterial.
	/// </summary>
	public void SetupGameE()
	{
		if (isInitialized)
		{
			return;
		}
		global::PlatformUtility.ApplyRuntimeSettings();
		base.useGUILayout = true;
		isCompactDevice = IsLandscapeDevice();
		if ((bool)main == false)
		{
			main = this;
		}
		isInitialized = true;
		global::ScreenScaler.InitScreenLayout01();
		IMEI = global::PlatformUtility.GetDeviceId();
		typeClient = (int)global::PlatformFlags.Platform;
		string text = SystemInfo.deviceModel.ToLower();
		if (text.Contains("/bg/b140.png"))
		{
			isIpod = false;
		}
		if (text.Contains("Thuyền viên"))
		{
			isIphone4 = true;
		}
		Canvas = new global::CustomGuiRenderer();
		midlet = new global::GameLauncher();
		global::TuningPresets.ApplyPreset49();
		Canvas.CreateBlankMaterial();
	}
}
