// Stand-in for the Android player's Java class com.unity3d.player.UnityPlayer, as far as GPSDK.cs
// reads it (its currentActivity, handed to the sign-in SDK): not Unity's code.
namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        /// <summary>
        /// The running game's activity. Nothing is read from it here; the SDK only keeps it.
        /// </summary>
        public static readonly object currentActivity = new object();
    }
}
