/*
 * Holds package settings (package name, a separate setting bundle identifier, build number,
 * version code and an update timestamp) in one lazily created instance that is read from and
 * written to an XML file. The first access to Instance runs the constructor, which loads the
 * packageInfo_android text asset through Resources. When that asset is missing or has no Info
 * root, it falls back to values from Application instead. The static properties read and write the
 * fields of that instance, so changes stay in memory until SaveToXML or SaveDoc writes them under
 * Application.dataPath. targetName always yields android here, and the file name and path are
 * built from it.
 */
using System.IO;
using System;
using System.Xml;
using UnityEngine;

public class GamePackageInfo
{
    public const string INFO_NAME = "packageInfo";
    /// <summary>
    /// Relative to Application.dataPath; its last folder is a Resources folder, so a file saved
    /// here can later be found by Resources.Load under InfoDocName.
    /// </summary>
    public const string INFO_PATH = "/CN/Tools/PackageInfo/Resources/";
    /// <summary>
    /// Name of the document element; LoadLocalData selects it from the document root and SaveDoc
    /// creates it when absent.
    /// </summary>
    private const string ROOT_NODE_NAME = "Info";

    /// <summary>
    /// Cached on the first read of InfoDocPath and never reset, so the path is built once per run.
    /// </summary>
    private static string infoDocPath = null;
    private static GamePackageInfo instance = null;
    private XmlDocument doc;
    private XmlNode rootNode = null;

    private string packageName;                 //包名
    private string settingBundleIndentifer;         //用于生成资源文件夹的Indentifer，和Bundle indentifer区分开
    private string buildNumber;                 //编译号
    private string versionCode;                 //版本号

    private long updateTimeStamp;               //更新Package的时间戳

    //constructer
    public GamePackageInfo()
    {
        // Loading and defaults fill the same five fields; after defaults rootNode stays null,
        // which SaveDoc relies on to build a fresh document.
        if (!LoadLocalData())
        {
            Debug.LogError(">>> Load local PackageInfo failed, create defualt data!");
            CreateDefaultData();
        }
    }

    public static string InfoDocPath
    {
        get
        {
            if (string.IsNullOrEmpty(infoDocPath))
            {
                // Example: with dataPath /proj/Assets this gives
                // /proj/Assets/CN/Tools/PackageInfo/Resources/packageInfo_android.xml.
                infoDocPath = Application.dataPath + INFO_PATH + InfoDocName + ".xml";
            }
            return infoDocPath;
        }
    }

    //资源文件夹平台名称
    public static string InfoDocName
    {
        get
        {
            // Gives packageInfo_android, used both as the Resources asset name, which takes no
            // extension, and as the saved file's base name.
            return INFO_NAME + "_" + targetName;
        }
    }

    public static string targetName
    {
        get
        {
            return "android";
            
        }
    }

    public static GamePackageInfo Instance
    {
        get
        {
            // Lazy creation; the constructor's load-or-default step runs on this first access,
            // including access through any static property below.
            if (instance == null)
            {
                instance = new GamePackageInfo();
            }

            return instance;

        }
    }

    //--- properties ---
    public static bool IsExist
    {
        get
        {
            // Checks the file on disk, not whether Resources could load it.
            return File.Exists(InfoDocPath);
        }
    }

    public static string PackageName
    {
        get
        {
            if (Instance != null)
            {
                return Instance.packageName;
            }
            return string.Empty;
            
        }

        set
        {
            if (Instance != null)
            {
                Instance.packageName = value;
            }
        }
    }

    public static string BundleIndentifer
    {
        get
        {
            // Read straight from the app settings, not from the XML; SettingBundleIndentifer is
            // the value stored in the file.
            return Application.bundleIdentifier;
        }
    }

    public static string SettingBundleIndentifer
    {
        get
        {
            if (Instance != null)
            {
                return Instance.settingBundleIndentifer;
            }
            return string.Empty;

        }

        set
        {
            if (Instance != null)
            {
                Instance.settingBundleIndentifer = value;
            }
        }

    }

    public static string VersionCode
    {
        get
        {
            if (Instance != null)
            {
                return Instance.versionCode;
            }
            return string.Empty;

        }

        set
        {
            if (Instance != null)
            {
                Instance.versionCode = value;
            }
        }

    }

    public static string BuildNumber
    {
        get
        {
            if (Instance != null)
            {
                return Instance.buildNumber;
            }
            return string.Empty;
        }

        set
        {
            if (Instance != null)
            {
                Instance.buildNumber = value;
            }
        }

    }

    /// <summary>
    /// 返回本地包的后台端的最新资源时间戳信息
    /// </summary>
    public static long UpdateTimeStamp
    {
        get
        {
            if (Instance != null)
            {
                return Instance.updateTimeStamp;
            }
            return 0;
        }

        set
        {
            if (Instance != null)
            {
                Instance.updateTimeStamp = value;
            }
        }
    }
    //--- end of properties ---
   
    /// <summary>
    /// Load data from file
    /// </summary>
    /// <returns></returns>
    public bool LoadLocalData()
    {
        // Loaded by asset name from a Resources folder, so the data comes from the asset and not
        // by reading InfoDocPath directly.
        TextAsset ta = Resources.Load<TextAsset>(InfoDocName);
        if (ta != null)
        {
            doc = new XmlDocument();
            doc.LoadXml(ta.text);
            // With a bare name on the document this matches only a document element named Info;
            // any other root makes the load return false and defaults are used.
            rootNode = doc.SelectSingleNode(ROOT_NODE_NAME);
            if (rootNode != null)
            {
                packageName = XmlDataHelper.GetStringFromChild(rootNode, "packageName");
                // The field is stored under the XML child name bundleIndentifer, and SaveDoc
                // writes it back under that same name.
                settingBundleIndentifer = XmlDataHelper.GetStringFromChild(rootNode, "bundleIndentifer");
                buildNumber = XmlDataHelper.GetStringFromChild(rootNode, "buildNumber");
                versionCode = XmlDataHelper.GetStringFromChild(rootNode, "versionCode");
                // The value comes from an int reader and is widened into the long field.
                updateTimeStamp = XmlDataHelper.GetIntFromChild(rootNode, "updateTimeStamp");
                return true;
            }

        }
        return false;
    }

    private void CreateDefaultData()
    {
        packageName = Application.productName;
        settingBundleIndentifer = Application.bundleIdentifier;
        versionCode = Application.version;
        buildNumber = "1";
        // Defaults start the build number at 1 and take the timestamp from DateTime.Now.
        updateTimeStamp = Ixtefen.Utils.GetTimeStampInSeconds(DateTime.Now);
    }

    public void SaveDoc()
    {
        // After defaults rootNode is null, so a fresh document with one Info root is built, also
        // in place of a loaded one that has no Info root. A loaded Info document is updated in place.
        if (doc == null || rootNode == null)
        {
            doc = new XmlDocument();

        }

        if (rootNode == null)
        {
            rootNode = doc.CreateNode(XmlNodeType.Element,ROOT_NODE_NAME,string.Empty );
            doc.AppendChild(rootNode );
        }
        //文档属性
        XmlDataHelper.SetNodeValue(doc, rootNode, "packageName", packageName);
        XmlDataHelper.SetNodeValue(doc, rootNode, "bundleIndentifer", settingBundleIndentifer);
        XmlDataHelper.SetNodeValue(doc, rootNode, "buildNumber", buildNumber);
        XmlDataHelper.SetNodeValue(doc, rootNode, "versionCode", versionCode);
        XmlDataHelper.SetNodeValue(doc, rootNode, "updateTimeStamp", updateTimeStamp);

        // Writes to the disk path built by InfoDocPath, replacing any existing file there.
        doc.Save(InfoDocPath );

        // infoDocPath is the cached field, filled by the InfoDocPath call just above.
        Debug.Log(">>>>> Save package Info at: " + infoDocPath);
    }

    /// <summary>
    /// Save to XML
    /// </summary>
    public static void SaveToXML()
    {
        // Goes through Instance, so a call before any other access first loads or defaults the
        // data and then writes it.
        if (Instance != null)
        {
            Instance.SaveDoc(); 
        }
    }

    
}
