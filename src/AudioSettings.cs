using UnityEngine;

/// <summary>
/// Global audio values; the AudioType_ numbers pick which volume group a player object follows.
/// </summary>
public static class AudioSettings{


    //For setting the volume of audio-player prefabs-object
    public static int AudioType_Music = 1;
    public static int AudioType_UI = 2;
    public static int AudioType_InGame = 3;
    public static int AudioType_InGame_HighPriority = 4;
    public static int AudioType_InGame_MediumPriority = 5;
    public static int AudioType_InGame_LowPriority = 6;

    public static float MASTER_VOLUME = 1f;


    public static float Audio_Thruster_Volume = .33f;
    // The min pitch for the thruster audio. Should be less than Max Pitch
    public static float Audio_Thruster_Min_Pitch = .7f;
    // The max pitch for the thruster audio. Should be greater than Min Pitch
    public static float Audio_Thruster_Max_Pitch = 1.25f;

    /// <summary>
    /// Lower and upper volume multipliers for thruster audio, applied together with
    /// Audio_Thruster_Volume.
    /// </summary>
    public static float Audio_Thruster_Min_Volume_Multiplier = .5f;
    public static float Audio_Thruster_Max_Volume_Multiplier = 1f;



   
   
}
