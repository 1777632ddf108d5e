/*
 * While the left mouse button is held, casts a ray each frame from the camera along its forward
 * axis. When the ray hits a mesh collider whose renderer has a main texture, it paints the texel
 * at the hit's texture coordinate black and applies the change.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExampleClass_RayToUVPos : MonoBehaviour
{
    public Camera cam;

    void Start()
    {
        cam = GetComponent<Camera>();
    }

    void Update()
    {
        //点击鼠标进入，否则退出
        if (!Input.GetMouseButton(0)) return;

        RaycastHit hit;
        //从摄像机位置沿其朝向的射线
        Ray ray = new Ray(cam.transform.position, cam.transform.forward);
        //从摄像机的坐标向指定方向发射一条射线，射线碰撞信息返回到hit参数
        if (!Physics.Raycast(ray, out hit)) return;
        //绘制出从射线起点（此时摄像机）到碰撞点的射线
        Debug.DrawLine(ray.origin, hit.point);
        //获取模型碰撞位置对应的材质对象
        Renderer rd = hit.transform.GetComponent<Renderer>();
        //获取模型碰撞体产生的mash网格
        MeshCollider meshCollider = hit.collider as MeshCollider;
        //检测碰撞有效性
        if (rd == null || rd.sharedMaterial == null || rd.sharedMaterial.mainTexture == null || meshCollider == null)
            return;
        //获取碰撞点的材质对应像素点的内容，用以设置颜色
        Texture2D tex = rd.material.mainTexture as Texture2D;
        // textureCoord only holds a real UV for MeshCollider hits, which is why a non-mesh
        // collider is rejected above.
        Vector2 pixelUV = hit.textureCoord;//碰撞点纹理坐标
        print("UV is " + pixelUV.ToString("f2"));
        // UV runs 0..1, so scaling gives pixel indices: UV (0.50, 0.25) on a 256x128 texture is
        // pixel (128, 32).
        pixelUV.x *= tex.width;
        pixelUV.y *= tex.height;
        tex.SetPixel((int)pixelUV.x, (int)pixelUV.y, Color.black);
        // SetPixel only edits the CPU copy; Apply uploads it so the mark becomes visible.
        tex.Apply();
    }
}
