/*
 * Plays songs from the shared song list through an NAudio output, keeping one reader and one
 * output for the current song. The constructor subscribes to the list-loaded event, so the player
 * must exist before the list loads; it then opens the first song and raises PlayerReady. Switching
 * songs disposes the old pair, builds a new one, carries over the playing state and raises
 * SongChanged.
 */
using NAudio.Wave;

namespace MusicPlayer.Server.Music
{
    // 播放器：用 NAudio 播放音乐列表中的歌曲
    public class MusicPlayerMain
    {
        /// <summary>
        /// Called for every song opened; tests pass a factory returning a silent player.
        /// </summary>
        readonly Func<IWavePlayer> createOutput;

        IWavePlayer output;

        AudioFileReader reader;

        int songIndex;

        public event EventHandler SongChanged;

        public event EventHandler PlayerReady;

        public MusicPlayerMain(Func<IWavePlayer> createOutput = null)
        {
            this.createOutput = createOutput ?? (() => new WaveOut());
            MusicDataManager.Instance.OnMusicListLoaded += () =>
            {
                // Succeeds only when the list has a song. An empty list leaves reader and output
                // null, and Play, Pause, Resume, Seek and the song changes then do nothing.
                if (OpenSong(0))
                {
                    PlayerReady?.Invoke(this, EventArgs.Empty);
                }
            };
        }

        public TimeSpan CurrentTime => reader?.CurrentTime ?? TimeSpan.Zero;

        public TimeSpan TotalTime => reader?.TotalTime ?? TimeSpan.Zero;

        public string Title { get; private set; }

        public string Author { get; private set; }

        public string PicturePath { get; private set; }

        public string LyricsPath { get; private set; }

        // 打开列表中的一首歌，下标超出两端时绕回
        private bool OpenSong(int index)
        {
            var musicList = MusicDataManager.Instance.MusicList;
            if (musicList.Count == 0)
            {
                return false;
            }

            // Wraps both ways: with 3 songs, index -1 gives (-1+3)%3 = 2 and index 3 gives 0.
            songIndex = (index + musicList.Count) % musicList.Count;
            var song = musicList[songIndex];
            // The old output and reader are disposed before new ones are made, so the new output
            // starts stopped.
            output?.Dispose();
            reader?.Dispose();
            reader = new AudioFileReader(song.url);
            output = createOutput();
            output.Init(reader);

            Title = song.name;
            Author = song.artistsname;
            PicturePath = song.picurl;
            // The lyrics path is set even when no such file exists; LyricManager's load then
            // returns false.
            LyricsPath = Path.ChangeExtension(song.url, ".lrc");
            return true;
        }

        // 从头播放
        public void Play()
        {
            if (reader != null)
            {
                // Rewinds first, so Play always restarts the song, while Resume continues from the
                // current position.
                reader.CurrentTime = TimeSpan.Zero;
                output.Play();
            }
        }

        public void Pause() => output?.Pause();

        public void Resume() => output?.Play();

        // position: 0 到 1
        public void Seek(double position)
        {
            if (reader != null)
            {
                // Works as a fraction of the total length: 0.5 of a 2-second song sets the
                // position to 1 s.
                reader.CurrentTime = TimeSpan.FromMilliseconds(position * reader.TotalTime.TotalMilliseconds);
            }
        }

        public void PlayNext() => ChangeSong(1);

        public void PlayPrevious() => ChangeSong(-1);

        // 换歌：正在播放时新歌接着播放，否则保持暂停或停止
        private void ChangeSong(int step)
        {
            // Must be read before OpenSong disposes the old output, whose state is lost
            // afterwards.
            bool wasPlaying = output?.PlaybackState == PlaybackState.Playing;
            if (!OpenSong(songIndex + step))
            {
                return;
            }

            if (wasPlaying)
            {
                output.Play();
            }
            SongChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
