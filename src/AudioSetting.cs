/*
 * Groups per-sound playback values (priority, volume, pitch, panning, spread, Doppler, distance
 * range and rolloff) as plain public fields.
 */
using UnityEngine;

public class AudioSetting
{
    public int priority;
    public float volume;
    public float pitch;
    public float panLevel;
    public float pan;
    public float spread;
    public float dopplerLevel;
    public float minDistance;
    public float maxDistance;
    public AudioRolloffMode rolloffMode;
}
