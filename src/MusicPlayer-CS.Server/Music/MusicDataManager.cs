/*
 * Scans one folder for files NAudio can open and builds the song list from them on a worker
 * thread, then raises OnMusicListLoaded. One shared instance holds the list, so MusicPlayerMain
 * reads it after the event fires. A new MusicFolder takes effect only on the next InitializeAsync.
 */
using NAudio.Wave;

namespace MusicPlayer.Server.Music
{
    // 音乐列表：读取本机音乐文件夹中的歌曲
    public class MusicDataManager
    {
        public static MusicDataManager Instance { get; } = new MusicDataManager();

        public event Action OnMusicListLoaded;

        public string MusicFolder { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);

        public List<NewApiMusicInfo> MusicList { get; private set; } = new List<NewApiMusicInfo>();

        public async Task InitializeAsync()
        {
            // MusicList is replaced only after the scan completes. The event fires even when the
            // folder is missing and the list is empty.
            MusicList = await Task.Run(LoadMusicList);
            OnMusicListLoaded?.Invoke();
        }

        private List<NewApiMusicInfo> LoadMusicList()
        {
            var musicList = new List<NewApiMusicInfo>();
            if (!Directory.Exists(MusicFolder))
            {
                return musicList;
            }

            // Files are visited in ordinal file-name order, which fixes song ids and play order;
            // subfolders are not searched.
            foreach (string path in Directory.GetFiles(MusicFolder).OrderBy(Path.GetFileName, StringComparer.Ordinal))
            {
                TimeSpan duration;
                try
                {
                    // Opening each file to read its duration also filters out anything NAudio
                    // cannot decode, such as text files.
                    using var reader = new AudioFileReader(path);
                    duration = reader.TotalTime;
                }
                catch
                {
                    continue; // NAudio 不能播放的文件跳过
                }

                // 文件名写作 “歌手 - 歌名”
                string fileName = Path.GetFileNameWithoutExtension(path);
                // Splits at the first " - ": "A - B - C" gives artist "A" and name "B - C".
                // Without the separator, the whole name is the title and the artist is empty.
                int split = fileName.IndexOf(" - ");
                // The id counts only accepted files, starting at 1. The cover is a .jpg, else a
                // .png, with the audio file's name in the same folder, else "".
                musicList.Add(new NewApiMusicInfo
                {
                    id = musicList.Count + 1,
                    name = split < 0 ? fileName : fileName[(split + 3)..],
                    artistsname = split < 0 ? "" : fileName[..split],
                    picurl = new[] { ".jpg", ".png" }.Select(ext => Path.ChangeExtension(path, ext)).FirstOrDefault(File.Exists) ?? "",
                    url = path,
                    FormattedDuration = duration.ToString(@"mm\:ss")
                });
            }
            return musicList;
        }
    }
}
