/*
 * Asset data made of an icon, a title and a list of serializable sections, each holding a heading,
 * text, link text and url.
 */
using UnityEngine;
using System;

public class Readme : ScriptableObject
{
    public Texture2D icon;
    public string title;
    public Section[] sections;
    public bool loadedLayout;

    [Serializable]
    public class Section
    {
        public string heading, text, linkText, url;
    }

}
