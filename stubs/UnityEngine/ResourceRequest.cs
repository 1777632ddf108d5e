// Stand-in for the Unity engine's UnityEngine.ResourceRequest: a Resources.LoadAsync in progress;
// it is done on the next frame.
namespace UnityEngine
{
    public class ResourceRequest : AsyncOperation
    {
        private readonly Object m_Asset;

        internal ResourceRequest(Object asset)
        {
            m_Asset = asset;
        }

        public Object asset
        {
            get { return m_Asset; }
        }
    }
}
