// Stand-in for the AudioController sound library. There is no sound device: it logs what plays and
// remembers it. Every clip is ClipLength (0.5) seconds long.
using System.Collections.Generic;
using UnityEngine;

public class AudioObject
{
    public float clipLength;
}

public static class AudioController
{
    public const float ClipLength = 0.5f;

    /// <summary> Every sound played, in order. </summary>
    public static readonly List<string> played = new List<string>();
    /// <summary> The music playing, null when none. </summary>
    public static string music;
    public static bool paused;

    public static AudioObject Play(string name)
    {
        Debug.Log("Sound " + name);
        played.Add(name);
        return new AudioObject { clipLength = ClipLength };
    }

    public static void PlayMusic(string name)
    {
        Debug.Log("Music " + name);
        music = name;
        paused = false;
    }

    public static void StopMusic(float fadeOut)
    {
        Debug.Log("Music stop");
        music = null;
    }

    public static void PauseMusic() { paused = true; }
    public static void UnpauseMusic() { paused = false; }

    internal static void Reset()
    {
        played.Clear();
        music = null;
        paused = false;
    }
}
