/*
 * Plays sound effects and note sequences through AudioSources, with a mute switch saved in
 * PlayerPrefs. PlaySound sends pitch-1 clips to the default source and other pitches to a pool of
 * pitch sources. PlayPiano steps through one of the songs, and pianoStep is shared between songs
 * until ResetPiano.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomSoundManager : MonoBehaviour 
{
    public AudioSource sourceDefault;
    public List<AudioSource> pitchSources;

    public AudioClip[] sounds;

    private int pianoStep = 0;
    public AudioClip[] pianoSounds;

    public GameObject soundButtonLine;

    public Color enabledColor;
    public Color disabledColor;

    /// <summary>
    /// Notes are 1-based indexes into pianoSounds, so the highest value, 8, needs at least eight
    /// clips.
    /// </summary>
    private int[][] songs = new int[][] { 
        new int[] {1, 2, 3, 4, 5, 6, 7, 8}, 
        new int[] {1, 1, 5, 5, 6, 6, 5, 4, 4, 3, 3, 2, 2, 1, 5, 5, 4, 4, 3, 3}, //twinkle
        new int[] {3, 3, 3, 3, 3, 3, 3, 5, 1, 2, 3, 4, 4, 4, 4, 4, 3, 3, 3, 2, 2, 3, 2, 5},
        new int[] {1, 1, 2, 1, 4, 3, 1, 1, 2, 1, 5, 4, 1, 1, 8, 6, 4, 3, 2, 6, 6, 6, 4, 5, 4},
        new int[] {1, 4, 6, 4, 6, 5, 4, 2, 1, 1, 4, 6, 4, 6, 5, 8}
    };

    private bool soundEnabled = true;

    public void ToggleSound()
    {
        this.SetSound(!this.soundEnabled);
    }

    public void SetSound(bool enabled)
    {
        this.soundEnabled = enabled;
        PlayerPrefs.SetInt("sound", this.soundEnabled ? 1 : 0);
        // The line is shown while muted, and the grandparent's Image gets the matching color.
        this.soundButtonLine.SetActive(!this.soundEnabled);
        this.soundButtonLine.transform.parent.parent.gameObject.GetComponent<Image> ().color = this.soundEnabled ? this.enabledColor : this.disabledColor;
    }

    public void ResetPiano()
    {
        this.pianoStep = 0;
    }

    private void PlayPiano(CustomSongEntry songId)
    {
        // The step wraps to 0 past the end of the song. This also happens on switching to a song
        // shorter than the current step.
        if (this.pianoStep >= this.songs[(int)songId].Length)
        {
            this.pianoStep = 0;
        }

        int note = this.songs[(int)songId][this.pianoStep] - 1;

        // A 0 entry would become -1, play nothing and still advance the step.
        if (note >= 0)
        {
            this.sourceDefault.PlayOneShot(this.pianoSounds[note]);
        }

        this.pianoStep ++;
    }

    public void PlaySound(CustomSoundEntry id, float pitch = 1)
    {
        if (!this.soundEnabled)
        {
            return;
        }

        AudioSource source = this.sourceDefault;
        if (pitch != 1)
        {
            // Takes the first idle pitch source, or the first source when all are busy, and plays
            // with the new pitch. The list must not be empty for non-1 pitches.
            source = pitchSources.Find(x => !x.isPlaying);

            if (!source)
            {
                source = pitchSources[0];
            }
            
            source.pitch = pitch;
        }

        source.PlayOneShot(sounds[(int)id]);
    }

}
