// Stand-in for android.media.AudioManager (the activity's "audio" system service) with the calls
// GalnetixAudioManager makes: each stream's volume in steps from 0 to its maximum (15, the phone
// default for media), kept while the program runs; setStreamVolume clamps as Android does.
using System;
using System.Collections.Generic;

namespace Android
{
    public class AudioManager
    {
        private const int MaxSteps = 15;
        private readonly Dictionary<int, int> m_Volumes = new Dictionary<int, int>();

        public int getStreamMaxVolume(int streamType)
        {
            return MaxSteps;
        }

        // A stream not set yet is at the phone's default, about two thirds up.
        public int getStreamVolume(int streamType)
        {
            int volume;
            return m_Volumes.TryGetValue(streamType, out volume) ? volume : 11;
        }

        public void setStreamVolume(int streamType, int index, int flags)
        {
            m_Volumes[streamType] = Math.Max(0, Math.Min(MaxSteps, index));
        }
    }
}
