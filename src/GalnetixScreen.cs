using UnityEngine;

/// <summary>
/// One video screen mesh. A 3D screen comes as a pair, the first for the left eye and the second
/// for the right; GalnetixScreenManager switches the pair between one picture and two.
/// </summary>
public class GalnetixScreen : MonoBehaviour
{
    private Vector2[] originUV;

    /// <summary>
    /// Screens made of several faces cut from one video frame (pyramid, cube) sample half a video
    /// pixel inside each edge, so a face does not bleed into its neighbour. For example, a 1920
    /// pixel wide frame maps u 0 to 0.5/1920 and u 1 to 1 - 0.5/1920.
    /// </summary>
    public void ResetUV(int width, int height)
    {
        MeshFilter meshFilter = GetComponent<MeshFilter>();
        if (meshFilter == null || meshFilter.mesh == null || width <= 0 || height <= 0)
            return;
        if (originUV == null)
        {
            originUV = meshFilter.mesh.uv;
        }
        float insetU = 0.5f / width;
        float insetV = 0.5f / height;
        Vector2[] uv = new Vector2[originUV.Length];
        for (int i = 0; i < originUV.Length; i++)
        {
            uv[i] = new Vector2(insetU + originUV[i].x * (1 - 2 * insetU), insetV + originUV[i].y * (1 - 2 * insetV));
        }
        meshFilter.mesh.uv = uv;
    }

    /// <summary>
    /// One picture for both eyes: only the first screen of the pair stays.
    /// </summary>
    public void SetSingleEyeMode(bool isFirst)
    {
        gameObject.SetActive(isFirst);
    }

    /// <summary>
    /// One picture per eye: both screens of the pair show.
    /// </summary>
    public void SetMultiEyeMode(bool isFirst)
    {
        gameObject.SetActive(true);
    }
}
