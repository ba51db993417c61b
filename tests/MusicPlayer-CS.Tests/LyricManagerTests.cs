/*
 * Checks LyricManager against temporary LRC files. The tests cover time sorting, expansion of
 * multi-tag lines, the index following rising times and resetting after a seek, and false for
 * missing files or files without timed lines.
 */
using MusicPlayer.Server.Music;

namespace MusicPlayer.Tests
{
    public class LyricManagerTests
    {
        [Fact]
        public async Task FollowsPlaybackAndSeeksBack()
        {
            string path = Path.GetTempFileName();
            // Sorted times are 1 s 第一句, 2.5 s 副歌, 3 s 第二句 and 4 s 副歌; the [ti:] tag adds nothing.
            File.WriteAllText(path, "[ti:歌名]\n[00:01.00]第一句\n[00:02.50][00:04.000]副歌\n[00:03]第二句\n");
            var lyricManager = new LyricManager();

            Assert.True(await lyricManager.LoadLyricsAsync(path));
            Assert.Equal("", lyricManager.GetCurrentLyric(TimeSpan.FromSeconds(0.5)));
            Assert.Equal("第一句", lyricManager.GetCurrentLyric(TimeSpan.FromSeconds(1)));
            Assert.Equal("副歌", lyricManager.GetCurrentLyric(TimeSpan.FromSeconds(2.6)));
            Assert.Equal("第二句", lyricManager.GetCurrentLyric(TimeSpan.FromSeconds(3.5)));
            // At 5 s the index sits on the 4 s copy of 副歌, the last line.
            Assert.Equal("副歌", lyricManager.GetCurrentLyric(TimeSpan.FromSeconds(5)));

            // A backward seek: the last line at or before 1.5 s is index 0. Without the reset, the
            // index would stay on the last line.
            lyricManager.ResetLyricIndex(TimeSpan.FromSeconds(1.5));
            Assert.Equal("第一句", lyricManager.GetCurrentLyric(TimeSpan.FromSeconds(1.5)));

            // 重新加载后从第一行开始
            Assert.True(await lyricManager.LoadLyricsAsync(path));
            Assert.Equal("", lyricManager.GetCurrentLyric(TimeSpan.FromSeconds(0.5)));
        }

        [Fact]
        public async Task NoTimedLinesGivesFalse()
        {
            string tagsOnly = Path.GetTempFileName();
            File.WriteAllText(tagsOnly, "[ar:歌手]\n没有时间的一行\n");
            var lyricManager = new LyricManager();

            Assert.False(await lyricManager.LoadLyricsAsync(Path.Combine(Path.GetTempPath(), "不存在.lrc")));
            // An empty path fails File.Exists and returns false without throwing.
            Assert.False(await lyricManager.LoadLyricsAsync(""));
            Assert.False(await lyricManager.LoadLyricsAsync(tagsOnly));
        }
    }
}
