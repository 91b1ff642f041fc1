/*
 * Builds silent WAV sound bundles in the DLC folder and drives the `SoundManager` singleton frame
 * by frame to check its observable behavior. Looping sources stand for background music and
 * non-looping ones for one-shots, and `Playing` tells the two apart. The tests cover the fade in
 * and out of music, switching tracks, the music and sound switches, throttling of one-shots and
 * the mute counter that pauses the `AudioListener`.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using Assets.Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SoundTests
    {
        /// <summary>
        /// A silent WAV of the given length as the bundle sound/&lt;name&gt;.ab in the DLC folder.
        /// </summary>
        static void Sound(string name, float seconds)
        {
            // Mono 16-bit PCM at 8000 Hz, so each sample takes 2 bytes: 2 seconds gives 16000
            // samples and a data chunk of 32000 bytes.
            const int rate = 8000;
            int size = (int)(seconds * rate) * 2;
            var wav = new MemoryStream();
            var w = new BinaryWriter(wav);
            // The RIFF size counts everything after its own field: the 4-byte "WAVE" tag, the
            // 24-byte fmt chunk and the 8-byte data header make 36, plus the sample bytes.
            w.Write("RIFF".ToCharArray()); w.Write(36 + size); w.Write("WAVEfmt ".ToCharArray());
            // The fmt chunk is 16 bytes: format 1 (PCM), 1 channel, sample rate, byte rate (rate ×
            // 2), block align 2 and 16 bits per sample.
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate * 2); w.Write((short)2); w.Write((short)16);
            w.Write("data".ToCharArray()); w.Write(size); w.Write(new byte[size]);
            // Only the file name is lower-cased. The zip entry keeps the name as given.
            string path = AssetPathResolver.GetBundleDLCPath() + "sound/" + name.ToLower() + ".ab";
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
                using (var s = zip.CreateEntry(name + ".wav").Open())
                    s.Write(wav.ToArray());
        }

        static SoundManager Sounds { get { return MonoSingleton<SoundManager>.Instance; } }

        static AudioSource[] Playing(bool loop)
        {
            // Picks only sources that are both playing and have the given loop flag, so stopped or
            // deactivated sources drop out.
            return ((AudioSource[])Object.FindObjectsOfType(typeof(AudioSource))).Where(a => a.loop == loop && a.isPlaying).ToArray();
        }

        [Fact]
        public void BackgroundMusicLoopsFadesInAndGivesWayToTheNextTrack()
        {
            World.Start();
            Sound("bgm_a", 2);
            Sound("bgm_b", 3);

            Sounds.PlayerBG("bgm_a");
            EngineHost.Frame();
            AudioSource a = Playing(true).Single();
            Assert.Equal("bgm_a", a.clip.name);
            // Music starts at 0.1 after a single frame, not below it, when started while music is
            // enabled.
            Assert.Equal(0.1f, a.volume, 3);
            // About 150 frames is more than the 2-second clip, so the source is still playing only
            // because it loops.
            EngineHost.Frames(150);
            Assert.True(a.isPlaying);

            Sounds.PlayerBG("bgm_b");
            EngineHost.Frames(10);
            Assert.Equal("bgm_b", Playing(true).Single().clip.name);
            Assert.False(a.gameObject.activeSelf);
            Assert.False(a.isPlaying);

            // Starting a track and stopping it in the same frame must leave no music behind.
            Sounds.PlayerBG("bgm_b");
            Sounds.StopMusic("bgm_b");
            EngineHost.Frames(10);
            Assert.Empty(Playing(true));
        }

        [Fact]
        public void MusicSwitchStopsAllAndReplaysTheCurrentTrackAtMusicVolume()
        {
            World.Start();
            Sound("bgm_a", 2);
            Sounds.PlayerBG("bgm_a");
            EngineHost.Frame();

            Sounds.MusicEnable = false;
            EngineHost.Frames(10);
            // Turning the music switch off stops the looping source. A `PlayerBG` call while it is
            // off starts nothing.
            Assert.Empty(Playing(true));
            Sounds.PlayerBG("bgm_a");
            EngineHost.Frame();
            Assert.Empty(Playing(true));

            Sounds.MusicEnable = true;
            EngineHost.Frame();
            AudioSource a = Playing(true).Single();
            // Turning music back on replays the current track from a volume below 0.1, and 10
            // frames bring it up to 0.1.
            Assert.True(a.volume < 0.1f);
            EngineHost.Frames(10);
            Assert.Equal(0.1f, a.volume, 3);

            Sounds.StopMusic("bgm_a");
            EngineHost.Frames(3);
            // `StopMusic` fades out rather than cutting off: partway after 3 frames, and gone
            // after 8.
            Assert.InRange(a.volume, 0.01f, 0.09f);
            EngineHost.Frames(5);
            Assert.Empty(Playing(true));
        }

        [Fact]
        public void OneShotsAreThrottledPerClipAndSilencedBySoundSwitch()
        {
            World.Start();
            // Counts all non-looping sources, finished or not, unlike `Playing`, which counts only
            // sources still playing.
            System.Func<int> oneShots = () => ((AudioSource[])Object.FindObjectsOfType(typeof(AudioSource))).Count(a => !a.loop);
            Sounds.PlayerSound(GlobalConst.SOUND_BTN_CLICK);
            // A second click in the same frame adds no source.
            Sounds.PlayerSound(GlobalConst.SOUND_BTN_CLICK);
            Assert.Single(Playing(false));

            EngineHost.Frames(7);
            // After 7 frames the same clip may sound again, so a second one-shot source exists.
            Sounds.PlayerSound(GlobalConst.SOUND_BTN_CLICK);
            Assert.Equal(2, oneShots());

            EngineHost.Frames(7);
            Sounds.SoundEnable = false;
            Sounds.PlayerSound(GlobalConst.SOUND_BTN_CLICK);
            // With the sound switch off, the click creates no new source.
            Assert.Equal(2, oneShots());
        }

        [Fact]
        public void ListenerStaysPausedUntilEveryMuteIsUndoneAndAnActiveOneIsFound()
        {
            World.Start();
            Sounds.IncrementMuteCounter();
            Sounds.IncrementMuteCounter();
            Sounds.DecrementMuteCounter();
            // Two increments and one decrement leave the counter at 1, which keeps the listener
            // paused. Only reaching 0 unpauses it.
            Assert.True(AudioListener.pause);
            Sounds.DecrementMuteCounter();
            Assert.False(AudioListener.pause);

            Sounds.FindAudioListener();
            var listener = (AudioListener)Object.FindObjectOfType(typeof(AudioListener));
            listener.enabled = false;
            // After the only listener is disabled, `FindAudioListener` must leave at least one
            // enabled listener in the scene.
            Sounds.FindAudioListener();
            Assert.Contains((AudioListener[])Object.FindObjectsOfType(typeof(AudioListener)), l => l.enabled);
        }
    }
}
