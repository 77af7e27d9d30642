/*
 * Loads a localisation XML file from Unity Resources and deserializes it into a tree of types. The
 * root holds an array of Language entries, each identified by a "tag" attribute and holding an
 * array of LanguageTexts. Each LanguageTexts pairs its own "tag" attribute with the element's
 * inner text.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
[XmlRoot("LanguagesCollection")]
public class RegionalTextsManager
{
    [XmlArray("Languages")]
    [XmlArrayItem("lang", typeof(Language))]
    public Language[] Languages;

    public static RegionalTextsManager LoadXML()
    {
        // Resources.Load returns null when no asset has this name, so reading xmlFile.text below
        // then throws a NullReferenceException.
        TextAsset xmlFile = Resources.Load<TextAsset>(DataValues.XMLFileName);
        var serializer = new XmlSerializer(typeof(RegionalTextsManager));
        var reader = new StringReader(xmlFile.text);
        // With DTD processing prohibited and no resolver, an input that contains a DTD makes the
        // reader throw instead of being parsed, and no external references are fetched.
        var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
        RegionalTextsManager regionalTextsManager = serializer.Deserialize(XmlReader.Create(reader, settings)) as RegionalTextsManager;
        reader.Close();
        return regionalTextsManager;
    }
}


[System.Serializable]
public class Language
{
    [XmlArray("Texts")]
    [XmlArrayItem("text", typeof(LanguageTexts))]
    public LanguageTexts[] Texts { get; set; }

    [XmlAttribute("tag")]
    public string Tag { get; set; }
}

[System.Serializable]
public class LanguageTexts
{
    [XmlText(Type = typeof(string))]
    public string Text { get; set; }

    [XmlAttribute("tag")]
    public string Tag { get; set; }
}
