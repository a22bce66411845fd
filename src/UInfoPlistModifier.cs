/*
 * Edits the top-level dict of a plist XML file in place, keeping lookup tables from each key name
 * to its key element and to its value element. The constructor loads the file and indexes the
 * dict's children in key/value pairs. SetValue, AddValue and RemoveValue then change the XML and
 * the tables together so they stay in step. Nothing reaches disk until Save writes the document
 * back to docPath.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class UInfoPlistModifier
{
    private XmlDocument _doc;
    public string docPath;
    public XmlNode _rootDict;

    private Dictionary<string, XmlNode> _keys;
    private Dictionary<string, XmlNode> _values;
    private Dictionary<string, ValueType> _types;

    public enum ValueType
    {
        Unknow,
        Dict,
        Array,
        String,
        Boolean,
        Data,
        Date,

    }

    public UInfoPlistModifier(string path)
    {
        docPath = path;
        _doc = new XmlDocument();
        // With no resolver, the plist DOCTYPE's external DTD is not fetched while loading.
        _doc.XmlResolver = null;
        _doc.Load(path);
        _rootDict = _doc.SelectSingleNode("plist/dict");

        if (_rootDict != null)
        {
            _keys = new Dictionary<string, XmlNode>();
            _values = new Dictionary<string, XmlNode>();
            int count = _rootDict.ChildNodes.Count;
            // Children are taken two at a time: even positions are keys and the next sibling is
            // the value. An unpaired last child gets a null value, and a repeated key name makes
            // Add throw.
            for (int i = 0, imax = count; i < imax; i += 2)
            {
                XmlNode key = _rootDict.ChildNodes[i];
                XmlNode value = null;
                if (i < count - 1)
                {
                    value = _rootDict.ChildNodes[i + 1];
                }

                string keyname = key.InnerText;
                _keys.Add(keyname, key);
                _values.Add(keyname, value);
            }
        }


    }

    /// <summary>
    /// 保存修改
    /// </summary>
    public void Save()
    {
        if (_doc != null)
        {
            _doc.Save(docPath);
        }
    }

    public XmlNode GetKeyNode(string key)
    {
        // Returns null when the key is absent or the root dict was not found.
        if (_keys != null && _keys.ContainsKey(key))
        {
            return _keys[key];
        }

        return null;
    }

    public XmlNode GetValueNode(string key)
    {
        if (_values != null && _values.ContainsKey(key))
        {
            return _values[key];
        }

        return null;
    }

    public void SetValue(string key, string value, ValueType type)
    {
        XmlNode nodeKey = GetKeyNode(key);
        XmlNode nodeValue = GetValueNode(key);
        // An unknown key is ignored here; AddValue is what creates a new pair.
        if (nodeKey != null)
        {
            // Plist booleans are empty true/false elements, so the tag itself must change, to or
            // from a boolean. The remove and re-add moves the pair to the end of the dict.
            if (type == ValueType.Boolean || nodeValue.Name == "true" || nodeValue.Name == "false")
            {
                RemoveValue(key);
                AddValue(key, value, type);
                return;
            }
            else
            {
                // Other types keep their element and change only its text, e.g. a string value
                // becomes <string>new</string>; the type argument is not applied in this case.
                nodeValue.InnerText = value;
            }

        }
    }

    public void AddValue(string key, string value, ValueType type)
    {
        XmlNode nodeValue = GetValueNode(key);
        if (nodeValue != null)
        {
            SetValue(key, value, type);
            return;
        }

        // The tag comes from the enum name, e.g. String gives string and Dict gives dict.
        string tagValue = type.ToString().ToLower();

        // A new key element and a new value element are appended at the end of the dict.
        XmlNode nodeKey = _rootDict.AppendChild(_doc.CreateElement("key"));
        nodeKey.InnerText = key;

        // Example: Boolean with value "True" produces an empty true element; any other value
        // produces an empty false element.
        if (type == ValueType.Boolean)
        {
            tagValue = "false";
            if (value.ToLower() == "true")
            {
                tagValue = "true";
            }

            value = string.Empty;
        }
        
        XmlNode newValueNode = _rootDict.AppendChild(_doc.CreateElement(tagValue));
        newValueNode.InnerText = value;
        _keys.Add(key, nodeKey);
        _values.Add(key, newValueNode);
    }

    public void RemoveValue(string key)
    {
        XmlNode nodeKey = GetKeyNode(key);
        if (nodeKey != null)
        {
            XmlNode nodeValue = GetValueNode(key);
            _keys.Remove(key);
            _values.Remove(key);
            _rootDict.RemoveChild(nodeKey);
            // Both elements leave the XML and both tables, so a later AddValue of the same key
            // appends the pair anew.
            _rootDict.RemoveChild(nodeValue);
        }

    }
}
