/*
 * Tests MusicDataManager with generated silent WAV files. The test covers parsing of "artist -
 * title" names, cover lookup, skipping of non-audio files, and the loaded event for both a real
 * and a missing folder. The assembly-wide attribute also covers the player tests, which use the
 * same instance.
 */
using MusicPlayer.Server.Music;
using NAudio.Wave;

// MusicDataManager.Instance 是共享的，测试不能同时运行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MusicPlayer.Tests
{
    public class MusicDataManagerTests
    {
        // 新建临时音乐文件夹，放入几首 2 秒静音的 .wav
        internal static string MusicFolderWith(params string[] songs)
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            foreach (string song in songs)
            {
                using var writer = new WaveFileWriter(Path.Combine(folder, song + ".wav"), new WaveFormat(8000, 16, 1));
                // 8000 samples/s × 2 bytes × 1 channel is 16000 bytes per second, so 32000 zero
                // bytes are 2 seconds of silence, shown as "00:02".
                writer.Write(new byte[32000], 0, 32000);
            }
            return folder;
        }

        [Fact]
        public async Task InitializeAsyncLoadsMusicFolderAndRaisesLoaded()
        {
            string folder = MusicFolderWith("歌手 - 歌名", "纯音乐");
            File.WriteAllText(Path.Combine(folder, "歌手 - 歌名.jpg"), "");
            // The .txt file fails to open as audio and is skipped, so the list holds two songs.
            File.WriteAllText(Path.Combine(folder, "说明.txt"), "");
            var manager = MusicDataManager.Instance;
            int loaded = 0;
            Action onLoaded = () => loaded++;
            // The handler is removed at the end because the shared instance outlives this test.
            manager.OnMusicListLoaded += onLoaded;

            manager.MusicFolder = folder;
            await manager.InitializeAsync();
            Assert.Equal(1, loaded);
            // Ordinal name order puts "歌手 - 歌名" first, so it gets id 1, and its .jpg is found as
            // the cover.
            Assert.Collection(manager.MusicList,
                song => Assert.Equal((1, "歌名", "歌手", Path.Combine(folder, "歌手 - 歌名.jpg"), Path.Combine(folder, "歌手 - 歌名.wav"), "00:02"),
                    (song.id, song.name, song.artistsname, song.picurl, song.url, song.FormattedDuration)),
                song => Assert.Equal((2, "纯音乐", "", "", Path.Combine(folder, "纯音乐.wav")),
                    (song.id, song.name, song.artistsname, song.picurl, song.url)));

            // 文件夹不存在：列表为空，仍然通知
            manager.MusicFolder = Path.Combine(folder, "不存在");
            await manager.InitializeAsync();
            Assert.Empty(manager.MusicList);
            Assert.Equal(2, loaded);
            manager.OnMusicListLoaded -= onLoaded;
        }
    }
}
