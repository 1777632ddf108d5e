// Stand-in for the Android activity that hosts the player (UnityPlayer.currentActivity), with the
// members the app calls on it: the intent it was started with (a plain launch from the home screen:
// no extras; the Player sets one with the extras on its command line, a test's own call may set another)
// and the system's audio service.
namespace Android
{
    public class UnityPlayerActivity
    {
        private Intent m_Intent = new Intent();
        private readonly AudioManager m_Audio = new AudioManager();

        public Intent getIntent()
        {
            return m_Intent;
        }

        public void setIntent(Intent intent)
        {
            m_Intent = intent;
        }

        // Android answers null for a service name it doesn't know.
        public object getSystemService(string name)
        {
            return name == "audio" ? m_Audio : null;
        }
    }
}
