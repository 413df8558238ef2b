using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace NS_Localizator_5
{
    /// <summary>
    /// Texts of the LE_XML_* keys in the language of the device: Russian for a Russian system,
    /// English for any other. Each language's texts are read once from its XML file, where an
    /// element named after the key enum holds one element per member.
    /// </summary>
    public class Localizator
    {
        private static Localizator instance;

        private readonly Dictionary<AndroidFolderStructure.EN_LocalizationsNamesInInglshFILLD_BY_HANDS, Dictionary<string, string>> texts =
            new Dictionary<AndroidFolderStructure.EN_LocalizationsNamesInInglshFILLD_BY_HANDS, Dictionary<string, string>>();

        public static Localizator I
        {
            get
            {
                if (instance == null)
                {
                    instance = new Localizator();
                }
                return instance;
            }
        }

        public static AndroidFolderStructure.EN_LocalizationsNamesInInglshFILLD_BY_HANDS GetLanguargeSelected()
        {
            if (Application.systemLanguage == SystemLanguage.Russian)
            {
                return AndroidFolderStructure.EN_LocalizationsNamesInInglshFILLD_BY_HANDS.RU;
            }
            return AndroidFolderStructure.EN_LocalizationsNamesInInglshFILLD_BY_HANDS.EN;
        }

        /// <summary>
        /// A key with no text logs an error and shows the key's own name.
        /// </summary>
        public string String(Enum key)
        {
            string path = key.GetType().Name + "/" + key;
            string text;
            if (Texts(GetLanguargeSelected()).TryGetValue(path, out text))
            {
                return text;
            }
            Debug.LogError("Localizator: no text for " + path + " in " + GetLanguargeSelected());
            return key.ToString();
        }

        private Dictionary<string, string> Texts(AndroidFolderStructure.EN_LocalizationsNamesInInglshFILLD_BY_HANDS language)
        {
            Dictionary<string, string> result;
            if (texts.TryGetValue(language, out result))
            {
                return result;
            }
            result = new Dictionary<string, string>();
            texts[language] = result;

            TextAsset file = Resources.Load("Localization/" + language) as TextAsset;
            if (file == null)
            {
                Debug.LogError("Localizator: missing Resources/Localization/" + language + ".xml");
                return result;
            }
            XmlDocument document = new XmlDocument();
            document.LoadXml(file.text);
            foreach (XmlNode group in document.DocumentElement.ChildNodes)
            {
                foreach (XmlNode entry in group.ChildNodes)
                {
                    if (entry.NodeType == XmlNodeType.Element)
                    {
                        result[group.Name + "/" + entry.Name] = entry.InnerText;
                    }
                }
            }
            return result;
        }
    }
}
