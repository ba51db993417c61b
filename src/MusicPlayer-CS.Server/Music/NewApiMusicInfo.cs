/*
 * Plain record of one song as MusicDataManager builds it: id, title, artist, cover and audio file
 * paths, and the display duration.
 */
namespace MusicPlayer.Server.Music
{
    // 一首歌的信息
    public class NewApiMusicInfo
    {
        public int id { get; set; }

        public string name { get; set; } // 歌名

        public string artistsname { get; set; } // 歌手

        public string picurl { get; set; } // 封面图片路径

        public string url { get; set; } // 音乐文件路径

        public string FormattedDuration { get; set; } // 时长 mm:ss
    }
}
