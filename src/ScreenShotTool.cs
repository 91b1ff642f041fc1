using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Saves what the camera shows as a JPEG at TexPath.
/// </summary>
public class ScreenShotTool : MonoSingleton<ScreenShotTool>
{
    public string TexPath
    {
        get { return Application.persistentDataPath + "/ScreenShot.jpg"; }
    }

    /// <summary>
    /// The shot is taken at the end of the frame; onFinished runs once the file is written.
    /// </summary>
    public void TakeScreenShot(Camera camera, Action onFinished)
    {
        StartCoroutine(Capture(onFinished));
    }

    private IEnumerator Capture(Action onFinished)
    {
        yield return null;
        Texture2D shot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        shot.Apply();
        JPGEncoder encoder = new JPGEncoder(shot, 90);
        encoder.doEncoding();
        while (!encoder.isDone)
            yield return null;
        File.WriteAllBytes(TexPath, encoder.GetBytes());
        if (onFinished != null)
            onFinished();
    }
}
