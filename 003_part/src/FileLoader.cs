using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class FileLoader : MonoBehaviour
{
    /// <summary>
    /// Cache directory(mobile platform)
    /// </summary>
    private string path = "";

    /// <summary>
    /// the singleton instance
    /// </summary>
    public static FileLoader instance = null;

    /// <summary>
    /// Load a image
    /// </summary>
    /// <param name="url"></param>
    /// <param name="imgTexture"></param>
    public void loadAsyncImage(string url, UITexture imgTexture)
    {
        loadAsyncImage(url, delegate(Texture tex) { imgTexture.mainTexture = tex; });
    }

    /// <summary>
    /// Load a image and hand it to onLoaded (JewelManager, CompetitionUI)
    /// </summary>
    public void loadAsyncImage(string url, System.Action<Texture> onLoaded)
    {
        // The cache file name is the MD5 of the url with no extension, so the same url maps to
        // one file in every start (string.GetHashCode differs from one process to the next on .NET).
        if (!File.Exists(path + CacheName(url)))//Local cache could not be found, then download it.
        {
            StartCoroutine(downloadImg(url, onLoaded));
        }
        else//Local cache file has been found, then loading it
        {
            StartCoroutine(loadLocalImg(url, onLoaded));
        }
    }

    IEnumerator downloadImg(string url, System.Action<Texture> onLoaded)
    {
        WWW wwg = new WWW(url);
        yield return wwg;
        // A failed download (no network) is not cached as the image and nothing is shown.
        if (wwg.error != null)
        {
            Debug.Log("loadAsyncImage failed: " + url + " " + wwg.error);
            yield break;
        }
        Texture2D result = wwg.texture as Texture2D;
        byte[] bytes = result.EncodeToPNG();
        // The downloaded image is re-encoded to PNG before saving, whatever its original format.
        File.WriteAllBytes(path + CacheName(url), bytes);
        onLoaded(result);
    }

    IEnumerator loadLocalImg(string url, System.Action<Texture> onLoaded)
    {
        // Reuses WWW for the local copy by turning the cache path into a file URL.
        string path = "file:///" + this.path + CacheName(url);
        WWW wwg = new WWW(path);
        yield return wwg;
        Texture2D result = wwg.texture as Texture2D;
        onLoaded(result);
    }

    public static string CacheName(string url)
    {
        return System.BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(url))).Replace("-", "");
    }

    void Awake()
    {
        // Awake sets the folder before any load request, so the File.Exists check and both
        // coroutines see the full cache directory rather than the empty default.
        path = Application.persistentDataPath + "/ImageCache/";
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }

        instance = this;
    }
}
