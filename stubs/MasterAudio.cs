// Stand-in for Master Audio (DarkTonic.MasterAudio), the sound middleware: each call prints what it
// would play, and the two volumes are kept.
using System;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio
    {
        public static float PlaylistMasterVolume { get; set; } = 1f;
        public static float MasterVolumeLevel { get; set; } = 1f;

        public static void PlaySound(string sType) => Console.WriteLine("sound: " + sType);

        public static void FadeAllPlaylistsToVolume(float targetVolume, float fadeTime) =>
            Console.WriteLine($"music: fade to {targetVolume} in {fadeTime} s");

        public static void StartPlaylist(string playlistName) => Console.WriteLine("music: playlist " + playlistName);
    }
}
