using UnityEngine;
using System.Runtime.InteropServices;

namespace IVR
{
/// <summary>
/// Holds the eye render textures as a ring of three left/right pairs, plus the native eye profile.
/// </summary>
public class IVRStruct
{
    private const string LibIVR = "nortavioPlugin";
    /// <summary>
    /// IVRStruct实例
    /// </summary>
    private static IVRStruct mInstance;
    /// <summary>
    /// 纹理总数
    /// </summary>
    private const int mEyeTextureCount = 6;
    /// <summary>
    /// 当前纹理下标
    /// </summary>
    private int mCurrentTextureIndex;
    /// <summary>
    /// 进行下一个纹理下标
    /// </summary>
    private int mNextTextureIndex;
    //纹理渲染
    private RenderTexture[] mEyeTextures = new RenderTexture[mEyeTextureCount];
    //纹理地址
    private int[] mEyeTextureIds = new int[mEyeTextureCount];
    /// <summary>
    /// 纹理配置
    /// </summary>
    public TexutreConfig m_textureConfig;
    /// <summary>
    /// 是否进行了纹理初始化
    /// </summary>
    private bool mIsConfig;
	/// <summary>
	/// 是否开启的是单相机模式
	/// </summary>
	private bool isOneCamera;
	/// <summary>
	/// 是否开启hdr
	/// </summary>
	private bool ishdr;
    /// <summary>
    /// 眼部信息
    /// </summary>
    private IVREyeInfo m_info;
    /// <summary>
    /// 眼部信息是否已经被初始化
    /// </summary>
    private bool EyeInited=false;
    /// <summary>
    /// 瞳距
    /// </summary>
    private float ipd;
    /// <summary>
    /// 眼部高度
    /// </summary>
    private float eyeHeight;
    /// <summary>
    /// 眼部模型深度
    /// </summary>
    private float HeadModelDepth;
    /// <summary>
    /// 眼部模型高度
    /// </summary>
    private float HeadModelHeight;
    /// <summary>
    /// Fills the eye profile on first use of m_EyeInfo.
    /// </summary>
    [DllImport(LibIVR)]
    protected static extern bool IVR_EyeProfile(ref float interpupillaryDistance, ref float EyeHeight, ref float HeadModelDepth, ref float HeadModelHeight);
    /// <summary>
    /// 外部获取IVRStruct的接口
    /// </summary>
    public static IVRStruct Instance {
        get {
            if (mInstance == null) {
                mInstance = new IVRStruct();
            }
            return mInstance;
        }
    }
	/// <summary>
	/// 获取单相机模式
	/// </summary>
	public bool IsoneCamera{
		get {
			return isOneCamera;
		}
	}
	/// <summary>
	/// 设置是否是单相机模式
	/// </summary>
	/// <param name="flage"></param>
    public void SetIsOneCamera(bool flage){
        isOneCamera = flage;
	}
	/// <summary>
	/// 是否开启hdr
	/// </summary>
	public bool Ishdr{
		get {
			return ishdr;
		}
	}
	/// <summary>
	/// 设置hdr
	/// </summary>
	/// <param name="flage"></param>
    public void SetIshdr(bool flage) {
		ishdr = flage;
	}
    /// <summary>
    /// 获取眼部信息
    /// </summary>
    public IVREyeInfo m_EyeInfo {
        get {
            if (!EyeInited) {
                //如果尚未初始化，则进行眼部信息初始化
                IVR_EyeProfile(ref ipd, ref eyeHeight, ref HeadModelDepth, ref HeadModelHeight);
                EyeInited = true;
            }
            m_info.ipd = ipd;
            m_info.eyeHeight = eyeHeight;
            m_info.eyeDepth = HeadModelDepth;
            // neckHeight is eyeHeight minus the head model height, so eyeHeight minus neckHeight
            // in the pose code equals the head model height.
            m_info.neckHeight = eyeHeight - HeadModelHeight;
            return m_info;
        }
    }
    
    /// <summary>
    /// 进行纹理的初始化工作
    /// </summary>
    public void ConfigTexture() {
        //进行纹理初始化
        if (!mIsConfig) {
            // Steps by 2 so each pair takes slots index+LEFT and index+RIGHT; this relies on the
            // eye enum values being 0 and 1.
            for (int index = 0; index < mEyeTextureCount; index += 2) {
                //同时创建左眼与右眼的纹理
                CreatEyeTexture(index, EyeType.LEFT_EYE);
                CreatEyeTexture(index, EyeType.RIGHT_EYE);
            }
            mIsConfig = true;
        }
    }
    /// <summary>
    /// 创建纹理
    /// </summary>
    /// <param name="index">目标纹理下标</param>
    /// <param name="eye">目标眼</param>
    private void CreatEyeTexture(int index, EyeType eye) {
        //获取创建纹理的索引值
        int textIndex = index + (int)eye;
        // m_textureConfig must be set before ConfigTexture, since its resolution, depth and format
        // decide every texture.
        mEyeTextures[textIndex] = new RenderTexture((int)Instance.m_textureConfig.relution.x, (int)Instance.m_textureConfig.relution.y, (int)Instance.m_textureConfig.depth,Instance.m_textureConfig.format);
        mEyeTextures[textIndex].name = textIndex + "";
        //进行抗锯齿
        mEyeTextures[textIndex].antiAliasing = QualitySettings.antiAliasing == 0 ? 1 : QualitySettings.antiAliasing;
        mEyeTextures[textIndex].Create();
        mEyeTextureIds[textIndex] = mEyeTextures[textIndex].GetNativeTextureID();
    }
    /// <summary>
    /// 获取纹理
    /// </summary>
    /// <param name="eye">目标眼</param>
    /// <returns>纹理</returns>
    public RenderTexture GetTexture(EyeType eye) {
        // mCurrentTextureIndex is always even (0, 2 or 4), so adding the eye value picks that
        // pair's left or right texture.
        return mEyeTextures[mCurrentTextureIndex + (int)eye];
    }
    /// <summary>
    /// 获取纹理ID
    /// </summary>
    /// <param name="eye">目标眼</param>
    /// <returns>纹理</returns>
    public int GetEyeTextureId(EyeType eye) {
        return mEyeTextureIds[mCurrentTextureIndex + (int)eye];
    }
    /// <summary>
    /// 更新纹理相机切换
    /// </summary>
    public void UpdateTexutre() {
        for (int index = 0; index < mEyeTextureCount; index++) {
            //进行纹理状态判断，空则进行创建
            if (!mEyeTextures[index].IsCreated()) {
                mEyeTextures[index].Create();
                mEyeTextureIds[index] = mEyeTextures[index].GetNativeTextureID();
            }
        }

        mCurrentTextureIndex = mNextTextureIndex;
        // Cycles 0, 2, 4, 0; the current pair lags one call behind the next.
        mNextTextureIndex = (mNextTextureIndex + 2)  % mEyeTextureCount;
    }
}
}
