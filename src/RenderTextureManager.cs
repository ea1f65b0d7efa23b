/*
 * RenderTexObj pairs a newly created camera with a RenderTexture that the camera draws into, so a
 * 3D model can be shown in UI. RenderTextureManager is a lazily built singleton that creates these
 * objects with increasing ids, keeps them in a list and destroys them by id. Objects made for UI
 * are parented under a root placed at (1000, 1000, 1000) and spaced 10 units apart by id, with a
 * transparent background and only layer 12 rendered.
 */
using UnityEngine;

//3D模型显示到UI的工具类
public class RenderTexObj
{
    private const string RENDER_CAMERA_NAME = "RenderCamera_{0}";//命名

    private uint mId;//编号
    private RenderTexture mRenderTexture;//要渲染到的贴图
    private Camera mCamera;//摄像机

    public uint pId
    {
        get { return mId; }
        set { mId = value; }
    }

    public RenderTexture pRenderTexture
    {
        get { return mRenderTexture; }
        set { mRenderTexture = value; }
    }

    public Camera pCamera
    {
        get { return mCamera; }
        set { mCamera = value; }
    }

    #region 与摄像机相关的属性

    /// <summary>
    /// These properties forward to mCamera, so Init must have run first.
    /// </summary>
    public CameraClearFlags pClearFlags
    {
        get { return mCamera.clearFlags; }
        set { mCamera.clearFlags = value; }
    }

    public Color pCameraColor
    {
        get { return mCamera.backgroundColor; }
        set { mCamera.backgroundColor = value; }
    }

    public int pCullingMask
    {
        get { return mCamera.cullingMask; }
        set { mCamera.cullingMask = value; }
    }

    public bool pCameraOrthographic
    {
        get { return mCamera.orthographic; }
        set { mCamera.orthographic = value; }
    }

    public float pCameraOrthographicSize
    {
        get { return mCamera.orthographicSize; }
        set { mCamera.orthographicSize = value; }
    }

    public float pCameraNear
    {
        get { return mCamera.nearClipPlane; }
        set { mCamera.nearClipPlane = value; }
    }

    public float pCameraFar
    {
        get { return mCamera.farClipPlane; }
        set { mCamera.farClipPlane = value; }
    }

    public Vector3 pCameraPosition
    {
        get { return mCamera.transform.position; }
        set { mCamera.transform.position = value; }
    }

    public Vector3 pCameraEulerAngles
    {
        get { return mCamera.transform.eulerAngles; }
        set { mCamera.transform.eulerAngles = value; }
    }

    #endregion

    /// <summary>
    /// Creates a 24-bit depth ARGB32 texture. If Create fails, it returns false; the camera already
    /// exists but does not target the texture. With id 3, the names are "RenderCamera_3" and
    /// "RenderTexture_3".
    /// </summary>
    public bool Init(int texWidth, int texHeight, uint id)
    {
        //摄像机初始化
        mId = id;
        string name = string.Format(RENDER_CAMERA_NAME, mId);
        GameObject camObj = new GameObject(name);
        mCamera = camObj.AddComponent<Camera>();

        //纹理初始化
        mRenderTexture = new RenderTexture(texWidth, texHeight, 24, RenderTextureFormat.ARGB32);
        if (mRenderTexture.Create())
        {
            mRenderTexture.name = "RenderTexture_" + mId;
            mCamera.targetTexture = mRenderTexture;

            return true;
        }
        return false;
    }

    /// <summary>
    /// 将摄像机绑定在场景已有物体上面
    /// </summary>
    /// <param name="parent">要绑定的节点</param>
	public void SetParent(Transform parent)
    {
        // worldPositionStays is false, so the values below are local. With id 3 the local x is 30,
        // which puts the camera at world (1030, 1000, 1000) under the root.
        mCamera.transform.SetParent(parent, false);
        mCamera.transform.localScale = Vector3.one;
        //将摄像机位置偏移10*ID米，避免之间摄像机渲染相互影响
        mCamera.transform.localPosition = new Vector3(mId * 10, 0, 0);
        mCamera.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// 设置摄像机的渲染模式：纯色背景；背景为透明黑色；屏蔽图层
    /// </summary>
    public void SetCameraDefaultParam()
    {
        // Clearing to transparent black gives untouched pixels zero alpha, so the UI behind them
        // shows through.
        mCamera.clearFlags = CameraClearFlags.SolidColor;
        mCamera.backgroundColor = new Color(0, 0, 0, 0);
        // Only objects on layer 12 are rendered.
        mCamera.cullingMask = 1 << 12;//解决UI层冲突问题
    }

    /// <summary>
    /// 销毁对象
    /// </summary>
    public void Destroy()
    {
        // Each part is set to null after it is destroyed, so a second call does nothing. The
        // texture is released before its asset is destroyed.
        if (null != mCamera)
        {
            mCamera.enabled = false;
            Object.Destroy(mCamera.gameObject);
            mCamera = null;
        }
        if (null != mRenderTexture)
        {
            mRenderTexture.Release();
            Object.Destroy(mRenderTexture);
            mRenderTexture = null;
        }
    }
}

/// <summary>
/// 为了嵌入UI界面所创建的摄像机管理类
/// </summary>
public class RenderTextureManager
{
    private const string RENDERTEXTURE_ROOT = "RenderTextureRoot";//为了摄像机挂载需求，需要创建一个规定好的节点结构，他将作为所有摄像机的父节点

    private static readonly object mLock = new object();//实现单例模式
    private static RenderTextureManager mInstance = null;
    public static RenderTextureManager Instance
    {
        get
        {
            // The lock makes the null check and the creation a single step across threads.
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new RenderTextureManager();
                }
                return mInstance;
            }
        }
    }

    /// <summary>
    /// Incremented before use, so the first id is 1.
    /// </summary>
    uint mIdCount;//作为所创建摄像机的计数，也作为摄像机对象的id编号
    GameObject mRenderTextureRoot;//父节点
    System.Collections.Generic.List<RenderTexObj> mRenderTexObjList = new System.Collections.Generic.List<RenderTexObj>();//所创建摄像机的队列

    public RenderTextureManager()
    {
        if (null == mRenderTextureRoot)
        {
            // The root is kept across scene loads.
            mRenderTextureRoot = new GameObject(RENDERTEXTURE_ROOT);
            mRenderTextureRoot.transform.position = new Vector3(1000, 1000, 1000);
            GameObject.DontDestroyOnLoad(mRenderTextureRoot);
        }
    }

    /// <summary>
    /// 为UI创建摄像机，贴图较小
    /// </summary>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <returns></returns>
    public RenderTexObj CreateRenderTexObjectForUI(int width, int height)
    {
        RenderTexObj renderTexObj = new RenderTexObj();
        renderTexObj.Init(width, height, ++mIdCount);
        // If the root reads null, a new one is made at the same position.
        if (null == mRenderTextureRoot)
        {
            mRenderTextureRoot = new GameObject(RENDERTEXTURE_ROOT);
            mRenderTextureRoot.transform.position = new Vector3(1000, 1000, 1000);

        }
        renderTexObj.SetParent(mRenderTextureRoot.transform);
        renderTexObj.SetCameraDefaultParam();

        mRenderTexObjList.Add(renderTexObj);
        return renderTexObj;
    }

    /// <summary>
    /// 创建摄像机
    /// </summary>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <returns></returns>
    public RenderTexObj CreateRenderTexObject(int width, int height)
    {
        // Unlike the UI variant, this neither parents the camera nor applies the default clear and
        // culling settings.
        RenderTexObj renderTexObj = new RenderTexObj();
        renderTexObj.Init(width, height, ++mIdCount);
        mRenderTexObjList.Add(renderTexObj);

        return renderTexObj;
    }

    /// <summary>
    /// 通过编号，摧毁一个摄像机对象
    /// </summary>
    /// <param name="id"></param>
    public void DestroyRenderObj(uint id)
    {
        // Matches by id. Ids come from an increasing counter, so normally at most one entry
        // matches.
        for (int i = 0; i < mRenderTexObjList.Count; ++i)
        {
            if (mRenderTexObjList[i].pId == id)
            {
                mRenderTexObjList[i].Destroy();
                mRenderTexObjList.RemoveAt(i);

            }
        }
    }
}
