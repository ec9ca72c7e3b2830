/*
 * Run from the component's context menu, it copies a RenderTexture into a readable Texture2D and
 * writes it as a PNG under the project's data folder.
 */
using System;
using System.IO;
using UnityEngine;

public class PrerenderingOrders : MonoBehaviour
{
    [SerializeField] private RenderTexture rt;
    
    [ContextMenu("Render")]
    private void Render()
    {
        Texture2D texture2D = RenderTextureToTexture2D(rt);
        SaveTexture(texture2D);
        // The temporary texture is destroyed once its PNG has been written.
        DestroyImmediate(texture2D);
    }

    public Texture2D RenderTextureToTexture2D(RenderTexture renderTexture) 
    {  
        Texture2D texture2D = new Texture2D(renderTexture.width, renderTexture.height, TextureFormat.ARGB32, false);
 
        // ReadPixels reads from the active render texture, so the source is made active for the
        // read and cleared afterwards.
        RenderTexture.active = renderTexture;
        texture2D.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
        texture2D.Apply();
        RenderTexture.active = null;
 
        return texture2D;
    }

    private void SaveTexture(Texture2D texture)
    {
        byte[] bytes = texture.EncodeToPNG();
        var dirPath = Application.dataPath + "/RenderOutput";
        
        if (!Directory.Exists(dirPath))
        {
            Directory.CreateDirectory(dirPath);
        }
        
        // Integer Random.Range excludes its maximum, so file names run from R_0 to R_99999.
        File.WriteAllBytes(dirPath + "/R_"+ UnityEngine.Random.Range(0, 100000) + ".png", bytes);
        
        // Integer division rounds the size down to whole kilobytes, and the log shows the folder
        // rather than the file name.
        Debug.Log(bytes.Length/1024  + "Kb was saved as: " + dirPath);
    }
    
}
