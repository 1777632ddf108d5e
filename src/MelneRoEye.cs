using System;
using UnityEngine;

/// <summary>
/// One eye camera of the headset rig. It renders into its own texture of textureSize and, after
/// each render, tells the listener which eye finished and the texture's native id.
/// </summary>
public class MelneRoEye : MonoBehaviour
{
    public enum EEyeSide
    {
        EyeLeft,
        EyeRight,
    }

    public EEyeSide eyeSide;
    public int antiAliasing = 1;
    public int depth = 24;
    public RenderTextureFormat format = RenderTextureFormat.Default;
    public Vector2 textureSize;
    public Action<int, int> OnPostRenderListener;

    private RenderTexture eyeTexture;
    private int textureId;

    public int TextureId
    {
        get { return textureId; }
    }

    /// <summary>
    /// Runs after MelneRoManager has set the size and format, which it does right after adding
    /// this component.
    /// </summary>
    void Start()
    {
        if (textureSize.x <= 0 || textureSize.y <= 0)
            return;
        eyeTexture = new RenderTexture((int)textureSize.x, (int)textureSize.y, depth, format);
        eyeTexture.antiAliasing = antiAliasing < 1 ? 1 : antiAliasing;
        eyeTexture.Create();
        Camera eyeCamera = GetComponent<Camera>();
        if (eyeCamera != null)
        {
            eyeCamera.targetTexture = eyeTexture;
        }
        textureId = eyeTexture.GetNativeTextureID();
    }

    void OnPostRender()
    {
        if (OnPostRenderListener != null)
        {
            OnPostRenderListener((int)eyeSide, textureId);
        }
    }

    void OnDestroy()
    {
        if (eyeTexture != null)
        {
            Destroy(eyeTexture);
        }
    }
}
