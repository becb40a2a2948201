// Stand-in for UnityEngine.AudioClip and AudioSource (Unity engine): clips know their length from the WAV header; sources keep play state and time, with no sound output.
using System.Text;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        public static AudioClip FromWav(string name, byte[] wav)
        {
            if (wav == null || wav.Length < 12 || Encoding.ASCII.GetString(wav, 0, 4) != "RIFF" || Encoding.ASCII.GetString(wav, 8, 4) != "WAVE")
            {
                return null;
            }
            AudioClip clip = new AudioClip();
            clip.name = name;
            int blockAlign = 0;
            int pos = 12;
            while (pos + 8 <= wav.Length)
            {
                string id = Encoding.ASCII.GetString(wav, pos, 4);
                int size = System.BitConverter.ToInt32(wav, pos + 4);
                int body = pos + 8;
                if (id == "fmt " && body + 16 <= wav.Length)
                {
                    clip.frequency = System.BitConverter.ToInt32(wav, body + 4);
                    blockAlign = System.BitConverter.ToUInt16(wav, body + 12);
                }
                else if (id == "data")
                {
                    if (size < 0 || size > wav.Length - body)
                    {
                        size = wav.Length - body;
                    }
                    clip.samples = blockAlign > 0 ? size / blockAlign : 0;
                    break;
                }
                if (size < 0)
                {
                    break;
                }
                pos = body + size + (size & 1);
            }
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        AudioClip mClip;

        public AudioClip clip
        {
            get { return mClip; }
            set
            {
                if (value != mClip)
                {
                    Stop();
                }
                mClip = value;
            }
        }

        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;

        bool mPlaying;
        bool mPaused;
        float mStart;
        float mPausedPos;

        // Play state follows Time.time (the engine sends Update only to MonoBehaviours).
        float Speed { get { return Mathf.Max(Mathf.Abs(pitch), 1e-6f); } }
        float Length { get { return clip != null ? clip.length : 0f; } }
        /// <summary>
        /// Position advances at the absolute pitch, so a negative pitch moves forward here, unlike
        /// Unity, which plays the clip backwards.
        /// </summary>
        float Position { get { return mPaused ? mPausedPos : (Time.time - mStart) * Speed; } }

        void Advance()
        {
            if (mPlaying && !mPaused && !loop && Position >= Length)
            {
                Stop();
            }
        }

        public bool isPlaying { get { Advance(); return mPlaying && !mPaused; } }

        public float time
        {
            get
            {
                Advance();
                float p = mPlaying ? Mathf.Max(Position, 0f) : 0f;
                return loop && Length > 0f ? p % Length : p;
            }
            set
            {
                if (mPaused)
                {
                    mPausedPos = value;
                }
                else
                {
                    mStart = Time.time - value / Speed;
                }
            }
        }

        public void Play()
        {
            if (mPaused)
            {
                UnPause();
                return;
            }
            PlayDelayed(0f);
        }

        public void PlayDelayed(float delay)
        {
            mPlaying = clip != null;
            mPaused = false;
            mStart = Time.time + delay;
        }

        public void Pause()
        {
            if (isPlaying)
            {
                mPausedPos = Position;
                mPaused = true;
            }
        }

        public void UnPause()
        {
            if (mPaused)
            {
                mPaused = false;
                mStart = Time.time - mPausedPos / Speed;
            }
        }

        public void Stop()
        {
            mPlaying = false;
            mPaused = false;
        }

        void OnEnable()
        {
            if (playOnAwake && clip != null && !isPlaying)
            {
                Play();
            }
        }
    }
}
