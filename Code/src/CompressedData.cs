/// <summary>
/// Copies of this struct share its byte arrays and Image, so changing their contents affects every
/// copy.
/// </summary>
public struct CompressedData
{
    /// <summary>
    /// ID
    /// </summary>
    public int             MicID;
    /// <summary>
    /// 数据类型 0 头像 1 MIC
    /// </summary>
    public int             ImageType;
    /// <summary>
    /// 句柄
    /// </summary>
    public byte[]         mImageHadle;
    /// <summary>
    /// 图片数据
    /// </summary>
    public System.Drawing.Image mImageData;
    /// <summary>
    /// 图片字节流
    /// </summary>
    public byte[] mImageByte;
    /// <summary>
    /// 图片宽度
    /// </summary>
    public int mWidth;
    /// <summary>
    /// 图片高度
    /// </summary>
    public int mHeight;
    /// <summary>
    /// 头大小
    /// </summary>
    public int mHeadSize;
    /// <summary>
    /// 图片大小
    /// </summary>
    public int mImageSize;
};

/// <summary>
/// Likewise, copies share one Bitmap instance.
/// </summary>
public struct PersonalAvatar
{
    /// <summary>
    /// 单元ID
    /// </summary>
    public int          MicID;
    /// <summary>
    /// 个人头像数据
    /// </summary>
    public System.Drawing.Bitmap mImageData;
};
