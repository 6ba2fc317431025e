/*
 * Holds at most one MediaPlayer. PlayAudio stops and releases any earlier player before it
 * prepares the new file synchronously. The _paused flag lets CheckFinishedPlayingAudio tell a
 * paused player from one that has stopped without being paused.
 */
using Android.Media;
using ZALSAZO.MeldeBex.PwaTools.Interface;

namespace ZALSAZO.MeldeBex.PwaTools.Platforms.Droid.Services
{
    /// <summary>
    /// Plays one audio file at a time.
    /// </summary>
    public class AudioPlayerService : IAudioPlayerService
    {
        MediaPlayer? _player;
        bool _paused;

        public void PlayAudio(string filePath)
        {
            Stop();
            _player = new MediaPlayer();
            _player.SetDataSource(filePath);
            _player.Prepare();
            _player.Start();
        }

        public void Pause()
        {
            if (_player is { IsPlaying: true })
            {
                _player.Pause();
                _paused = true;
            }
        }

        public void Stop()
        {
            if (_player != null)
            {
                _player.Stop();
                _player.Release();
                _player = null;
                _paused = false;
            }
        }

        /// <summary>
        /// Shows the position as minutes and seconds: 75000 ms gives 01:15, and no player gives
        /// 00:00.
        /// </summary>
        public string GetCurrentPlayTime() => TimeSpan.FromMilliseconds(_player?.CurrentPosition ?? 0).ToString(@"mm\:ss");

        /// <summary>Playing has ended when there is no player, or it stopped without being paused.</summary>
        public bool CheckFinishedPlayingAudio() => _player == null || (!_player.IsPlaying && !_paused);
    }
}
