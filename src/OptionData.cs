/*
 * Serializable container for the music and sound toggles and two level counters.
 */
using UnityEngine;

[System.Serializable]
class OptionData
{
    public bool music;
    public bool sound;

    public int levelContinue;
    public int levelMax;

}
