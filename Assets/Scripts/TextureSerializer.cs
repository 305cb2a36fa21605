/*
 * Saves textures as JPG files and loads them back from a directory fixed at construction.
 */
using System;
using System.IO;
using UnityEngine;

public class TextureSerializer
{
    private readonly string directoryPath;

    public TextureSerializer(string path)
    {
        directoryPath = path;
    }

    public void SaveTextureToDisk(string fileName, Texture2D texture)
    {
        // The path is plain concatenation, so the directory path must end with its own separator:
        // "cache/" and "a.jpg" give "cache/a.jpg".
        string path = directoryPath + fileName;

        byte[] bytes = texture.EncodeToJPG();
        File.WriteAllBytes(path, bytes);
    }

    public Texture2D LoadTextureFromDisk(string fileName)
    {
        Texture2D texture = new Texture2D(0, 0);
        byte[] bytes = null;

        try
        {
            string path = directoryPath + fileName;
            bytes = File.ReadAllBytes(path);
            texture.LoadImage(bytes);
            texture.Apply();
        }
        catch (Exception e)
        {
            // A missing or unreadable file is logged, and the blank texture made above is returned
            // rather than null.
            Debug.LogError(e + Environment.NewLine + e.StackTrace);
        }

        return texture;
    }
}
