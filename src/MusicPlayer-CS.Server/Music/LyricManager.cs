/*
 * Parses LRC lyric files into a time-sorted list of lines and tracks which line is current during
 * playback. LoadLyricsAsync replaces the list and rewinds the shared index. GetCurrentLyric then
 * moves that index forward only, so times must be fed in rising order. ResetLyricIndex repositions
 * the index after a seek.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace MusicPlayer.Server.Music
{
    // LRC 歌词
    public class LyricManager
    {
        // 一行前面可以有几个时间标签：[mm:ss]、[mm:ss.xx] 或 [mm:ss.xxx]
        static readonly Regex lrcLine = new Regex(@"^(?:\[(\d+):(\d+(?:\.\d+)?)\])+(.*)$");

        List<(TimeSpan Time, string Text)> lyrics = new();

        int lyricIndex = -1; // 当前歌词行，-1 表示第一行之前

        public async Task<bool> LoadLyricsAsync(string path)
        {
            var lines = new List<(TimeSpan Time, string Text)>();
            if (File.Exists(path))
            {
                foreach (string line in await File.ReadAllLinesAsync(path))
                {
                    Match match = lrcLine.Match(line.Trim());
                    // A line with several tags, such as "[00:02.50][00:04.000]副歌", yields one
                    // entry per tag; capture i of group 1 pairs with capture i of group 2. A line
                    // without a leading numeric tag, such as "[ti:...]", fails the match and adds
                    // nothing.
                    for (int i = 0; match.Success && i < match.Groups[1].Captures.Count; i++)
                    {
                        // Minutes plus fractional seconds: "[01:02.5]" gives 60 s + 2.5 s = 62.5
                        // s, and the invariant culture keeps the dot as the decimal separator.
                        TimeSpan time = TimeSpan.FromMinutes(int.Parse(match.Groups[1].Captures[i].Value))
                            + TimeSpan.FromSeconds(double.Parse(match.Groups[2].Captures[i].Value, CultureInfo.InvariantCulture));
                        lines.Add((time, match.Groups[3].Value.Trim()));
                    }
                }
            }

            lyricIndex = -1;
            // OrderBy is stable, so entries with equal times keep their file order.
            lyrics = lines.OrderBy(l => l.Time).ToList();
            return lyrics.Count > 0;
        }

        // 播放中每次调用时从上次的位置向后找
        public string GetCurrentLyric(TimeSpan time)
        {
            // Advances past every line whose time has been reached. With lines at 1 s and 2.5 s, a
            // time of 2.6 s moves the index to 1. An earlier time never moves it back.
            while (lyricIndex + 1 < lyrics.Count && lyrics[lyricIndex + 1].Time <= time)
            {
                lyricIndex++;
            }
            return lyricIndex < 0 ? "" : lyrics[lyricIndex].Text;
        }

        // 跳转后把位置放到该时间的那一行
        public void ResetLyricIndex(TimeSpan time)
        {
            lyricIndex = lyrics.FindLastIndex(l => l.Time <= time);
        }
    }
}
