/*
 * Drives MusicPlayerMain with silent outputs and generated two-second WAV folders. The tests cover
 * loading the first song, play, pause, resume and seek, wrapping next and previous, and an empty
 * list. The output field always points at the newest silent player, since the factory stores each
 * one it creates; ready and changed count the player's events.
 */
using MusicPlayer.Server.Music;
using NAudio.Wave;

namespace MusicPlayer.Tests
{
    public class MusicPlayerMainTests
    {
        SilentWavePlayer output;

        int ready, changed;

        // 与 MainWindow 一样先建播放器，再加载音乐列表
        async Task<MusicPlayerMain> LoadPlayer(string folder)
        {
            var player = new MusicPlayerMain(() => output = new SilentWavePlayer());
            player.PlayerReady += (sender, e) => ready++;
            player.SongChanged += (sender, e) => changed++;
            MusicDataManager.Instance.MusicFolder = folder;
            await MusicDataManager.Instance.InitializeAsync();
            return player;
        }

        [Fact]
        public async Task LoadsFirstSongThenPlaysPausesResumesAndSeeks()
        {
            string folder = MusicDataManagerTests.MusicFolderWith("歌手 - 第一首", "第二首");
            var player = await LoadPlayer(folder);

            Assert.Equal(1, ready);
            Assert.Equal(("第一首", "歌手", Path.Combine(folder, "歌手 - 第一首.lrc"), TimeSpan.FromSeconds(2)),
                (player.Title, player.Author, player.LyricsPath, player.TotalTime));

            player.Seek(0.5);
            // Seeking works before playing: 0.5 of 2 s is 1 s.
            Assert.Equal(TimeSpan.FromSeconds(1), player.CurrentTime);
            player.Play(); // 从头播放
            // Play rewinds to zero even after the seek.
            Assert.Equal((PlaybackState.Playing, TimeSpan.Zero), (output.PlaybackState, player.CurrentTime));
            player.Seek(0.5);
            player.Pause();
            Assert.Equal(PlaybackState.Paused, output.PlaybackState);
            player.Resume();
            // The silent output reads nothing, so the position stays at the 1 s set by the second
            // seek, and Resume keeps it.
            Assert.Equal((PlaybackState.Playing, TimeSpan.FromSeconds(1)), (output.PlaybackState, player.CurrentTime));
        }

        [Fact]
        public async Task NextAndPreviousWrapRoundAndKeepPlaying()
        {
            var player = await LoadPlayer(MusicDataManagerTests.MusicFolderWith("A", "B", "C"));

            // From index 0, previous gives (0-1+3)%3 = 2, song C. The new output starts stopped,
            // since nothing was playing.
            player.PlayPrevious(); // 第一首之前是最后一首
            Assert.Equal(("C", PlaybackState.Stopped), (player.Title, output.PlaybackState));
            player.Play();
            player.PlayNext(); // 最后一首之后是第一首，接着播放
            Assert.Equal(("A", PlaybackState.Playing), (player.Title, output.PlaybackState));
            player.Pause();
            player.PlayNext();
            // Paused is not Playing, so the next song is left stopped, not paused.
            Assert.Equal(("B", PlaybackState.Stopped), (player.Title, output.PlaybackState));
            // Each of the three song changes raised SongChanged once.
            Assert.Equal(3, changed);
        }

        [Fact]
        public async Task EmptyListRaisesNothingAndPlaysNothing()
        {
            // A missing folder gives an empty list, so OpenSong fails at load and PlayerReady
            // never fires.
            var player = await LoadPlayer(Path.Combine(Path.GetTempPath(), "不存在的文件夹"));

            player.Play();
            player.PlayNext();
            player.PlayPrevious();
            player.Seek(0.5);
            // The output field is still null because the factory was never called: no song was
            // ever opened.
            Assert.Equal((0, 0, null), (ready, changed, output));
        }
    }
}
