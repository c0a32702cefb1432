/*
 * Keeps one looping background-music source alive across scene loads and switches its clip by
 * index, respecting the bgMusicOn setting in GameData; callers reach it through the static
 * Instance set in Awake.
 */
using UnityEngine;
public class MusicManager : MonoBehaviour {
    public int currentMusic = -1;
    public bool splashPlay;

    private static MusicManager instance = null;

    public static MusicManager Instance {
        get {
            return instance;
        }
    }

    void Awake() {
        audio.loop = true;

        // A later copy destroys its own object and returns before DontDestroyOnLoad, so only the
        // first instance persists.
        if (instance != null && instance != this) {
            Destroy(gameObject);
            return;
        } else {
            instance = this;
        }
        DontDestroyOnLoad(gameObject);
    }

    //No Pause Music
    public void setMusicLoginVol() {
        audio.volume = 0.6f;
    }

    public void setMusicVol() {
        audio.volume = 1f;
    }

    public void SetMusic(int index) {
        if (!Singleton<GameData>.Instance.bgMusicOn) {
            return;
        } else {
            // The first call after startup always plays, even if the index matches currentMusic;
            // later calls with the same index leave the playing clip alone.
            if (!splashPlay) {
                splashPlay = true;
            } else if (currentMusic == index) {
                return;
            }
        }

        if (index == 0) {
            Debug.Log("Play music 31");
            AudioClip clip = (AudioClip)Resources.Load("Audio/ui/menu");
            audio.clip = clip;
            audio.loop = true;
            audio.Play();
            currentMusic = 0;
        } else {
            // Any non-zero index n loads Audio/ui/map plus n, e.g. 3 gives map3.
            AudioClip clip = (AudioClip)Resources.Load("Audio/ui/map" + index);
            audio.clip = clip;
            audio.loop = true;
            audio.Play();
            currentMusic = index;
        }
    }

    public void StopMusic() {
        audio.Stop();
    }

    public void playMusic() {
        if (!Singleton<GameData>.Instance.bgMusicOn) {
            return;
        }
        audio.loop = true;
        audio.Play();
    }
}
