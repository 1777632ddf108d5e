using UnityEngine;

namespace IVR
{
/// <summary>
/// Size, depth buffer bits and format of every eye render texture.
/// </summary>
public struct TexutreConfig
{
    public Vector2 relution;
    public int depth;
    public RenderTextureFormat format;
}
}
