// Stand-in for AVPro Video's IMediaProducer (namespace RenderHeads.Media.AVProVideo), written from TestAvpro.cs's calls.
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public interface IMediaProducer
    {
        Texture GetTexture(int index = 0);
    }
}
