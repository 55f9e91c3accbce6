/*
 * Asset data holding an icon, a title, a layout flag and sections, each with heading, text, link
 * text and url.
 */
using UnityEngine;

public class Readme : ScriptableObject
{
#pragma warning disable 649
    public Texture2D icon;
    public string title;
    public Section[] sections;
    public bool loadedLayout;
#pragma warning restore 649

    [System.Serializable]
    public class Section
    {
        public string heading, text, linkText, url;
    }
}
