using Android.Media;
using ZALSAZO.MeldeBex.PwaTools.Interface;

namespace ZALSAZO.MeldeBex.PwaTools.Platforms.Droid.Services
{
    /// <summary>
    /// Records the microphone into one file in the app's cache folder.
    /// </summary>
    public class RecordAudioService : IRecordAudioService
    {
        MediaRecorder? _recorder;
        bool _paused;
        string _filePath = string.Empty;

        /// <summary>Starts a new recording, or resumes a paused one.</summary>
        public void StartRecord()
        {
            if (_recorder != null)
            {
                if (_paused)
                {
                    _recorder.Resume();
                    _paused = false;
                }
                return;
            }

            _filePath = Path.Combine(global::Android.App.Application.Context.CacheDir.AbsolutePath, "recording.amr");
            _recorder = new MediaRecorder();
            _recorder.SetAudioSource(AudioSource.Mic);
            _recorder.SetOutputFormat(OutputFormat.AmrNb);
            _recorder.SetAudioEncoder(AudioEncoder.AmrNb);
            _recorder.SetOutputFile(_filePath);
            _recorder.Prepare();
            _recorder.Start();
        }

        public void PauseRecord()
        {
            if (_recorder != null && !_paused)
            {
                _recorder.Pause();
                _paused = true;
            }
        }

        /// <summary>Ends the recording and answers its file's path.</summary>
        public string StopRecord()
        {
            if (_recorder != null)
            {
                _recorder.Stop();
                _recorder.Release();
                _recorder = null;
                _paused = false;
            }
            return _filePath;
        }

        /// <summary>Drops the recording and its file.</summary>
        public void ResetRecord()
        {
            StopRecord();
            File.Delete(_filePath);
        }
    }
}
