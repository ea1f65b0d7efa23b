using UnityEngine;

/// <summary>
/// Loads sprites by Resources path, e.g. "Image/11010" for a hero portrait.
/// </summary>
public static class ObjectLoader
{
    public static Sprite GetSpriteBySpriteHolder(string path)
    {
        return Resources.Load<Sprite>(path);
    }
}
