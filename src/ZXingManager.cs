/*
 * Builds an image to share: a template texture is copied, a QR code of the given text is drawn
 * into it at a pixel position, and the result is JPEG-encoded to a per-account file. The file is
 * then shared through WXSDKManager. Initialize must run first to set the path and create the QR
 * texture. ShareZXImg then chains LoadShareTex, UpdateOrCode and the WriteLocal coroutine, whose
 * end runs the stored shareBack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using ZXing.QrCode.Internal;
using ZXing.Datamatrix;

public class ZXingManager : MonoSingleton<ZXingManager> {

    /// <summary>
    /// Sized by Initialize; ShareZXImg treats null as not initialized.
    /// </summary>
    public  Texture2D encoded;                              // 二维码贴图
    public  Texture2D shareTex;                             // 分享图片的模板
    public  string ZXingPath;

    private string shareTexName = "ZXing";                  // 二维码模板
    /// <summary>
    /// Holds one pending share at a time: each ShareZXImg call replaces it.
    /// </summary>
    private Action shareBack;


    /// <summary>
    /// width and height fix the QR size in pixels. The placeholder takes accessid, so 42 gives
    /// persistentDataPath + "/42_ZxingTexture.png".
    /// </summary>
    public void Initialize(int accessid,int width ,int height)
    {
        ZXingPath = Application.persistentDataPath + "/{0}_ZxingTexture.png";
        encoded = new Texture2D(width, height, TextureFormat.RGBA32, false);
        ZXingPath = string.Format(ZXingPath, accessid);
    }

    /// <summary>
    /// Every share draws on a fresh copy of the template; handler runs after it arrives.
    /// </summary>
    public void LoadShareTex(Action handler)
    {
        Singleton<ResourceManager>.Instance.RequestImage(shareTexName, null, 
            (Texture texture) =>
            {
                // The copy lets the QR be stamped without touching the loaded resource; the cast
                // requires the image to be a Texture2D.
                shareTex = new Texture2D(texture.width, texture.height);
                shareTex.SetPixels(((Texture2D)texture).GetPixels());
                if (handler != null) { handler(); }
            }, false);
    }

    /// <summary>
    /// 生成二维码贴图 (高速可以识别二维码)
    /// </summary>
    /// <param name="textForEncoding"></param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <returns></returns>
    private Color32[] Encode256(string textForEncoding, int width, int height)
    {
        // BarcodeWriter renders straight to a Color32 array, with margin 1 and UTF-8 text.
        var writer = new BarcodeWriter
        {
            Format = BarcodeFormat.QR_CODE,                                                     // 生成256颜色的模式
            
			Options =new EncodingOptions
            {
                Width = width,
                Height = height,
                Margin = 1,                                                                       // 二维码四周白边
                Hints = { {EncodeHintType.CHARACTER_SET, "UTF-8"},   }                         // 参数需要分别添加
            }			

        };

        return writer.Write(textForEncoding);
    }

    // 生成二维码贴图(扫描多码模式)
    private Color32[] EncodeAny(string textForEncoding, int width, int height)
    {
        // Encodes as QR with UTF-8 text, margin 1 and medium error correction, then converts the
        // bit matrix to pixels itself.
        var encoder = new MultiFormatWriter();                      // 随便码格式
        Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
        hints.Add(EncodeHintType.CHARACTER_SET, "UTF-8");
        hints.Add(EncodeHintType.MARGIN, 1);
        hints.Add(EncodeHintType.ERROR_CORRECTION, ErrorCorrectionLevel.M);
        var msg = encoder.encode(textForEncoding, BarcodeFormat.QR_CODE, width, height, hints);

        return BitMatrixToColor32(msg);
    }

    /// <summary>
    /// 二维码编码转颜色数组（贴图渲染）
    /// </summary>
    /// <param name="matrix"></param>
    /// <returns></returns>
    public Color32[] BitMatrixToColor32(BitMatrix matrix)
    {
        // Row-major: module (x, y) lands at y × Width + x, so x 3, y 2 in a 200-wide matrix goes
        // to 403. Set modules become black and the rest white; Color converts implicitly to
        // Color32.
        Color32[] bits = new Color32[matrix.Width * matrix.Height];
        var black = Color.black;                                            // 二维码黑点区域
        var white = Color.white;                                            // 二维码白点区域

        for (int y = 0; y < matrix.Height; y++)
        {
            for (int x = 0; x < matrix.Width; x++)
            {
                if (matrix[x, y])
                {
                    bits[y * matrix.Width + x] = black;
                }
                else
                {
                    bits[y * matrix.Width + x] = white;
                }
            }
        }
        return bits;
    }

    /// <summary>
    /// 更新二维码贴图
    /// </summary>
    /// <param name="mark"></param>
    /// <param name="code"></param>
    public void UpdateOrCode(string QRString,int posX,int posY)
    {
        Debug.LogError(ZXingPath);
        // Null or empty text aborts before anything is drawn or written.
        if (QRString == null || QRString == string.Empty)
        {
            Debug.LogError("QRString == null");
            return;
        }

        string textForEncoding = QRString;                                                        // 在图片中嵌入字符串
        // SetPixels32 needs the array length to equal the texture's pixel count, so the encoder is
        // asked for encoded's width and height.
        var color32 = EncodeAny(textForEncoding, encoded.width,encoded.height);                       // 颜色数组用于设置二维码贴图材质
        encoded.SetPixels32(color32);
        encoded.Apply();

        // posX, posY is the QR's lower-left corner in shareTex, following Unity's bottom-left
        // texture origin; the whole block must fit inside the template.
        shareTex.SetPixels(posX, posY, encoded.width,encoded.height,encoded.GetPixels(0,0,encoded.width,encoded.height));
        shareTex.Apply();

        // Writing the file and running shareBack happen in the coroutine, after drawing.
        StartCoroutine(WriteLocal());
    }

    /// <summary>
    /// 二维码贴图更新
    /// </summary>
    /// <returns></returns>
    IEnumerator WriteLocal()
    {
        // If this account's file already exists, it is shared as is and the newly drawn image is
        // not written.
        if(File.Exists(ZXingPath) == true)
        {
            if(shareBack != null)
            {
                shareBack();
            }
            yield break;
        }
        // Quality 90; the coroutine yields one frame at a time until the encoder reports isDone.
        JPGEncoder jpencoder = new JPGEncoder(shareTex, 90);
        jpencoder.doEncoding();
        while (!jpencoder.isDone)
        {
            yield return null;
        }

        File.WriteAllBytes(ZXingPath, jpencoder.GetBytes());
        if (shareBack != null)
        {
            shareBack();
        }
    }

    /// <summary>
    /// 分享图片微信
    /// </summary>
    /// <param name="textForEncoding"> Url地址</param>
    /// <param name="posX">二维码位置座标X</param>
    /// <param name="PosY">二维码位置座标Y</param>
    /// <param name="isCircle">是否朋友圈</param>
    public void ShareZXImg(string textForEncoding, int posX, int PosY, int isCircle)
    {
        if(encoded == null)
        {
            Debug.LogError("ZXingManager is not Initialize");
            return;
        }
        
        // An isCircle of 1 passes true to WXSDKManager.ShareImg and any other value passes false;
        // both share the file at ZXingPath.
        shareBack = () =>
        {
            if (1 == isCircle)
            {
                MonoSingleton<WXSDKManager>.Instance.ShareImg(ZXingPath, true);
            }
            else
            {
                MonoSingleton<WXSDKManager>.Instance.ShareImg(ZXingPath, false);
            }
            
        };
        // Each share reloads the template, so a QR drawn by an earlier share does not carry over.
        LoadShareTex(()=>{ UpdateOrCode(textForEncoding, posX, PosY); });
    }
}
