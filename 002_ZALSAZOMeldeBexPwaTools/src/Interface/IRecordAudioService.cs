/*
 * Recording controls; DataStore treats StopRecord's string as the recorded file's path.
 */
using Android.Media;
using Java.IO;
using Android.Content;

namespace ZALSAZO.MeldeBex.PwaTools.Interface
{
    public interface IRecordAudioService
    {
        void StartRecord();
        string StopRecord();
        void PauseRecord();
        void ResetRecord();
    }
}
