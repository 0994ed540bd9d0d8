/*
 * Wraps one audio clip loaded from a Unity Resources path and plays it through the AudioSource
 * attached to Main.main, recording when it last played. The constructor loads the clip once. After
 * that, each of the 43 PlayClipAndStamp methods runs an identical body that plays that same clip
 * and overwrites the shared LastPlayedTime, so whichever method ran last sets the stamp. Callers
 * read the fields directly, since they are public with no accessor logic.
 */
using UnityEngine;

public class SoundPlayer
{
    /// <summary>
    /// Holds the path exactly as passed to the constructor. It is only stored, so changing it later
    /// does not reload Clip.
    /// </summary>
    public string ResourcePath;
    /// <summary>
    /// Null when Resources.Load found nothing at the path, because casting a null Object yields
    /// null. It is public, so reassigning it changes what every play method sounds.
    /// </summary>
    public AudioClip Clip;
    /// <summary>
    /// Stays 0 until a play method completes. After that it holds the value
    /// RuntimeUtils.UnixTimeMilliseconds returned at the end of the most recent completed call.
    /// </summary>
    public long LastPlayedTime;
    /// <summary>
    /// Looks up the AudioSource on Main.main on every call rather than caching it, so a source
    /// added or replaced later is picked up. PlayOneShot layers the clip over whatever that source
    /// is already playing instead of stopping it. The stamp is written only after PlayOneShot
    /// returns, so if the lookup or play call throws, LastPlayedTime keeps its previous value.
    /// </summary>
    public void PlayClipAndStamp01() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp02() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp03() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp04() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp05() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp06() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp07() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp08() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp09() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp10() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp11() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp12() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp13() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp14() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp15() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp16() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp17() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp18() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp19() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp20() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp21() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp22() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp23() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp24() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp25() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp26() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp27() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp28() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp29() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp30() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp31() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp32() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp33() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp34() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp35() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    /// <summary>
    /// Loads the asset by path from a Resources folder and casts it explicitly. An asset of another
    /// type makes the constructor throw InvalidCastException, while a missing asset leaves Clip
    /// null with no error raised here.
    /// </summary>
    public SoundPlayer(string path) { Clip = (AudioClip)Resources.Load(path); ResourcePath = path; }
    /// <summary>
    /// Continues the play methods after the constructor; its body and effect match
    /// PlayClipAndStamp01.
    /// </summary>
    public void PlayClipAndStamp36() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp37() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp38() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp39() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp40() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp41() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    public void PlayClipAndStamp42() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
    /// <summary>
    /// Like the others, it applies no check on Clip and no limit on timing. Calls made in quick
    /// succession each play the clip again and each overwrite LastPlayedTime.
    /// </summary>
    public void PlayClipAndStamp43() { Main.main.GetComponent<AudioSource>().PlayOneShot(Clip); LastPlayedTime = RuntimeUtils.UnixTimeMilliseconds(); }
}
