// Stand-in for the host game's classes that the mod uses.
using System;
using Unity.Netcode;
using UnityEngine;

public class GrabbableObject : NetworkBehaviour
{
    public int scrapValue;
    public GameNetcodeStuff.PlayerControllerB playerHeldBy;

    public void SetScrapValue(int setValueTo) => this.scrapValue = setValueTo;
    public virtual void Start() { }
    public virtual void Update() { }
    public virtual void JiggleItemEffect(float audioVolume) { }
    public virtual void PlayDropSFX() { }
    public virtual int GetItemDataToSave() => 0;
    public virtual void LoadItemSaveData(int saveData) { }
}

public class StartOfRound
{
    public static StartOfRound Instance;
    public bool inShipPhase;
    public int currentLevelID;
}

public class RoundManager
{
    /// <summary>Plays one of the first maxIndex clips on the source, a random one where randomize is set.</summary>
    public static void PlayRandomClip(AudioSource audioSource, AudioClip[] clipsArray, bool randomize, float oneShotVolume, int audibleNoiseID, int maxIndex)
    {
        int count = Math.Min(clipsArray.Length, maxIndex);
        int index = randomize ? new System.Random().Next(count) : 0;
        audioSource.PlayOneShot(clipsArray[index], oneShotVolume);
    }
}

namespace GameNetcodeStuff
{
    public class PlayerControllerB : NetworkBehaviour
    {
        public bool isSprinting;
    }
}
