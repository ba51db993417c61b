/*
 * Backs a page whose grid lists NewApiMusicInfo items from the public MusicList, which is bound
 * through DataContext set to the page itself. The list starts with one fixed entry.
 * ScrollToMusicItem finds an item by id and scrolls the grid to it.
 */
using MusicPlayer.Server.Music;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Wpf.Ui.Controls;

namespace MusicPlayer.Views.OPages
{
    public partial class MusicListPage : Page
    {

        public List<NewApiMusicInfo> MusicList { get; set; }
        public MusicListPage()
        {
            InitializeComponent();
            MusicList = new List<NewApiMusicInfo>();

            // The list is built in the constructor and never replaced, so the grid only shows this
            // one entry unless other code adds to the list.
            MusicList.Add(new NewApiMusicInfo()
            {
                id = 403,
                name = "性能损耗过于严重，暂时停用",//歌曲
                artistsname = "",//歌手
                picurl = "",
                url = "...",
                FormattedDuration = "0"
            });



            DataContext = this;

            this.Loaded += MusicListPage_Loaded;
        }


        private System.Windows.Controls.ListViewItem _previousHighlightedItem;


        public void ScrollToMusicItem(int idToFind)
        {
            // FirstOrDefault picks the first match when ids repeat, and returns null when there is
            // no match.
            var targetMusic = MusicList
                                .FirstOrDefault(music => music.id == idToFind);

            // An unknown id does nothing, so the grid is never asked to scroll to a null item.
            if (targetMusic != null)
            {
                MyDataGrid.ScrollIntoView(targetMusic);
            }
        }

        private void MusicListPage_Loaded(object sender, RoutedEventArgs e)
        {
           
        }
    }
}
