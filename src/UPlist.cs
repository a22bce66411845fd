/*
 * Loads a plist XML file into a tree of wrapper objects rooted at rootValue. The constructor loads
 * the file, and InitInfo wraps the single element under plist, using PlistDict when it is a dict
 * so that its key/value children are indexed. Each wrapped element gets a ValueType from its tag
 * name. The static helpers read booleans, strings, integers and array items straight from XmlNode
 * objects. Nothing here saves the document back to disk.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
public class UPlist
{

    private const string KEY_PLIST = "plist";

    //DOM操作xml文件
    private XmlDocument _doc;
    //xml文档路径
    private string _docPath;

    public PlistValue rootValue;

    //xml元素节点类型（Dict）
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
    public UPlist(string path)
    {

        _doc = new XmlDocument();
        // With no resolver, the plist DOCTYPE's external DTD is not fetched while loading.
        _doc.XmlResolver = null;
        // An empty or null path skips loading, so rootValue stays null and docPath returns null.
        if (!string.IsNullOrEmpty(path))
        {
            _docPath = path;


            _doc.Load(path);

            InitInfo();
        }
        else 
        {
            Debug.LogError("Can't Find info.plist at: " + path);
        }

    }

    public string docPath
    {
        get 
        {
            return _docPath;
        }
    }

    private void InitInfo()
    {
        // The plist element holds one root value, a dict in an Info.plist.
        XmlNode node = _doc.SelectSingleNode(KEY_PLIST + "/*");
        if (node != null)
        {
            // Any other root tag gets a plain PlistValue with no child index.
            rootValue = node.Name == "dict" ? new PlistDict(node) : new PlistValue(node);
        }
    }
  
    #region static function
    public static List<PlistValue> GetArrayValue(XmlNode node)
    {
        List<PlistValue> ret = new List<PlistValue>();
        XmlNodeList childs = node.ChildNodes;
        // Each child becomes a plain PlistValue, so a dict inside the array is typed but not
        // indexed.
        foreach (XmlNode child in childs)
        {
            PlistValue value = new PlistValue(child);
            ret.Add(value);
        }
        return ret;
    }

    public static bool GetBoolValue(XmlNode node)
    {
        // A boolean is read from the tag name, so an element named true in any case gives true,
        // and every other tag, including <string>true</string>, gives false.
        if (node.Name.ToLower() == "true")
        {
            return true;
        }
        return false;
    }

    public static string GetStringValue(XmlNode node)
    {
        return node.InnerText;
    }

    public static int GetIntValue(XmlNode node)
    {
        int ret = 0;
        // TryParse leaves 0 on failure, so text such as 12.5 or an empty element returns 0.
        int.TryParse(GetStringValue(node),out ret );

        return ret;
    }
    #endregion
    #region classes

    public class PlistDict : PlistValue
    {
        private Dictionary<string, PlistDictChild> dict;
        public PlistDict(XmlNode node)
            : base(node)
        {
            dict = new Dictionary<string, PlistDictChild>();
            XmlNodeList childs = node.ChildNodes;
            int count = childs.Count;
            // Same even/odd pairing as a plist dict: a lone last child is skipped, and a repeated
            // key keeps the later pair because the indexer overwrites.
            for (int i = 0, imax = count; i < imax; i+=2  )
            {
                XmlNode key = childs[i];
                XmlNode value = null;
                if (i < count - 1)
                {
                    value = childs[i + 1];
                }

                if (key != null && value != null)
                {
                    PlistDictChild child = new PlistDictChild(key, value);
                    dict[child.Key] = child;
                }
                
            }
        }
    }

    public class PlistDictChild
    {
        private XmlNode _keyNode;
        private XmlNode _valueNode;
        private PlistValue _value;

        public PlistDictChild(XmlNode aKey, XmlNode aValue)
        {
            _keyNode = aKey;
            _valueNode = aValue;
            // Values are always wrapped as plain PlistValue, so a dict nested as a value is not
            // indexed further.
            _value = new PlistValue(_valueNode);
        }

        public string Key
        {
            get
            {
                return _keyNode.InnerText;
            }

            // Renames the key in the XML itself, while the owning PlistDict's index still holds
            // the child under its old name.
            set
            {
                _keyNode.InnerText = value;
            }
        }


        public PlistValue Value
        {
            get 
            {
                return _value;
            }

            // Replaces only the wrapper; the value element in the XML is unchanged.
            set 
            {
                _value = value;
            }
        }
    }

    public class PlistValue
    {
        private XmlNode _node;
        public ValueType valueType;

        public PlistValue(XmlNode node)
        {
            _node = node;
            ParseType();
        }

        /// <summary>
        /// Leaves _node null and valueType at Unknow, the enum's zero value.
        /// </summary>
        public PlistValue() { }
        #region 成员函数
        /// <summary>
        /// 解析数据类型
        /// </summary>
        private void ParseType()
        {
            // Lowercased, so matching ignores case. Names such as "integer" or "real" hit the
            // default branch and keep valueType at Unknow.
            string valueName = _node.Name.ToLower();
            switch (valueName)
            { 
                case "true":
                case "false":
                    valueType = ValueType.Boolean;
                    break;
                case "dict":
                    valueType = ValueType.Dict;
                    break;
                case "array":
                    valueType = ValueType.Array;
                    break;
                case "string":
                    valueType = ValueType.String;
                    break;
                case "data":
                    valueType = ValueType.Data;
                    break;
                case "date":
                    valueType = ValueType.Date;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 数据格式化为xml值类型字符串
        /// </summary>
        public virtual void UpdateValue()
        {
        }
         /// <summary>
        /// 返回里特氏类型
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public virtual T GetValue<T>()
        {
            // The base version returns the type default, e.g. 0 for int or null for string.
            return default(T);
        }


        #endregion
    }
    #endregion
}
