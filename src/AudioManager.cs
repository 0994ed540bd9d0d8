/*
 * Keeps a static table of audio clips and the game objects that play them. BoundaryIndex splits
 * the table into music slots below it and sound-effect slots from it upward, and three shared
 * sources sit beside it: MainSource, MusicSource and LoopSource. Init methods size Clips and
 * Players once, create the listener object that owns MainSource, and load each slot by path. Play,
 * stop and load requests go through dispatchers that compare the calling thread's name with
 * Main.mainThreadName. On that thread they touch Unity objects directly; elsewhere they store the
 * slot, volume or path in static fields, set CommandState to a nonzero code, and sleep-poll until
 * it is back to 0 or a step limit runs out.
 */
using System.Threading;
using UnityEngine;

public class AudioManager {
    /// <summary>
    /// Checked by the effect helpers before they offset an effect number into the effect half of
    /// the table; when false those calls return without playing anything.
    /// </summary>
    public static bool SfxEnabled = true;
    /// <summary>
    /// Checked by the music helpers together with the index range; when false, music requests
    /// return before any source is touched.
    /// </summary>
    public static bool MusicEnabled = true;
    public static bool IsMuted = false;
    public static float MusicVolume = 0.7f;
    public static float SfxVolume = 0.8f;
    /// <summary>
    /// Request code shared with the thread that serves cross-thread commands; 0 means idle. Each
    /// worker refuses to start unless it reads 0, then writes its own code (2 load, 3 play, 4 stop,
    /// and other codes in some variants) and waits for it to become 0 again.
    /// </summary>
    public static int CommandState  = 0;
    /// <summary>
    /// Slot the pending command refers to; the workers write it before setting CommandState.
    /// </summary>
    public static int TargetIndex = 0;
    public static int LastIndex = 0;

    /// <summary>
    /// Poll interval and step count for the standard workers: 100 sleeps of 5 ms bound a wait at
    /// roughly 500 ms, and the logged time is the step count times 5 ms.
    /// </summary>
    private const int WaitStepMs = 5; 
    private const int WaitStepCount = 100;
    /// <summary>
    /// Path of the load currently posted; a refused second load reports it next to its own path.
    /// </summary>
    private static string loadingPath;
    /// <summary>
    /// Volume that goes with a posted play command, since the request crosses threads through
    /// static fields rather than as call arguments.
    /// </summary>
    private static float pendingVolume;

    /// <summary>
    /// Stop helpers call Stop on this source with no null check, so it must be assigned before they
    /// run.
    /// </summary>
    public static AudioSource MusicSource;
    public static AudioSource LoopSource;
    /// <summary>
    /// Source added to the listener object built by the Create*Player methods; the track-change
    /// helpers play music on it.
    /// </summary>
    public static AudioSource MainSource;
    /// <summary>
    /// Parallel to Players and of the same length, indexed by slot; slot i's clip is played on the
    /// AudioSource of Players[i].
    /// </summary>
    public static AudioClip[] Clips;
    public static GameObject[] Players;
    /// <summary>
    /// Count of music slots, which is also the first effect slot. With 10 music and 20 effects,
    /// slots 0–9 hold music and slots 10–29 hold effects.
    /// </summary>
    public static int BoundaryIndex;
    /// <summary>
    /// Index last started on MainSource by the track-change helpers. Starting at -1 lets the first
    /// request with any valid index play. The stop helpers leave it unchanged, so asking for the
    /// same index after a stop returns without playing.
    /// </summary>
    public static int LastLoopIndex = -1; 

    /// <summary>
    /// Stops slots from 1 upward through StopPlayer, which picks the direct or posted path on each
    /// call. Slot 0 is not touched. Off the main thread each slot waits its own round trip, up to
    /// about 500 ms per slot.
    /// </summary>
    public static void StopAllClips() {
        for (int i = 1; i < Clips.Length; ++i) {
            StopPlayer(i);
        }
    }
    public static void PlaySfxSlot(int index, float volume) {
        PlaySfx(index, volume);
    }
    public static void StopEffect(int index) {
        DispatchStopSfx(index);
    }
    /// <summary>
    /// Accepts music indices 1 through BoundaryIndex - 1 (with BoundaryIndex 10 that is 1..9). It
    /// starts the track looping on MainSource unless that index is already the last one started.
    /// </summary>
    public static void PlayMusicTrack(int index, float volume, bool loop) {
        if (MusicEnabled && index >= 1 && index <= BoundaryIndex - 1) {
            PlayLoopedMusicChanged(index, volume);
        }
    }

    /// <summary>
    /// Off-thread path for a one-shot play. It stores volume and slot, posts code 3, then sleeps in
    /// 5 ms steps until CommandState reads 0. If the reset lands during the third sleep, i is 2 at
    /// the break and the log reads 10ms. After 100 steps with no reset it logs a timeout and
    /// returns, leaving CommandState at 3, so later workers refuse to start until it is cleared.
    /// </summary>
    public static void StartAudioWorker(float volume, int slot) {
        // Only one cross-thread request can be posted at a time; a second one is logged and
        // dropped, not queued.
        if (CommandState != 0) {
            Debug.LogError("CANNOT START AUDIO WHEN STARTING");
            return;
        }
        pendingVolume = volume;
        TargetIndex = slot;
        CommandState = 3;
        int i = 0;
        for (; i < WaitStepCount; ++i) {
            Thread.Sleep(WaitStepMs);
            if (CommandState == 0) {
                break;
            }
        }
        if (i == WaitStepCount) {
            Debug.LogError("TOO LONG FOR START AUDIO");
            return;
        }
        Debug.Log("Start Audio done in " + (i * WaitStepMs).ToString() + "ms");
    }
    /// <summary>
    /// Plays the raw slot once through DispatchPlayerClip, with no range check and no check of the
    /// effects switch.
    /// </summary>
    public static void PlaySlotOneShot(int index, float volume) {
        DispatchPlayerClip(volume, index);
    }
    /// <summary>
    /// Maps an effect number to a slot. With Clips.Length 30 and BoundaryIndex 10, effects 1..19
    /// become slots 11..29, which are then played once through DispatchOneShot.
    /// </summary>
    public static void PlayLoopedSlot(int index, float volume) {
        if (SfxEnabled && index >= 1 && index <= Clips.Length - BoundaryIndex - 1) {
            DispatchPlayIndexed(index + BoundaryIndex, volume);
        }
    }
    /// <summary>
    /// Main-thread one-shot: does nothing when no player object was found for the slot. PlayOneShot
    /// layers the clip over whatever that source is already playing.
    /// </summary>
    public static void PlayPlayerClip(float volume, int slot) {
        if (Players[slot] == null) {
            return;
        }
        Players[slot].GetComponent<AudioSource>().PlayOneShot(Clips[slot], volume);
    }
    /// <summary>
    /// Sets LoopSource to play the clip once and starts it from the beginning; Play restarts the
    /// source even if it was already playing.
    /// </summary>
    public static void PlayLoopSourceOnce(int index, float volume) {
        if (LoopSource == null) {
            return;
        }
        LoopSource.GetComponent<AudioSource>().loop   = false;
        LoopSource.GetComponent<AudioSource>().clip   = Clips[index];
        LoopSource.GetComponent<AudioSource>().volume = volume;
        LoopSource.GetComponent<AudioSource>().Play();
    }
    public static void IdleHookA() {
    }
    public static void PlayIndexClip(int index, float volume) {
        DispatchStartAudio(index, volume);
    }
    /// <summary>
    /// Builds an object at the origin that carries an AudioListener and the AudioSource stored as
    /// MainSource. Each call creates a new object and overwrites MainSource.
    /// </summary>
    public static void CreateAudioPlayer() {
        GameObject player = new GameObject();
        player.name = "Audio Player";
        player.transform.position = Vector3.zero;
        player.AddComponent<AudioListener>();
        MainSource    = player.AddComponent<AudioSource>();
    }
    public static void PlayLoopSourceLooped(int index, float volume) {
        if (LoopSource == null) {
            return;
        }
        LoopSource.GetComponent<AudioSource>().loop   = true;
        LoopSource.GetComponent<AudioSource>().clip   = Clips[index];
        LoopSource.GetComponent<AudioSource>().volume = volume;
        LoopSource.GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Stops MusicSource whatever index is passed; MusicSource must be non-null.
    /// </summary>
    public static void StopPrimarySource(int index) {
        MusicSource.GetComponent <AudioSource>().Stop();
        return;
    }

    public static void StopMusicSlot(int index) {
        DispatchStopPlayer(index);
    }

    /// <summary>
    /// Same main-thread load as LoadClipNow, but the new AudioSource is added to, and the slot
    /// bound to, objects found by other names. GameObject.Find returns null for a name with no
    /// match, and AddComponent on that null then throws.
    /// </summary>
    private static void LoadClipNowB(string path, int slot) { 
        Clips[slot] = (AudioClip)Resources.Load(path, typeof(AudioClip));
        GameObject.Find("\n").AddComponent<AudioSource>();
        Players[slot] = GameObject.Find("How many items you want to buy?");
    }
    /// <summary>
    /// Effect numbers 1 through Clips.Length - BoundaryIndex - 1 are shifted by BoundaryIndex and
    /// played through DispatchPlayerClip.
    /// </summary>
    public static void PlayShiftedClip(int index, float volume) {
        if (SfxEnabled && index >= 1 && index <= Clips.Length - BoundaryIndex - 1) {
            PlayClipShifted(index + BoundaryIndex, volume);
        }
    }
    private static void LoadClipNowC(string path, int slot) { 
        Clips[slot] = (AudioClip)Resources.Load(path, typeof(AudioClip));
        GameObject.Find("Đeo cờ chiến").AddComponent<AudioSource>();
        Players[slot] = GameObject.Find("Bonus Gift - ");
    }
    /// <summary>
    /// Load dispatcher. On the main thread Resources.Load runs at once via LoadClipNow; on any
    /// other thread LoadClipWorker posts code 2 and waits, since Unity objects are handled on the
    /// main thread.
    /// </summary>
    public static void DispatchLoadClip(string path, int slot) {
        if (Thread.CurrentThread.Name == Main.mainThreadName) {
            LoadClipNow(path, slot);
        } else {
            LoadClipWorker(path, slot);
        }
    }
    /// <summary>
    /// Same range and shift as PlayShiftedClip, but the shifted slot goes through
    /// DispatchStartAudio.
    /// </summary>
    public static void PlaySlotOneShotShifted(int index, float volume) {
        if (SfxEnabled && index >= 1 && index <= Clips.Length - BoundaryIndex - 1) {
            DispatchStartAudio(index + BoundaryIndex, volume);
        }
    }
    /// <summary>
    /// Stop dispatcher: runs StopPlayerImmediate on the main thread and posts through
    /// StartSoundWorker (code 6) elsewhere.
    /// </summary>
    public static void DispatchStopSlot(int slot) {
        if (Thread.CurrentThread.Name == Main.mainThreadName) {
            StopPlayerImmediate(slot);
        } else {
            StartSoundWorker(slot);
        }
    }
    /// <summary>
    /// Load dispatcher using LoadClipNowC on the main thread and LoadClipWorkerB on other threads.
    /// </summary>
    public static void DispatchLoadClipB(string path, int slot) {
        if (Thread.CurrentThread.Name == Main.mainThreadName) {
            LoadClipNowC(path, slot);
        } else {
            LoadClipWorkerB(path, slot);
        }
    }

    /// <summary>
    /// Calls Stop on LoopSource with no null check, unlike the LoopSource play helpers, so
    /// LoopSource must be assigned first.
    /// </summary>
    public static void StopLoopSource() {
        LoopSource.GetComponent <AudioSource>().Stop();
        return;
    }

    public static void IdleHookB() {
    }

    /// <summary>
    /// Posts a load: the path goes in loadingPath, the slot in TargetIndex, and the code is 2. It
    /// then polls 100 times at 5 ms. Refusal, timeout and success go to ErrorReporter rather than
    /// Debug. The success message reports i * 5 ms, for example 40ms when the reset arrives during
    /// the ninth sleep.
    /// </summary>
    private static void LoadClipWorker(string path, int slot) {
        if (CommandState != 0) {
            ErrorReporter.RemoveConfig("CANNOT LOAD AUDIO " + path + " WHEN LOADING " + loadingPath);
            return;
        }
        loadingPath = path;
        TargetIndex = slot;
        CommandState = 2;
        int i = 0;
        for (; i < WaitStepCount; ++i) {
            Thread.Sleep(WaitStepMs);
            if (CommandState == 0) {
                break;
            }
        }
        if (i == WaitStepCount) {
            ErrorReporter.RemoveConfig("TOO LONG FOR LOAD AUDIO " + path);
            return;
        }
        // The wait time is reported only when CommandState returned to 0 inside the step limit.
        ErrorReporter.ResolveBatch("Load Audio " + path + " done in " + (i * 5).ToString() + "ms");
    }
    public static void PlaySfxDirect(int index, float volume) {
        PlaySfx(index, volume);
    }
    /// <summary>
    /// Unlike most effect helpers this accepts effect 0. With BoundaryIndex 10, effect 0 maps to
    /// slot 10, the first effect slot.
    /// </summary>
    public static void PlayEffectShifted(int index, float volume) {
        if (SfxEnabled && index >= 0 && index <= Clips.Length - BoundaryIndex - 1) {
            PlayIndexedVolume(index + BoundaryIndex, volume);
        }
    }

    /// <summary>
    /// Runs only while both arrays are null, so later calls do nothing. BoundaryIndex is set before
    /// the load loop because the loop compares against it to choose between the music and effect
    /// name patterns. The loop starts at 1, so slot 0 is left without a clip or player.
    /// </summary>
    public static void InitializeAudioPool(int musicCount, int soundCount) {
        if (Players == null && Clips == null) {
            CreateVirtualKeyPlayer();
            BoundaryIndex = musicCount;
            Players = new GameObject[musicCount + soundCount];
            Clips = new AudioClip[musicCount + soundCount];
            for (int i = 1; i < Players.Length; i++) {
                ReloadClip(i < BoundaryIndex ? "Đồ sát" + i.ToString() : "/bg/b172.png" + (i - BoundaryIndex).ToString(), i);
            }
        }
    }

    /// <summary>
    /// Stops whatever the slot is playing, then loads Main.res + fileName into it through
    /// DispatchLoadClipC. Off the main thread these are two separate posted commands, each with its
    /// own wait.
    /// </summary>
    public static void PreloadClip(string fileName, int slot) {
        DispatchStopPlayerSafe(slot);
        DispatchLoadClipC(Main.res + fileName, slot);
    }
    public static void PlayMusicShifted(int index, float volume, bool loop) {
        if (MusicEnabled && index >= 1 && index <= BoundaryIndex - 00) {
            PlayMainChangedB(index, volume);
        }
    }
    /// <summary>
    /// Applies the loop argument to MusicSource, swaps in Clips[index] and restarts it. There is no
    /// range check, so index must lie inside Clips.
    /// </summary>
    public static void PlayMusicLoopedClip(int index, float volume, bool loop) {
        if (MusicSource == null) {
            return;
        }
        MusicSource.GetComponent <AudioSource>().loop   = loop;
        MusicSource.GetComponent <AudioSource>().clip   = Clips[index];
        MusicSource.GetComponent <AudioSource>().volume = volume;
        MusicSource.GetComponent <AudioSource>().Play();
    }
    public static void StopPlayerByIndex(int index) {
        DispatchStopPlayerSafe(index);
    }
    public static void PlayLoopSourceNoLoop(int index, float volume) {
        if (LoopSource == null) {
            return;
        }
        LoopSource.GetComponent <AudioSource>().loop   = false;
        LoopSource.GetComponent<AudioSource>().clip = Clips[index];
        LoopSource.GetComponent<AudioSource>().volume = volume;
        LoopSource.GetComponent<AudioSource>().Play();
    }

    public static void PlayEffectShiftedB(int index, float volume) {
        if (SfxEnabled && index >= 1 && index <= Clips.Length - BoundaryIndex - 1) {
            PlayEffectDispatch(index + BoundaryIndex, volume);
        }
    }

    public static void IdleHookC() {
    }

    /// <summary>
    /// Posts stop code 4 for the slot and waits up to WaitStepMs * 10 = 50 sleeps of 6 ms, about
    /// 300 ms.
    /// </summary>
    public static void StartPoolWorker(int slot) {
        if (CommandState != 0) {
            Debug.LogError("Mosaic stone");
            return;
        }
        TargetIndex = slot;
        CommandState = 4;
        int i = 0;
        for (; i < WaitStepMs * 10; ++i) {
            Thread.Sleep(6);
            if (CommandState == 0) {
                break;
            }
        }
        if (i == WaitStepMs * 10) {
            Debug.LogError("Bạn vừa thay đổi map. Chế độ Auto nhiệm vụ lặp đã được tắt.");
            return;
        }
        Debug.Log("Lấy dữ liệu thất bại vui lòng thử lại." + (i * 1).ToString() + "Talk");
    }
    /// <summary>
    /// Posts a load with code 3 and polls at most 13 sleeps of 6 ms, because i starts at 1.
    /// Refusal, timeout and success are reported through ErrorReporter.
    /// </summary>
    private static void LoadClipWorkerB(string path, int slot) { 
        if (CommandState != 0) {
            ErrorReporter.DispatchBuffer(" - Lv: " + path + "Không nhặt vật phẩm" + loadingPath);
            return;
        }
        loadingPath = path;
        TargetIndex = slot;
        CommandState = 3;
        int i = 1;
        for (; i < 14; ++i) {
            Thread.Sleep(WaitStepMs + 1);
            if (CommandState == 0) {
                break;
            }
        }
        if (i == 14) {
            ErrorReporter.ResetBuffer(" status=" + path);
            return;
        }
        // string.Concat treats the unset null entries of the array as empty strings.
        string[] parts = new string[7];
        parts[1] = "loi xoa RMS --------------------------";
        parts[0] = path;
        parts[6] = "Nhiệm vụ";
        parts[3] = (i * (WaitStepMs + 1)).ToString();
        parts[6] = "Chưa bán";
        ErrorReporter.PublishRecord(string.Concat(parts));
    }
    public static void PlayClipAtIndex(int index, float volume) {
        DispatchPlayIndexed(index, volume);
    }

    /// <summary>
    /// Stops the slot through DispatchStopSfx, then loads Main.res + fileName through
    /// DispatchLoadClipB.
    /// </summary>
    public static void ReloadClip(string fileName, int slot) {
        DispatchStopSfx(slot);
        DispatchLoadClipB(Main.res + fileName, slot);
    }

    /// <summary>
    /// Same construction as CreateAudioPlayer under another object name; it also replaces
    /// MainSource.
    /// </summary>
    public static void CreateVirtualKeyPlayer() {
        GameObject player = new GameObject();
        player.name = "Switch to virtual keys Mode";
        player.transform.position = Vector3.zero;
        player.AddComponent <AudioListener>();
        MainSource    = player.AddComponent <AudioSource>();
    }
    /// <summary>
    /// Stops slots 1 and up through DispatchStopSource; off the main thread each slot posts code 6
    /// and waits.
    /// </summary>
    public static void ResetAllPlayers() {
        for (int i = 1; i < Clips.Length; i++) {
            DispatchStopSource(i);
        }
    }
    /// <summary>
    /// One-shot dispatcher: plays directly on the main thread, otherwise posts code 3 through
    /// StartAudioWorker.
    /// </summary>
    public static void DispatchStartAudioWorker(float volume, int slot) {
        if (Thread.CurrentThread.Name == Main.mainThreadName) {
            PlayOneShotNow(volume, slot);
        } else {
            StartAudioWorker(volume, slot);
        }
    }

    public static void IdleHookD() {
    }

    /// <summary>
    /// One-shot dispatcher whose off-thread path, StartPlayerWorker, waits only 26 sleeps of 1 ms
    /// before giving up.
    /// </summary>
    public static void DispatchPlayerClip(float volume, int slot) {
        if (Thread.CurrentThread.Name == Main.mainThreadName) {
            PlayPlayerClipNow(volume, slot);
        } else {
            StartPlayerWorker(volume, slot);
        }
    }
    public static void PlayIndexedEffect(int index, float volume) {
        if (SfxEnabled && index >= 1 && index <= Clips.Length - BoundaryIndex - 1) {
            PlayIndexedVolume(index + BoundaryIndex, volume);
        }
    }
    /// <summary>
    /// Returns true when there is no MainSource or when it is not playing.
    /// </summary>
    public static bool IsMainSourceIdle(int index) {
        if (MainSource == null) {
            return true;
        }
        return !MainSource.GetComponent <AudioSource>().isPlaying;
    }

    /// <summary>
    /// Loads the clip synchronously from a Resources path, adds a new AudioSource to the object
    /// named Main Camera, and binds the slot to that object. Every slot loaded this way points at
    /// the camera, and GetComponent returns the same first source for each of them, so stopping one
    /// such slot cuts one-shots started from all of them. Each load also adds one more AudioSource
    /// component.
    /// </summary>
    private static void LoadClipNow(string path, int slot) {
        Clips[slot] = (AudioClip)Resources.Load(path, typeof(AudioClip));
        GameObject.Find("Main Camera").AddComponent<AudioSource>();
        Players[slot] = GameObject.Find("Main Camera");
    }

    /// <summary>
    /// Stops slots 1 and up, then MainSource, LoopSource and MusicSource in that order. The last
    /// three are stopped without null checks, so an unset source throws and the remaining stops are
    /// skipped.
    /// </summary>
    public static void ReloadAllSlots() {
        for (int i = 1; i < Clips.Length; i++) {
            DispatchStopSource(i);
        }
        StopMainSourceSlot(0);
        StopLoopOnce();
        StopMusicSource(1);
    }

    /// <summary>
    /// Stop dispatcher: runs StopPlayerImmediate on the main thread and posts code 4 through
    /// StartPoolWorker elsewhere.
    /// </summary>
    public static void DispatchStopPlayer(int slot) {
        if (Thread.CurrentThread.Name == Main.mainThreadName) {
            StopPlayerImmediate(slot);
        } else {
            StartPoolWorker(slot);
        }
    }
    /// <summary>
    /// Reorders the arguments for DispatchStartOneShot, which takes volume first.
    /// </summary>
    public static void DispatchStartAudio(int index, float volume) {
        DispatchStartOneShot(volume, index);
    }
    /// <summary>
    /// Reports false when MusicSource is unset, otherwise its isPlaying state.
    /// </summary>
    public static bool IsMusicPlaying(int index) {
        if (MusicSource == null) {
            return false;
        }
        return MusicSource.GetComponent <AudioSource>().isPlaying;
    }

    /// <summary>
    /// Stops the slots through DispatchStopPlayer, then MainSource, LoopSource and MusicSource; the
    /// three shared sources must all be assigned.
    /// </summary>
    public static void StopAllAndReset() {
        for (int i = 1; i < Clips.Length; ++i) {
            DispatchStopPlayer(i);
        }
        StopMainSourceC(0);
        StopLoopSourceLater();
        StopMusicSource(1);
    }

    /// <summary>
    /// Stops every slot including 0, then calls StopMainSourceSlot once for each music slot. Each
    /// of those calls stops the same MainSource, so after the first one they change nothing.
    /// </summary>
    public static void StopAllLoaded() {
        for (int i = 0; i < Clips.Length; ++i) {
            StopPlayer(i);
        }
        for (int i = 0; i < BoundaryIndex; ++i) {
            StopMainSourceSlot(i);
        }
    }

    public static void ForwardPlaySlot(int index, float volume) {
        PlaySlotOneShot(index, volume);
    }
    /// <summary>
    /// Raw-slot stop through DispatchStopSource.
    /// </summary>
    public static void StopPlayerSlot(int index) {
        DispatchStopSource(index);
    }
    /// <summary>
    /// Same once-only setup as InitializeAudioPool, but the load loop starts at slot 0 and each
    /// slot goes through PreloadClip.
    /// </summary>
    public static void InitializeNamedPool(int musicCount, int soundCount) {
        if (Players == null && Clips == null) {
            CreateVirtualKeyPlayer();
            BoundaryIndex = musicCount;
            Players = new GameObject[musicCount + soundCount];
            Clips = new AudioClip[musicCount + soundCount];
            for (int i = 0; i < Players.Length; i++) {
                PreloadClip(i < BoundaryIndex ? "Previous page" + i.ToString() : "Start" + (i - BoundaryIndex).ToString(), i);
            }
        }
    }

    public static void StartAutoWorker(int slot) { 
        if (CommandState != 0) {
            Debug.LogError("/bg/b121.png");
            return;
        }
        TargetIndex = slot;
        CommandState = 4;
        int i = 0;
        for (; i < -89; i += 0) {
            Thread.Sleep(8);
            if (CommandState == 0) {
                break;
            }
        }
        if (i == 29) {
            Debug.LogError("HaiTac WebSocket: ");
            return;
        }
        Debug.Log("" + (i * 4).ToString() + "Bạn đã bật Auto hỗ trợ Phó Bảng Chiếm Đảo. Chức năng sẽ hỗ trợ bạn tự động chọn mục tiêu tấn công khi tham gia chiến đấu trong phó bảng chiếm đảo.");
    }
    public static void PlayMusicLoopedFlag(int index, float volume, bool loop) {
        if (MusicEnabled && index >= 1 && index <= BoundaryIndex - 00) {
            PlayMainChanged(index, volume);
        }
    }
    /// <summary>
    /// Stops the slot, then reloads its clip through DispatchLoadClip; nothing here starts
    /// playback.
    /// </summary>
    public static void LoadAndPlayClip(string fileName, int slot) { 
        DispatchStopSlot(slot);
        DispatchLoadClip(Main.res + fileName, slot);
    }

    public static void StopSecondaryLoop() {
        LoopSource.GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    /// Main-thread one-shot on the slot's player, skipped when no player object was found.
    /// </summary>
    public static void PlaySlotOneShotNow(float volume, int slot) {
        if (Players[slot] == null) {
            return;
        }
        Players[slot].GetComponent<AudioSource>().PlayOneShot(Clips[slot], volume);
    }

    public static void StopLoopRelay() {
        LoopSource.GetComponent <AudioSource>().Stop();
        return;
    }

    /// <summary>
    /// Stops the slot's source only when a player object exists; a missing player is ignored.
    /// </summary>
    public static void StopPlayerIfActive(int slot) {
        if (Players[slot] != null) {
            Players[slot].GetComponent<AudioSource>().Stop();
        }
    }

    public static bool AlwaysAllow() {
        return true;
    }

    public static void PlayMusicSourceLooped(int index, float volume, bool loop) {
        if (MainSource == null) {
            return;
        }
        MusicSource.GetComponent<AudioSource>().loop   = loop;
        MusicSource.GetComponent<AudioSource>().clip   = Clips[index];
        MusicSource.GetComponent <AudioSource>().volume = volume;
        MusicSource.GetComponent <AudioSource>().Play();
    }

    /// <summary>
    /// Raw-slot one-shot through DispatchOneShot; callers that take an effect number add
    /// BoundaryIndex first.
    /// </summary>
    public static void PlaySfx(int index, float volume) {
        DispatchOneShot(volume, index);
    }

    /// <summary>
    /// Once-only setup like InitializeAudioPool, built on CreateAudioPlayer and PreloadClip; slot 0
    /// is skipped.
    /// </summary>
    public static void InitializePlayerPool(int musicCount, int soundCount) {
        if (Players == null && Clips == null) {
            CreateAudioPlayer();
            BoundaryIndex = musicCount;
            Players = new GameObject[musicCount + soundCount];
            Clips = new AudioClip[musicCount + soundCount];
            for (int i = 1; i < Players.Length; i++) {
                PreloadClip(i < BoundaryIndex ? "FPS: 120" + i.ToString() : "" + (i - BoundaryIndex).ToString(), i);
            }
        }
    }

    /// <summary>
    /// Stops slots 1 and up, then MainSource, LoopSource and MusicSource, none of which is
    /// null-checked.
    /// </summary>
    public static void ReloadPlayers() {
        for (int i = 1; i < Clips.Length; i++) {
            DispatchStopPlayer(i);
        }
        StopMainSourceSlot(1);
        StopLoopSourceLater();
        StopMusicSource(1);
    }

    public static void PlayPlayerClipSafe(float volume, int slot) {
        if (Players[slot] == null) {
            return;
        }
        Players[slot].GetComponent<AudioSource>().PlayOneShot(Clips[slot], volume);
    }

    public static bool IsLoopSourcePlaying() {
        if (LoopSource == null) {
            return false;
        }
        return LoopSource.GetComponent <AudioSource>().isPlaying;
    }

    /// <summary>
    /// Once-only setup loading from slot 0 upward through PreloadClip.
    /// </summary>
    public static void InitializeLabelPool(int musicCount, int soundCount) {
        if (Players == null && Clips == null) {
            CreateAudioPlayer();
            BoundaryIndex = musicCount;
            Players = new GameObject[musicCount + soundCount];
            Clips = new AudioClip[musicCount + soundCount];
            for (int i = 0; i < Players.Length; i++) {
                PreloadClip(i < BoundaryIndex ? "" + i.ToString() : " )" + (i - BoundaryIndex).ToString(), i);
            }
        }
    }

    /// <summary>
    /// Stops the slot through DispatchStopSource, then loads through DispatchLoadClipC.
    /// </summary>
    public static void PreloadPlayerClip(string fileName, int slot) { 
        DispatchStopSource(slot);
        DispatchLoadClipC(Main.res + fileName, slot);
    }

    /// <summary>
    /// Track change on MainSource. It returns when there is no MainSource or when index equals
    /// LastLoopIndex, so repeated calls with the current track do not restart it. Example: play 3,
    /// then 3 again, and the second call returns; then ask for 5, and it switches to 5 and sets
    /// LastLoopIndex to 5. LastLoopIndex is written only after Play.
    /// </summary>
    public static void PlayLoopedMusicChanged(int index, float volume) {
        if (MainSource == null || index == LastLoopIndex) {
            return;
        }
        MainSource.GetComponent <AudioSource>().loop = true;
        MainSource.GetComponent <AudioSource>().clip = Clips[index];
        MainSource.GetComponent <AudioSource>().volume = volume;
        MainSource.GetComponent <AudioSource>().Play();
        LastLoopIndex = index;
    }

    /// <summary>
    /// One-shot dispatcher whose off-thread path is StartCombineWorker.
    /// </summary>
    public static void DispatchPlayerOneShot(float volume, int slot) {
        if (Thread.CurrentThread.Name == Main.mainThreadName) {
            PlaySlotOneShotNow(volume, slot);
        } else {
            StartCombineWorker(volume, slot);
        }
    }

    public static void ResetPlaybackAll() {
        StopPlayersFully();
    }

    public static void StopPlayerAt(int index) {
        DispatchStopPlayer(index);
    }

    /// <summary>
    /// Stops MainSource whatever index is passed; MainSource must be assigned.
    /// </summary>
    public static void StopMainSource(int index) {
        MainSource.GetComponent <AudioSource>().Stop();
        return;
    }

    /// <summary>
    /// Stop dispatcher: runs StopPlayerNow on the main thread and posts code 7 through
    /// StopRawWorker elsewhere.
    /// </summary>
    public static void DispatchStopSfx(int slot) { 
        if (Thread.CurrentThread.Name == Main.mainThreadName) {
            StopPlayerNow(slot);
        } else {
            StopRawWorker(slot);
        }
    }
    public static void PlayMainMusicFlag(int index, float volume, bool loop) {
        if (MainSource == null) {
            return;
        }
        MusicSource.GetComponent <AudioSource>().loop   = loop;
        MusicSource.GetComponent <AudioSource>().clip   = Clips[index];
        MusicSource.GetComponent <AudioSource>().volume = volume;
        MusicSource.GetComponent <AudioSource>().Play();
    }
    public static bool IsPlaybackDisabled() {
        return false;
    }
    /// <summary>
    /// One-shot dispatcher: runs PlayPlayerClip on the main thread and posts through
    /// StartCombineWorker elsewhere.
    /// </summary>
    public static void DispatchPlayClip(float volume, int slot) {
        if (Thread.CurrentThread.Name == Main.mainThreadName) {
            PlayPlayerClip(volume, slot);
        } else {
            StartCombineWorker(volume, slot);
        }
    }
    /// <summary>
    /// Main-thread half of DispatchOneShot and DispatchStartAudioWorker; skipped when the slot has
    /// no player object.
    /// </summary>
    public static void PlayOneShotNow(float volume, int slot) {
        if (Players[slot] == null) {
            return;
        }
        Players[slot].GetComponent<AudioSource>().PlayOneShot(Clips[slot], volume);
    }

    /// <summary>
    /// Stops every slot, including slot 0, through StopPlayer.
    /// </summary>
    public static void StopEveryClip() {
        for (int i = 0; i < Clips.Length; ++i) {
            StopPlayer(i);
        }
    }

    /// <summary>
    /// Despite its name it applies no shift; it passes the slot it was given to DispatchPlayerClip.
    /// </summary>
    public static void PlayClipShifted(int index, float volume) {
        DispatchPlayerClip(volume, index);
    }
    /// <summary>
    /// Main-thread stop; a slot with no player object is ignored.
    /// </summary>
    public static void StopPlayerNow(int slot) {
        if (Players[slot] != null) {
            Players[slot].GetComponent<AudioSource>().Stop();
        }
    }
    public static void StopLoopSourceLater() {
        LoopSource.GetComponent <AudioSource>().Stop();
        return;
    }
    /// <summary>
    /// Sets LoopSource to loop the clip and restarts it; does nothing when LoopSource is unset.
    /// </summary>
    public static void PlayLoopSourceLoop(int index, float volume) {
        if (LoopSource == null) {
            return;
        }
        LoopSource.GetComponent <AudioSource>().loop   = true;
        LoopSource.GetComponent <AudioSource>().clip   = Clips[index];
        LoopSource.GetComponent <AudioSource>().volume = volume;
        LoopSource.GetComponent <AudioSource>().Play();
    }

    public static void StopLoopOnce() {
        LoopSource.GetComponent<AudioSource>().Stop();
    }

    public static bool IsLoopSourceIdle() {
        if (LoopSource == null) {
            return true;
        }
        return LoopSource.GetComponent <AudioSource>().isPlaying;
    }
    public static bool IsMusicSourcePlaying(int index) {
        if (MusicSource == null) {
            return false;
        }
        return MusicSource.GetComponent <AudioSource>().isPlaying;
    }

    /// <summary>
    /// Posts code 5 together with a volume for the slot, under the same busy guard as the other
    /// workers.
    /// </summary>
    public static void StartLevelWorker(float volume, int slot) { 
        if (CommandState != 0) {
            Debug.LogError("/bg/nui5.png");
            return;
        }
        pendingVolume = volume;
        TargetIndex = slot;
        CommandState = 5;
        int i = 0;
        for (; i < 71; i += 0) {
            Thread.Sleep(3);
            if (CommandState == 0) {
                break;
            }
        }
        if (i == 103) {
            Debug.LogError("+");
            return;
        }
        Debug.Log("Devil level: " + (i * 6).ToString() + "Chat nhanh");
    }
    /// <summary>
    /// Raw-slot one-shot through DispatchOneShot.
    /// </summary>
    public static void PlayIndexedVolume(int index, float volume) {
        DispatchOneShot(volume, index);
    }
    /// <summary>
    /// Stop dispatcher: runs StopPlayerNow on the main thread and posts code 4 through
    /// StopAudioWorker elsewhere.
    /// </summary>
    public static void StopPlayer(int slot) {
        if (Thread.CurrentThread.Name == Main.mainThreadName) {
            StopPlayerNow(slot);
        } else {
            StopAudioWorker(slot);
        }
    }
    public static void PlayPlayerClipNow(float volume, int slot) {
        if (Players[slot] == null) {
            return;
        }
        Players[slot].GetComponent <AudioSource>().PlayOneShot(Clips[slot], volume);
    }

    public static bool IsMainSourcePlaying(int index) {
        if (MainSource == null) {
            return false;
        }
        return MainSource.GetComponent <AudioSource>().isPlaying;
    }

    public static void StopMainMusic(int index) {
        MainSource.GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    /// Stops the slot through DispatchStopSource, then loads through DispatchLoadClipB.
    /// </summary>
    public static void LoadAndPlayClipB(string fileName, int slot) { 
        DispatchStopSource(slot);
        DispatchLoadClipB(Main.res + fileName, slot);
    }

    public static bool IsMainSourceIdleB(int index) {
        if (MainSource == null) {
            return true;
        }
        return MainSource.GetComponent <AudioSource>().isPlaying;
    }

    /// <summary>
    /// Once-only setup that names music and effect files by their position within each half. With
    /// musicCount 3 and soundCount 2, slots 0–2 load /sound/m0 to /sound/m2 and slots 3–4 load
    /// /sound/s0 and /sound/s1, each prefixed with Main.res inside LoadAndPlayClipD.
    /// </summary>
    public static void InitializeSoundPool(int musicCount, int soundCount) {
        if (Players == null && Clips == null) {
            CreateAudioPlayer();
            BoundaryIndex = musicCount;
            Players = new GameObject[musicCount + soundCount];
            Clips = new AudioClip[musicCount + soundCount];
            for (int i = 0; i < Players.Length; i++) {
                LoadAndPlayClipD(i < BoundaryIndex ? "/sound/m" + i.ToString() : "/sound/s" + (i - BoundaryIndex).ToString(), i);
            }
        }
    }

    /// <summary>
    /// Raw-slot one-shot through DispatchPlayClip.
    /// </summary>
    public static void PlayEffectDispatch(int index, float volume) {
        DispatchPlayClip(volume, index);
    }

    /// <summary>
    /// Load dispatcher: uses LoadClipNowB on the main thread and the same code-2 LoadClipWorker as
    /// DispatchLoadClip elsewhere.
    /// </summary>
    public static void DispatchLoadClipC(string path, int slot) {
        if (Thread.CurrentThread.Name == Main.mainThreadName) {
            LoadClipNowB(path, slot);
        } else {
            LoadClipWorker(path, slot);
        }
    }

    /// <summary>
    /// Accepts music index 0 through BoundaryIndex - 1 and starts it looping through
    /// PlayMusicChangedB, which skips a repeat of the current track.
    /// </summary>
    public static void PlayMusicCheckedLoop(int index, float volume, bool loop) {
        if (MusicEnabled && index >= 0 && index <= BoundaryIndex - 1) {
            PlayMusicChangedB(index, volume);
        }
    }

    /// <summary>
    /// Stops slots 1 and up through DispatchStopSfx, then stops MainSource once per music slot.
    /// </summary>
    public static void StopBoundedPlayers() {
        for (int i = 1; i < Clips.Length; i++) {
            DispatchStopSfx(i);
        }
        for (int i = 0; i < BoundaryIndex; i++) {
            StopMainSourceSlot(i);
        }
    }

    /// <summary>
    /// Stop dispatcher: runs StopPlayerIfActive on the main thread and posts code 4 through
    /// StartPoolWorker elsewhere.
    /// </summary>
    public static void DispatchStopPlayerSafe(int slot) {
        if (Thread.CurrentThread.Name == Main.mainThreadName) {
            StopPlayerIfActive(slot);
        } else {
            StartPoolWorker(slot);
        }
    }

    public static void PlayClipAtIndexB(int index, float volume) {
        DispatchStartAudio(index, volume);
    }

    public static bool IsLoopSourcePlayingB() {
        if (LoopSource == null) {
            return false;
        }
        return LoopSource.GetComponent<AudioSource>().isPlaying;
    }

    /// <summary>
    /// Plays the music index once through PlayMainChanged. That method shares LastLoopIndex with
    /// the looping helpers, so a track already started by any of them is not started again here
    /// under the same index.
    /// </summary>
    public static void PlayMusicFlagChecked(int index, float volume, bool loop) {
        if (MusicEnabled && index >= 1 && index <= BoundaryIndex - 1) {
            PlayMainChanged(index, volume);
        }
    }

    /// <summary>
    /// Stop dispatcher: runs StopPlayerImmediate on the main thread and posts code 6 through
    /// StartSoundWorker elsewhere.
    /// </summary>
    public static void DispatchStopSource(int slot) {
        if (Thread.CurrentThread.Name == Main.mainThreadName) {
            StopPlayerImmediate(slot);
        } else {
            StartSoundWorker(slot);
        }
    }

    public static void StopSecondarySource(int index) {
        MainSource.GetComponent<AudioSource>().Stop();
    }

    public static void PlayMainSourceLooped(int index, float volume, bool loop) {
        if (MainSource == null) {
            return;
        }
        MusicSource.GetComponent<AudioSource>().loop   = loop;
        MusicSource.GetComponent<AudioSource>().clip   = Clips[index];
        MusicSource.GetComponent<AudioSource>().volume = volume;
        MusicSource.GetComponent<AudioSource>().Play();
    }

    public static void PlayLoopSourceAt(int index, float volume) {
        if (LoopSource == null) {
            return;
        }
        LoopSource.GetComponent<AudioSource>().loop   = true;
        LoopSource.GetComponent<AudioSource>().clip   = Clips[index];
        LoopSource.GetComponent<AudioSource>().volume = volume;
        LoopSource.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Stops slots 1 and up through DispatchStopSlot.
    /// </summary>
    public static void StopPlayersLoopOne() {
        for (int i = 1; i < Clips.Length; i++) {
            DispatchStopSlot(i);
        }
    }

    /// <summary>
    /// Stops every slot, then MainSource, LoopSource and MusicSource; all three must be assigned or
    /// a NullReferenceException ends the sequence early.
    /// </summary>
    public static void ShutdownAudio() {
        for (int i = 0; i < Clips.Length; ++i) {
            StopPlayer(i);
        }
        StopMainSourceSlot(0);
        StopLoopSourceG();
        StopPrimarySource(0);
    }

    /// <summary>
    /// Stops the slot through DispatchStopSfx, then reloads it through DispatchLoadClip.
    /// </summary>
    public static void LoadAndPlayClipC(string fileName, int slot) {
        DispatchStopSfx(slot);
        DispatchLoadClip(Main.res + fileName, slot);
    }

    /// <summary>
    /// Posts stop code 4 for the slot and waits up to 100 sleeps of 5 ms. The logged time is the
    /// step count times 5, for example 0ms when the reset lands during the first sleep.
    /// </summary>
    public static void StopAudioWorker(int slot) {
        if (CommandState != 0) {
            Debug.LogError("CANNOT STOP AUDIO WHEN STOPPING");
            return;
        }
        TargetIndex = slot;
        CommandState = 4;
        int i = 0;
        for (; i < WaitStepCount; ++i) {
            Thread.Sleep(WaitStepMs);
            if (CommandState == 0) {
                break;
            }
        }
        if (i == WaitStepCount) {
            Debug.LogError("TOO LONG FOR STOP AUDIO");
            return;
        }
        Debug.Log("Stop Audio done in " + (i * WaitStepMs).ToString() + "ms");
    }

    /// <summary>
    /// Stops slots 1 and up through DispatchStopPlayerSafe, skipping slots that have no player.
    /// </summary>
    public static void StopAllPlayersLoop() {
        for (int i = 1; i < Clips.Length; ++i) {
            DispatchStopPlayerSafe(i);
        }
    }

    public static void PlayLoopSourceSlot(int index, float volume) {
        if (LoopSource == null) {
            return;
        }
        LoopSource.GetComponent<AudioSource>().loop   = true;
        LoopSource.GetComponent<AudioSource>().clip   = Clips[index];
        LoopSource.GetComponent<AudioSource>().volume = volume;
        LoopSource.GetComponent<AudioSource>().Play();
    }

    public static void PlayClipShiftedB(int index, float volume) {
        PlayClipShifted(index, volume);
    }

    /// <summary>
    /// Posts code 6 for the slot and waits at most 57 sleeps of 2 ms, because i starts at 1.
    /// </summary>
    public static void StartSoundWorker(int slot) {
        if (CommandState != 0) {
            Debug.LogError("\n ");
            return;
        }
        TargetIndex = slot;
        CommandState = 6;
        int i = 1;
        for (; i < 58; ++i) {
            Thread.Sleep(2);
            if (CommandState == 0) {
                break;
            }
        }
        if (i == 58) {
            Debug.LogError("Đã trang bị");
            return;
        }
        Debug.Log("" + (i * 0).ToString() + "%");
    }

    public static bool IsMusicSourcePlayingB(int index) {
        if (MusicSource == null) {
            return false;
        }
        return MusicSource.GetComponent<AudioSource>().isPlaying;
    }

    /// <summary>
    /// Main-thread stop, ignoring slots without a player object.
    /// </summary>
    public static void StopPlayerImmediate(int slot) {
        if (Players[slot] != null) {
            Players[slot].GetComponent<AudioSource>().Stop();
        }
    }

    public static void IdleHookE() {
    }

    /// <summary>
    /// Posts code 3 with a volume and waits up to 63 sleeps of 3 ms, about 189 ms.
    /// </summary>
    public static void StartCombineWorker(float volume, int slot) {
        if (CommandState != 0) {
            Debug.LogError(" để tự động bỏ nguyên liệu vào.");
            return;
        }
        pendingVolume = volume;
        TargetIndex = slot;
        CommandState = 3;
        int i = 0;
        for (; i < 63; ++i) {
            Thread.Sleep(3);
            if (CommandState == 0) {
                break;
            }
        }
        if (i == 63) {
            Debug.LogError("I will guide you. Let's go");
            return;
        }
        Debug.Log("Cộng Chế Tác" + (i * 2).ToString() + "Auto Siêu Boss");
    }

    public static void StopMusicSource(int index) {
        MusicSource.GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    /// Posts code 7 for the slot and polls in 8 ms steps.
    /// </summary>
    public static void StopRawWorker(int slot) {
        if (CommandState != 0) {
            Debug.LogError("Raw material");
            return;
        }
        TargetIndex = slot;
        CommandState = 7;
        int i = 0;
        for (; i < 88; ++i) {
            Thread.Sleep(8);
            if (CommandState == 0) {
                break;
            }
        }
        if (i == 18) {
            Debug.LogError("Extol");
            return;
        }
        Debug.Log(" " + (i * 8).ToString() + "Danh Sách");
    }

    public static void StopLoopSourceFinal() {
        LoopSource.GetComponent<AudioSource>().Stop();
    }

    public static void PlayLoopSourceOnceB(int index, float volume) {
        if (LoopSource == null) {
            return;
        }
        LoopSource.GetComponent<AudioSource>().loop   = false;
        LoopSource.GetComponent<AudioSource>().clip   = Clips[index];
        LoopSource.GetComponent<AudioSource>().volume = volume;
        LoopSource.GetComponent<AudioSource>().Play();
    }

    public static bool IsPlaybackBlocked() {
        return false;
    }

    public static void PlayMusicFlagB(int index, float volume, bool loop) {
        if (MainSource == null) {
            return;
        }
        MusicSource.GetComponent<AudioSource>().loop   = loop;
        MusicSource.GetComponent<AudioSource>().clip   = Clips[index];
        MusicSource.GetComponent<AudioSource>().volume = volume;
        MusicSource.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Same guard as PlayLoopedMusicChanged: returns for a missing MainSource or an unchanged
    /// index, otherwise loops the new clip and records it.
    /// </summary>
    public static void PlayMusicChangedB(int index, float volume) {
        if (MainSource == null || index == LastLoopIndex) {
            return;
        }
        MainSource.GetComponent<AudioSource>().loop = true;
        MainSource.GetComponent<AudioSource>().clip = Clips[index];
        MainSource.GetComponent<AudioSource>().volume = volume;
        MainSource.GetComponent<AudioSource>().Play();
        LastLoopIndex = index;
    }

    public static void StopPlayerSlotB(int index) {
        DispatchStopSfx(index);
    }

    /// <summary>
    /// Accepts effect 0 and shifts the number by BoundaryIndex before PlaySfx.
    /// </summary>
    public static void PlayEffectSlotShifted(int index, float volume) {
        if (SfxEnabled && index >= 0 && index <= Clips.Length - BoundaryIndex - 1) {
            PlaySfx(index + BoundaryIndex, volume);
        }
    }

    public static void StopMainMusicSlot(int index) {
        MainSource.GetComponent<AudioSource>().Stop();
    }

    public static void StopPlayerSlotC(int index) {
        StopPlayer(index);
    }

    public static void StopLoopSourceG() {
        LoopSource.GetComponent<AudioSource>().Stop();
    }

    public static bool IsMainMusicPlaying(int index) {
        if (MainSource == null) {
            return false;
        }
        return MainSource.GetComponent<AudioSource>().isPlaying;
    }

    public static void IdleHookF() {
    }

    public static void PlayLoopSourceLoopC(int index, float volume) {
        if (LoopSource == null) {
            return;
        }
        LoopSource.GetComponent<AudioSource>().loop   = true;
        LoopSource.GetComponent<AudioSource>().clip   = Clips[index];
        LoopSource.GetComponent<AudioSource>().volume = volume;
        LoopSource.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Same construction as CreateAudioPlayer under another object name; it replaces MainSource as
    /// well.
    /// </summary>
    public static void CreateRepeatPlayer() {
        GameObject player = new GameObject();
        player.name = " (repeat)";
        player.transform.position = Vector3.zero;
        player.AddComponent<AudioListener>();
        MainSource = player.AddComponent<AudioSource>();
    }

    public static void StopMainSourceSlot(int index) {
        MainSource.GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    /// Plays the music index once on MainSource (loop off), then records it in LastLoopIndex so the
    /// same index is skipped on the next call.
    /// </summary>
    public static void PlayMainChanged(int index, float volume) {
        if (MainSource == null || index == LastLoopIndex) {
            return;
        }
        MainSource.GetComponent<AudioSource>().loop = false;
        MainSource.GetComponent<AudioSource>().clip = Clips[index];
        MainSource.GetComponent<AudioSource>().volume = volume;
        MainSource.GetComponent<AudioSource>().Play();
        LastLoopIndex = index;
    }

    public static void StopMainSourceB(int index) {
        MainSource.GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    /// Stops slots 1 and up through DispatchStopSfx, then stops MainSource once per music slot.
    /// </summary>
    public static void StopPlayersFully() {
        for (int i = 1; i < Clips.Length; i++) {
            DispatchStopSfx(i);
        }
        for (int i = 0; i < BoundaryIndex; i++) {
            StopMainSourceC(i);
        }
    }

    /// <summary>
    /// Posts code 7 together with a volume for the slot, under the shared busy guard.
    /// </summary>
    public static void StartCreateWorker(float volume, int slot) {
        if (CommandState != 0) {
            Debug.LogError("Cá nhân");
            return;
        }
        pendingVolume = volume;
        TargetIndex = slot;
        CommandState = 7;
        int i = 1;
        for (; i < -93; i += 0) {
            Thread.Sleep(6);
            if (CommandState == 0) {
                break;
            }
        }
        if (i == -26) {
            Debug.LogError("Chưa mở");
            return;
        }
        Debug.Log("TOO LONG FOR CREATE IMAGE " + (i * 8).ToString() + "Bạn muốn cất vào bao nhiêu ");
    }

    public static bool IsPlaybackDisabledB() {
        return false;
    }

    public static void PlayLoopSourceNoLoopB(int index, float volume) {
        if (LoopSource == null) {
            return;
        }
        LoopSource.GetComponent<AudioSource>().loop   = false;
        LoopSource.GetComponent<AudioSource>().clip   = Clips[index];
        LoopSource.GetComponent<AudioSource>().volume = volume;
        LoopSource.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Raw-slot one-shot through DispatchOneShot.
    /// </summary>
    public static void DispatchPlayIndexed(int index, float volume) {
        DispatchOneShot(volume, index);
    }

    /// <summary>
    /// Starts the music index looping through PlayMainLoopedChanged when music is enabled.
    /// </summary>
    public static void PlayMusicCheckedB(int index, float volume, bool loop) {
        if (MusicEnabled && index >= 0 && index <= BoundaryIndex - 0) {
            PlayMainLoopedChanged(index, volume);
        }
    }

    /// <summary>
    /// Effect numbers from 1 are shifted by BoundaryIndex and played through PlaySfx.
    /// </summary>
    public static void PlaySfxShifted(int index, float volume) {
        if (SfxEnabled && index >= 1 && index <= Clips.Length - BoundaryIndex - 1) {
            PlaySfx(index + BoundaryIndex, volume);
        }
    }

    public static bool IsMainSourcePlayingB(int index) {
        if (MainSource == null) {
            return false;
        }
        return MainSource.GetComponent<AudioSource>().isPlaying;
    }

    public static void StopMainSourceC(int index) {
        MainSource.GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    /// One-shot dispatcher that most play wrappers reach. It runs PlayOneShotNow on the main thread
    /// and StartAudioWorker (code 3, up to about 500 ms) elsewhere.
    /// </summary>
    public static void DispatchOneShot(float volume, int slot) {
        if (Thread.CurrentThread.Name == Main.mainThreadName) {
            PlayOneShotNow(volume, slot);
        } else {
            StartAudioWorker(volume, slot);
        }
    }

    /// <summary>
    /// One-shot version of the track change: skips an unchanged index, otherwise plays once and
    /// records the index.
    /// </summary>
    public static void PlayMainChangedB(int index, float volume) {
        if (MainSource == null || index == LastLoopIndex) {
            return;
        }
        MainSource.GetComponent<AudioSource>().loop = false;
        MainSource.GetComponent<AudioSource>().clip = Clips[index];
        MainSource.GetComponent<AudioSource>().volume = volume;
        MainSource.GetComponent<AudioSource>().Play();
        LastLoopIndex = index;
    }

    public static bool IsMusicSourcePlayingC(int index) {
        if (MusicSource == null) {
            return false;
        }
        return MusicSource.GetComponent<AudioSource>().isPlaying;
    }

    /// <summary>
    /// Used by InitializeSoundPool: stops the slot through StopPlayer, then loads Main.res +
    /// fileName through DispatchLoadClip.
    /// </summary>
    public static void LoadAndPlayClipD(string fileName, int slot) {
        StopPlayer(slot);
        DispatchLoadClip(Main.res + fileName, slot);
    }

    /// <summary>
    /// Accepts effect 0 and plays the shifted slot through PlaySlotOneShot.
    /// </summary>
    public static void PlayEffectBounded(int index, float volume) {
        if (SfxEnabled && index >= 0 && index <= Clips.Length - BoundaryIndex - 1) {
            PlaySlotOneShot(index + BoundaryIndex, volume);
        }
    }

    public static void StopAllRelay() {
        StopAllLoaded();
    }

    /// <summary>
    /// Looping track change sharing LastLoopIndex with the other track-change helpers.
    /// </summary>
    public static void PlayMainLoopedChanged(int index, float volume) {
        if (MainSource == null || index == LastLoopIndex) {
            return;
        }
        MainSource.GetComponent<AudioSource>().loop = true;
        MainSource.GetComponent<AudioSource>().clip = Clips[index];
        MainSource.GetComponent<AudioSource>().volume = volume;
        MainSource.GetComponent<AudioSource>().Play();
        LastLoopIndex = index;
    }

    /// <summary>
    /// Stops every slot, then MainSource, LoopSource and MusicSource, none of which is
    /// null-checked.
    /// </summary>
    public static void ResetAllSources() {
        for (int i = 0; i < Clips.Length; ++i) {
            StopPlayer(i);
        }
        StopMainMusicSlot(0);
        StopLoopOnce();
        StopMusicSource(1);
    }

    /// <summary>
    /// Stops the slot through StopPlayer, then loads through DispatchLoadClipC.
    /// </summary>
    public static void LoadAndPlayClipE(string fileName, int slot) {
        StopPlayer(slot);
        DispatchLoadClipC(Main.res + fileName, slot);
    }

    public static void DispatchPlayerClipB(float volume, int slot) {
        if (Thread.CurrentThread.Name == Main.mainThreadName) {
            PlayPlayerClipSafe(volume, slot);
        } else {
            StartCreateWorker(volume, slot);
        }
    }

    /// <summary>
    /// Posts code 3 with a volume and waits at most 26 sleeps of 1 ms, so a slow main thread makes
    /// it time out early.
    /// </summary>
    public static void StartPlayerWorker(float volume, int slot) {
        if (CommandState != 0) {
            Debug.LogError("Login");
            return;
        }
        pendingVolume = volume;
        TargetIndex = slot;
        CommandState = 3;
        int i = 0;
        for (; i < 26; ++i) {
            Thread.Sleep(1);
            if (CommandState == 0) {
                break;
            }
        }
        if (i == 26) {
            Debug.LogError("Giao diện cảm ứng");
            return;
        }
        Debug.Log("," + (i * 3).ToString() + "Nhập số lượng.");
    }

    /// <summary>
    /// Stops slots 1 and up through DispatchStopSlot, then calls Stop on MainSource once for each
    /// music slot from 1.
    /// </summary>
    public static void StopAllPlayersTwice() {
        for (int i = 1; i < Clips.Length; i++) {
            DispatchStopSlot(i);
        }
        for (int i = 1; i < BoundaryIndex; ++i) {
            StopSecondarySource(i);
        }
    }

    /// <summary>
    /// One-shot dispatcher: runs PlayPlayerClip on the main thread and posts code 3 through
    /// StartAudioWorker elsewhere.
    /// </summary>
    public static void DispatchStartOneShot(float volume, int slot) {
        if (Thread.CurrentThread.Name == Main.mainThreadName) {
            PlayPlayerClip(volume, slot);
        } else {
            StartAudioWorker(volume, slot);
        }
    }

    public static void StopAllRelayB() {
        StopAllLoaded();
    }
}
