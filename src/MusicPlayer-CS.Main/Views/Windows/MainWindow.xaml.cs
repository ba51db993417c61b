/*
 * Main window that hosts the navigation view and a bottom player bar driving a MusicPlayerMain
 * instance. The constructor wires navigation and subscribes to player and MusicDataManager events.
 * Loaded starts the data manager's initialization, and the player bar stays disabled until
 * OnMusicListLoaded fills the playlist grid. The play button switches between pause, resume and
 * play. While playing, a shared timer polls the player every 500 ms and pushes slider position,
 * elapsed time and the current lyric to the UI thread. The slider runs from 0 to 10 and maps
 * linearly onto the track length.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using MusicPlayer.Server.Music;
using MusicPlayer.ViewModels.Windows;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Wpf.Ui;
using Wpf.Ui.Abstractions;
using Wpf.Ui.Appearance;
using Wpf.Ui.Controls;
using Button = Wpf.Ui.Controls.Button;
namespace MusicPlayer.Views.Windows
{
    public partial class MainWindow : FluentWindow, INavigationWindow
    {
        /// <summary>
        /// Rows for PlayListDataGrid; null until OnListLoaded builds it.
        /// </summary>
        ObservableCollection<MusicTrack> musicList;

        public MusicTrack CurrentTrack { get; private set; }

        /// <summary>
        /// Only PlayBtn_Click reads or changes this flag, so it reflects the last press of the play
        /// button.
        /// </summary>
        bool isPlaying = false;

        /// <summary>
        /// Result of the last lyric load; the timer and the seek handler show a lyric only when it
        /// is true.
        /// </summary>
        bool LrcSuccess;

        /// <summary>
        /// Static, so one polling timer is shared by every window; a non-null value means polling
        /// is running, and UpCurrentTime uses that as its guard.
        /// </summary>
        static Timer timer;

        public MainWindowViewModel ViewModel { get; }

        LyricManager lyricManager = new LyricManager();

        MusicPlayerMain player = new MusicPlayerMain();

        public MainWindow(
            MainWindowViewModel viewModel,
            INavigationViewPageProvider navigationViewPageProvider,
            INavigationService navigationService
        )
        {


            ViewModel = viewModel;

            DataContext = this;

            SystemThemeWatcher.Watch(this);


            InitializeComponent();
            SetPageService(navigationViewPageProvider);
            // RootNavigation exists only after InitializeComponent, so both navigation calls must
            // come after it.
            navigationService.SetNavigationControl(RootNavigation);



            player.SongChanged += Player_SongChanged;


            PlayListDataGrid.SelectionChanged += PlayListDataGrid_SelectionChanged;


            Loaded += MainWindow_Load;

            // Disabled until the music list arrives, so play and seek cannot act on an empty
            // player.
            PlayerBorder.IsEnabled = false;

            MusicDataManager.Instance.OnMusicListLoaded += OnListLoaded;

            // On ready, the song-changed handler runs once to fill in title, artist, time and
            // cover for the initial track.
            player.PlayerReady += OnPlayerIsReady;



        }

        private void OnPlayerIsReady(object sender, EventArgs e)
        {
            // Both arguments are null; Player_SongChanged does not read them.
            Player_SongChanged(null, null);
        }

        private async void OnListLoaded()
        {
            PlayerBorder.IsEnabled = true;
            // Each NewApiMusicInfo is projected into a MusicTrack row; Album is not mapped and
            // stays null.
            musicList = new ObservableCollection<MusicTrack>(MusicDataManager.Instance.MusicList.Select(music => new MusicTrack { Id = music.id, Title = music.name, Artist = music.artistsname, ImagePath = music.picurl }));
            PlayListDataGrid.ItemsSource = musicList;
        }

        private async void MainWindow_Load(object sender, EventArgs e)
        {
            // Only starts loading; the playlist is filled later, when OnListLoaded runs.
            await MusicDataManager.Instance.InitializeAsync();

        }

        private void PlayListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // 获取当前选中的行数据
            var selectedItem = PlayListDataGrid.SelectedItem as MusicTrack;


            if (selectedItem != null)
            {
                System.Windows.MessageBox.Show($"你选择了歌曲，ID 是: {selectedItem.Id}");
            }
        }

        private void PlayListBtn_Click(object sender, RoutedEventArgs e)
        {
            PlayListPopup.IsOpen = !PlayListPopup.IsOpen;
        }

        public INavigationView GetNavigation() => RootNavigation;

        public bool Navigate(Type pageType) => RootNavigation.Navigate(pageType);

        public void SetPageService(INavigationViewPageProvider navigationViewPageProvider) =>
            RootNavigation.SetPageProviderService(navigationViewPageProvider);

        public void ShowWindow() => Show();

        public void CloseWindow() => Close();

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            // Make sure that closing this window will begin the process of closing the application.
            Application.Current.Shutdown();
        }

        public void SetServiceProvider(IServiceProvider serviceProvider)
        {
        }

        /// <summary>
        /// Choice when not playing: CurrentTime 1:30 of 3:00 resumes; CurrentTime 0, or CurrentTime
        /// equal to TotalTime, calls Play and reloads lyrics.
        /// </summary>
        private async void PlayBtn_Click(object sender, RoutedEventArgs e)
        {
            if (isPlaying)
            {
                player.Pause();
                // Stops the polling timer, so the slider and lyric freeze at the paused position.
                UpCurrentTime(false);
                isPlaying = false;
                PlayBtn.Icon = new SymbolIcon(SymbolRegular.Play24, 14);
            }
            else
            {
                // 检查播放器是否可以继续播放（有之前的播放进度）
                if (player.CurrentTime.TotalSeconds > 0 && player.CurrentTime < player.TotalTime)
                {
                    player.Resume(); // 调用 Resume 而不是 Play
                    UpCurrentTime(true);
                    PlayBtn.Icon = new SymbolIcon(SymbolRegular.Pause24, 14);
                }
                else
                {
                    player.Play(); // 否则调用 Play 播放新曲目或从头开始
                    PlayBtn.Icon = new SymbolIcon(SymbolRegular.Pause24, 14);
                    // Lyrics load before the timer starts, so the first tick already sees the new
                    // LrcSuccess.
                    LrcSuccess = await lyricManager.LoadLyricsAsync(player.LyricsPath);
                    UpCurrentTime(true);
                }
                isPlaying = true;
            }
        }

        private void NextMusicBtn_Click(object sender, RoutedEventArgs e)
        {
            player.PlayNext();
        }

        private void PreviousMusicBtn_Click(object sender, RoutedEventArgs e)
        {
            player.PlayPrevious();
        }


        /// <summary>
        /// Stopping the timer while the user presses keeps ticks from overwriting the slider value
        /// being dragged.
        /// </summary>
        private void MusicPlaySlider_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            UpCurrentTime(false);
        }

        private void MusicPlaySlider_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Slider value 2.5 on a 4:00 track gives a fraction of 0.25, then 0.25 × 240000 ms =
            // 60000 ms, shown as "01:00".
            double clickValue = MusicPlaySlider.Value / 10;
            TimeSpan timeSpan = TimeSpan.FromMilliseconds(clickValue * player.TotalTime.TotalMilliseconds);

            // 播放器状态
            player.Seek(clickValue);

            //进度
            CurrentTimeTB.Text = timeSpan.ToString(@"mm\:ss");

            //歌词

            if (this.LrcSuccess)
            {
                // Resets the lyric index to the new position before looking up the line, so a
                // backward seek finds the earlier lyric.
                lyricManager.ResetLyricIndex(timeSpan);
                LyricsDisplayTextBlock.Text = lyricManager.GetCurrentLyric(timeSpan);
            }
            else
            {
                LyricsDisplayTextBlock.Text = "暂无歌词";
            }
            // The timer was disposed on mouse down, so the null guard lets polling restart here.
            UpCurrentTime();

        }

        //获取进度条
        private void UpCurrentTime(bool need = true)
        {
            // True starts polling and false stops it; starting twice is a no-op because of the
            // guard below.
            if (need)
            {
                if (timer != null) return;

                // The callback runs on a thread-pool thread, every 500 ms starting at once, so it
                // only computes values and hands the control updates to the dispatcher.
                timer = new Timer(_ =>
                {
                    // 计算当前滑块应该显示的值
                    float sliderValue;
                    // A zero or unknown length would divide by zero, so the slider is pinned to 0.
                    if (player.TotalTime <= TimeSpan.Zero)
                    {
                        sliderValue = 0f;
                    }
                    else
                    {
                        // (当前时间 / 总时间) * 滑块最大值(10)
                        sliderValue = (float)(player.CurrentTime.TotalMilliseconds / player.TotalTime.TotalMilliseconds) * 10;
                    }

                    // 提前获取歌词
                            string currentLyric = this.LrcSuccess ?
                            lyricManager.GetCurrentLyric(player.CurrentTime) : "暂无歌词";

                    // WPF controls may only be touched on their own thread, so the updates are
                    // queued there asynchronously.
                    MusicPlaySlider.Dispatcher.BeginInvoke(() =>
                    {
                        MusicPlaySlider.Value = sliderValue; 

                        CurrentTimeTB.Text = player.CurrentTime.ToString(@"mm\:ss");

                        // 直接使用预先获取的歌词
                        if (LyricsDisplayTextBlock.Text != currentLyric)
                        {
                            LyricsDisplayTextBlock.Text = currentLyric;
                        }
                    });
                }, null, 0, 500);
            }
            else
            {
                timer?.Dispose();
                timer = null;
            }
        }

        /// <summary>
        /// Also fires when the timer sets Value, so the time text follows both drags and playback.
        /// </summary>
        private void MusicPlaySlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // 防止除以零的问题，如果总时长为0，直接返回
            if (player.TotalTime <= TimeSpan.Zero)
            {
                return;
            }

            // 1. 获取最新的滑块值
            double newValue = e.NewValue;

            // 2. 计算新值对应的时间
            // (滑块值 / 滑块最大值) * 总时长毫秒数
            // 假设滑块最大值固定为10
            TimeSpan newTimeSpan = TimeSpan.FromMilliseconds((newValue / 10) * player.TotalTime.TotalMilliseconds);

            // 3. 实时更新当前时间文本显示
            CurrentTimeTB.Text = newTimeSpan.ToString(@"mm\:ss");
        }

        /// <summary>
        /// Lyrics load first, so LrcSuccess matches the new track before the labels change.
        /// </summary>
        private async void Player_SongChanged(object sender, EventArgs e)
        {
            LrcSuccess = await lyricManager.LoadLyricsAsync(player.LyricsPath);

            TotalTimeTB.Text = player.TotalTime.ToString(@"mm\:ss");
            MusicAuthor.Text = player.Author;
            MusicTitle.Text = player.Title;

            string currentImagePath = player.PicturePath;
            if (!string.IsNullOrEmpty(currentImagePath))
            {
                // new Uri needs an absolute path or URL here; a relative string throws.
                AlbumImage.Source = new BitmapImage(new Uri(currentImagePath));
                // The fallback icon shows only when there is no cover picture.
                AlbumIcon.Visibility = Visibility.Collapsed;
            }
            else
            {
                AlbumImage.Source = null;
                AlbumIcon.Visibility = Visibility.Visible;
            }

        }

        #region
        /// <summary>
        /// Height reads the animated value, so the check sees where the last animation left the
        /// bar; it toggles between 0 and 80 over 0.3 s.
        /// </summary>
        private void PlayerToggleButton_Click(object sender, RoutedEventArgs e)
        {
            if (PlayerBorder.Height > 0)
            {
                 var animation = new DoubleAnimation(
                    0,
                    new Duration(TimeSpan.FromSeconds(0.3))
                );

                PlayerBorder.BeginAnimation(
                     FrameworkElement.HeightProperty,
                     animation
                 );
                PlayerToggleButton.Icon = new SymbolIcon(SymbolRegular.ArrowUp24, 14);
                PlayerToggleButton.ToolTip = "显示播放器";
            }
            else
            {
                var animation = new DoubleAnimation(
                    80,
                    new Duration(TimeSpan.FromSeconds(0.3))
                );

                PlayerBorder.BeginAnimation(
                     FrameworkElement.HeightProperty,
                     animation
                 );
                PlayerToggleButton.Icon = new SymbolIcon(SymbolRegular.ArrowDown24, 14);
                PlayerToggleButton.ToolTip = "隐藏播放器";
            }

        }

        /// <summary>
        /// Same toggle as the player bar, between heights 0 and 35.
        /// </summary>
        private void LrcBtn_Click(object sender, RoutedEventArgs e)
        {
            if (LyricsBorder.Height > 0)
            {
                var animation = new DoubleAnimation(
                   0,
                   new Duration(TimeSpan.FromSeconds(0.3))
               );

                LyricsBorder.BeginAnimation(
                     FrameworkElement.HeightProperty,
                     animation
                 );
            }
            else
            {
                var animation = new DoubleAnimation(
                    35,
                    new Duration(TimeSpan.FromSeconds(0.3))
                );

                LyricsBorder.BeginAnimation(
                     FrameworkElement.HeightProperty,
                     animation
                 );
            }
        }
        #endregion


        // 音乐数据模型
        public class MusicTrack
        {
            /// <summary>
            /// Matches the id of the NewApiMusicInfo that produced this row.
            /// </summary>
            public int Id { get; set; } // 唯一标识符，用于编程匹配
            public string Title { get; set; } // 歌曲名称
            public string Artist { get; set; } // 歌手名称
            public string Album { get; set; } // 专辑名称

            public string ImagePath { get; set; }
        }
    }
}
