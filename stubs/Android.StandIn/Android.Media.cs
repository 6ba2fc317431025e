// Stand-in for Android.Media in Mono.Android. There is no microphone or speaker here: the recorder
// writes a silent AMR file as long as its recording time, and the player only keeps its state.
using System.Diagnostics;

namespace Android.Media
{
    public enum AudioSource
    {
        Mic = 1,
    }

    public enum OutputFormat
    {
        AmrNb = 3,
    }

    public enum AudioEncoder
    {
        AmrNb = 1,
    }

    public class MediaRecorder : Java.Lang.Object
    {
        private readonly Stopwatch recorded = new();
        private string? path;

        public void SetAudioSource(AudioSource audioSource)
        {
        }

        public void SetOutputFormat(OutputFormat outputFormat)
        {
        }

        public void SetAudioEncoder(AudioEncoder audioEncoder)
        {
        }

        public void SetOutputFile(string path) => this.path = path;

        public void Prepare() => File.Create(path!).Dispose();

        public void Start() => recorded.Start();

        public void Pause() => recorded.Stop();

        public void Resume() => recorded.Start();

        /// <summary>Writes the AMR header and one silent (no data) frame for each 20 ms recorded.</summary>
        public void Stop()
        {
            recorded.Stop();
            var frames = Math.Max(1, (int)(recorded.ElapsedMilliseconds / 20));
            File.WriteAllBytes(path!, "#!AMR\n"u8.ToArray().Concat(Enumerable.Repeat((byte)0x7C, frames)).ToArray());
        }

        public void Release()
        {
        }
    }

    public class MediaPlayer : Java.Lang.Object
    {
        private readonly Stopwatch played = new();

        public bool IsPlaying => played.IsRunning;

        public int CurrentPosition => (int)played.ElapsedMilliseconds;

        public void SetDataSource(string path) => File.OpenRead(path).Dispose();

        public void Prepare()
        {
        }

        public void Start() => played.Start();

        public void Pause() => played.Stop();

        public void Stop() => played.Reset();

        public void Release()
        {
        }
    }
}
