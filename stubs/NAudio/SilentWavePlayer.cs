// 代替 Windows 的声音输出设备（NAudio 的 IWavePlayer），Linux 上没有：只记下播放状态，不出声音，供测试使用
using NAudio.Wave;

namespace MusicPlayer.Tests
{
    public class SilentWavePlayer : IWavePlayer
    {
        public PlaybackState PlaybackState { get; private set; }

        public float Volume { get; set; } = 1;

        public WaveFormat OutputWaveFormat { get; private set; }

        public event EventHandler<StoppedEventArgs> PlaybackStopped;

        public void Init(IWaveProvider waveProvider) => OutputWaveFormat = waveProvider.WaveFormat;

        /// <summary>
        /// Only sets the state; unlike a real device, nothing reads the provider, so the position
        /// never advances.
        /// </summary>
        public void Play() => PlaybackState = PlaybackState.Playing;

        public void Pause() => PlaybackState = PlaybackState.Paused;

        public void Stop()
        {
            PlaybackState = PlaybackState.Stopped;
            PlaybackStopped?.Invoke(this, new StoppedEventArgs());
        }

        public void Dispose() => Stop();
    }
}
