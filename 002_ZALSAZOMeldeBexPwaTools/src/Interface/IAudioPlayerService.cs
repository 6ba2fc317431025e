/*
 * Playback controls for an audio file, plus queries for position and completion.
 */
namespace ZALSAZO.MeldeBex.PwaTools.Interface
{
    public interface IAudioPlayerService
    {
        void PlayAudio(string filePath);
        void Pause();
        void Stop();
        string GetCurrentPlayTime();
        bool CheckFinishedPlayingAudio();
    }
}
