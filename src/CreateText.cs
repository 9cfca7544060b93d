/*
 * Stores camera settings for each point in an XML file under Application.dataPath/Resources. The
 * file is khCameraData2.xml when TouchControl.Jessi is true and khCameraData.xml otherwise, and
 * this choice is repeated at each entry point. Update snapshots the selected collider's name path,
 * the main camera's angles, TouchControl's move offset and the field of view, and XmlSave writes
 * that snapshot to the element of the same name. The two Load methods read values back by name
 * and, on a missing file, create an empty one and return a default. Entries hold eulerAngles,
 * positionOffset and FieldOfView children, which are read by position rather than by name.
 */
using UnityEngine;
using System.Xml;
using System;
using System.IO;
using System.Globalization;

public class CreateText : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake, so it refers to the instance that woke last.
    /// </summary>
    public static CreateText oneThis;
    internal string fileName;
    public bool jessi;

    public string editing_khName;
    public Vector3 editing_khEulerAngles;
    public Vector3 editing_khPositionOffset;
    public float editing_FieldOfView;
    private void Onenable()
    {
        oneThis = this;

        if (TouchControl.Jessi == true)
        {
            fileName = "khCameraData2.xml";
        }
        else
        {
            fileName = "khCameraData.xml";
        }
    }
    private void Awake()
    {
        oneThis = this;

        if (TouchControl.Jessi == true)
        {
            fileName = "khCameraData2.xml";
        }
        else
        {
            fileName = "khCameraData.xml";
        }
    }

    private void Update()
    {
        // Build_khName needs a parent and a grandparent, so without a parent the previous editing
        // values are kept.
        if (TouchControl.oneThis.tCollider.transform.parent == null)
        {
            return;
        }

        editing_khName = Build_khName(TouchControl.oneThis.tCollider);
        editing_khEulerAngles = Camera.main.transform.eulerAngles;
        editing_khPositionOffset = TouchControl.oneThis.MovePosition;
        editing_FieldOfView = Camera.main.fieldOfView;
    }

    public string Build_khName(GameObject thisGameObject)
    {
        // A collider "P3" under "Leg" under "Body" gives "Body_Leg_P3"; the result becomes an XML
        // element name, which CreateNode rejects with an exception if the name is not valid XML.
        return thisGameObject.transform.parent.parent.name + "_" + thisGameObject.transform.parent.name + "_" + thisGameObject.name;
    }

    public void XmlSave()
    {
        if (TouchControl.Jessi == true)
        {
            fileName = "khCameraData2.xml";
        }
        else
        {
            fileName = "khCameraData.xml";
        }

        XmlDocument doc = new XmlDocument();
        // With no resolver, Load does not fetch external DTDs or entities.
        doc.XmlResolver = null;

        XmlNode rootNode;
        if (!File.Exists(Application.dataPath + "/Resources/" + fileName))
        {
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", "yes"));
            rootNode = doc.CreateNode(XmlNodeType.Element, "Root", "");
            doc.AppendChild(rootNode);
        }
        else
        {
            doc.Load(Application.dataPath + "/Resources/" + fileName);
            // The root element is taken as the document's last child, as in the layout written
            // above: a declaration followed by Root.
            rootNode = doc.LastChild;
        }

        XmlNode khNode = null;

        bool findNode = false;

        // Linear search by element name that stops at the first match, so with duplicate names
        // only the first entry is ever updated.
        for (int i = 0; i < rootNode.ChildNodes.Count; ++i)
        {
            khNode = rootNode.ChildNodes.Item(i);
            if (khNode.Name == editing_khName)
            {
                findNode = true;
                break;
            }
        }

        if (findNode == false)
        {
            khNode = doc.CreateNode(XmlNodeType.Element, editing_khName, "");
            rootNode.AppendChild(khNode);
        }

        // Updates an existing entry by child position: child 0 holds angles, child 1 the offset
        // and child 2 the FOV, with x, y and z as first, second and last; an entry with fewer
        // children throws.
        if (findNode == true)
        {
            XmlNode EulerAngleNode = khNode.FirstChild;
            // Numbers are written and read in the invariant culture, so a file reads the same on
            // every device locale.
            EulerAngleNode.FirstChild.InnerText = editing_khEulerAngles.x.ToString(CultureInfo.InvariantCulture);
            EulerAngleNode.ChildNodes.Item(1).InnerText = editing_khEulerAngles.y.ToString(CultureInfo.InvariantCulture);
            EulerAngleNode.LastChild.InnerText = editing_khEulerAngles.z.ToString(CultureInfo.InvariantCulture);

            XmlNode PositionOffsetNode = khNode.ChildNodes.Item(1);
            PositionOffsetNode.FirstChild.InnerText = editing_khPositionOffset.x.ToString(CultureInfo.InvariantCulture);
            PositionOffsetNode.ChildNodes.Item(1).InnerText = editing_khPositionOffset.y.ToString(CultureInfo.InvariantCulture);
            PositionOffsetNode.LastChild.InnerText = editing_khPositionOffset.z.ToString(CultureInfo.InvariantCulture);

            XmlNode FieldOfViewNode = khNode.ChildNodes.Item(2);
            FieldOfViewNode.ChildNodes.Item(0).InnerText = editing_FieldOfView.ToString(CultureInfo.InvariantCulture);
        }

        else
        {
            // Builds an entry such as
            // <Body_Leg_P3><eulerAngles><x/><y/><z/></eulerAngles><positionOffset><x/><y/><z/></positionOffset><FieldOfView><FOV/></FieldOfView></Body_Leg_P3>.
            XmlNode EulerAngleNode = doc.CreateNode(XmlNodeType.Element, "eulerAngles", "");
            khNode.AppendChild(EulerAngleNode);

            XmlElement EulerAngleX = doc.CreateElement("x");
            EulerAngleX.InnerText = editing_khEulerAngles.x.ToString(CultureInfo.InvariantCulture);
            EulerAngleNode.AppendChild(EulerAngleX);

            EulerAngleX = doc.CreateElement("y");
            EulerAngleX.InnerText = editing_khEulerAngles.y.ToString(CultureInfo.InvariantCulture);
            EulerAngleNode.AppendChild(EulerAngleX);

            EulerAngleX = doc.CreateElement("z");
            EulerAngleX.InnerText = editing_khEulerAngles.z.ToString(CultureInfo.InvariantCulture);
            EulerAngleNode.AppendChild(EulerAngleX);

            XmlNode PositionOffsetNode = doc.CreateNode(XmlNodeType.Element, "positionOffset", "");
            khNode.AppendChild(PositionOffsetNode);

            XmlElement PositionOffsetX = doc.CreateElement("x");
            PositionOffsetX.InnerText = editing_khPositionOffset.x.ToString(CultureInfo.InvariantCulture);
            PositionOffsetNode.AppendChild(PositionOffsetX);

            PositionOffsetX = doc.CreateElement("y");
            PositionOffsetX.InnerText = editing_khPositionOffset.y.ToString(CultureInfo.InvariantCulture);
            PositionOffsetNode.AppendChild(PositionOffsetX);

            PositionOffsetX = doc.CreateElement("z");
            PositionOffsetX.InnerText = editing_khPositionOffset.z.ToString(CultureInfo.InvariantCulture);
            PositionOffsetNode.AppendChild(PositionOffsetX);

            XmlNode FieldOfViewNode = doc.CreateNode(XmlNodeType.Element, "FieldOfView", "");
            khNode.AppendChild(FieldOfViewNode);

            XmlElement FieldOfViewX = doc.CreateElement("FOV");
            FieldOfViewX.InnerText = editing_FieldOfView.ToString(CultureInfo.InvariantCulture);
            FieldOfViewNode.AppendChild(FieldOfViewX);
        }

        // Writes the whole document back over the file; other entries survive because the file was
        // loaded first.
        doc.Save(Application.dataPath + "/Resources/" + fileName);
        // Hour, minute and second are not zero-padded, so a save logs like "9h5m3s".
        Debug.Log(khNode.Name + " : successfully saved at " + System.DateTime.Now.Hour + "h" + System.DateTime.Now.Minute + "m" + System.DateTime.Now.Second + "s");
    }

    /// <summary>
    /// Writes a file holding only the declaration and an empty Root, replacing any file with that
    /// name.
    /// </summary>
    void CreateItFirstly()
    {
        if (TouchControl.Jessi == true)
        {
            fileName = "khCameraData2.xml";
        }
        else
        {
            fileName = "khCameraData.xml";
        }

        XmlDocument doc = new XmlDocument();
        doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", "yes"));
        XmlNode rootNode = doc.CreateNode(XmlNodeType.Element, "Root", "");
        doc.AppendChild(rootNode);
        doc.Save(Application.dataPath + "/Resources/" + fileName);
    }

    /// <summary>
    /// Appends an entry without checking for duplicates; its only shown caller is
    /// LoadVector3FromXml, and only after the name was not found.
    /// </summary>
    void SaveTemporaryData(string khName, Vector3 position)
    {
        if (TouchControl.Jessi == true)
        {
            fileName = "khCameraData2.xml";
        }
        else
        {
            fileName = "khCameraData.xml";
        }

        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load(Application.dataPath + "/Resources/" + fileName);

        XmlNode rootNode = doc.LastChild;

        XmlNode khNode = doc.CreateNode(XmlNodeType.Element, khName, "");
        rootNode.AppendChild(khNode);
 
        // kill rotation.y
        UnityEngine.Transform t = GameObject.Find("TransformTool").transform;

        // position is a copy of a struct, so flattening it leaves the caller's vector unchanged.
        position.y = 0f;
        Vector3 cVec = position.normalized*-1f;


        // Faces from the point back toward the vertical axis; position (0,5,10) flattens to
        // (0,0,10), cVec becomes (0,0,−1), and the angles come out as (0,180,0).
        Quaternion q = Quaternion.LookRotation(cVec);
        t.rotation = q;

        XmlNode EulerAngleNode = doc.CreateNode(XmlNodeType.Element, "eulerAngles", "");
        khNode.AppendChild(EulerAngleNode);

        XmlElement EulerAngleX = doc.CreateElement("x");
        EulerAngleX.InnerText = t.eulerAngles.x.ToString(CultureInfo.InvariantCulture);
        EulerAngleNode.AppendChild(EulerAngleX);

        EulerAngleX = doc.CreateElement("y");
        EulerAngleX.InnerText = t.eulerAngles.y.ToString(CultureInfo.InvariantCulture);
        EulerAngleNode.AppendChild(EulerAngleX);

        EulerAngleX = doc.CreateElement("z");
        EulerAngleX.InnerText = t.eulerAngles.z.ToString(CultureInfo.InvariantCulture);
        EulerAngleNode.AppendChild(EulerAngleX);

        XmlNode PositionOffsetNode = doc.CreateNode(XmlNodeType.Element, "positionOffset", "");
        khNode.AppendChild(PositionOffsetNode);

        XmlElement PositionOffsetX = doc.CreateElement("x");
        // A generated entry always starts with a zero position offset.
        PositionOffsetX.InnerText = "0";
        PositionOffsetNode.AppendChild(PositionOffsetX);

        PositionOffsetX = doc.CreateElement("y");
        PositionOffsetX.InnerText = "0";
        PositionOffsetNode.AppendChild(PositionOffsetX);

        PositionOffsetX = doc.CreateElement("z");
        PositionOffsetX.InnerText = "0";
        PositionOffsetNode.AppendChild(PositionOffsetX);

        XmlNode FieldOfViewNode = doc.CreateNode(XmlNodeType.Element, "FieldOfView", "");
        khNode.AppendChild(FieldOfViewNode);

        XmlElement FieldOfViewX = doc.CreateElement("FOV");
        // The FOV comes from whichever collider TouchControl currently has selected, not from a
        // lookup by khName.
        FieldOfViewX.InnerText = TouchControl.oneThis.tCollider.GetComponent<KyungHyulPointB>().FOV.ToString(CultureInfo.InvariantCulture);
        FieldOfViewNode.AppendChild(FieldOfViewX);

        doc.Save(Application.dataPath + "/Resources/" + fileName);
    }

    public Vector3 LoadVector3FromXml(string khName, bool isEulerAnglesOrPositionOffset, Vector3 khPosition)
    {
        if (TouchControl.Jessi == true)
        {
            fileName = "khCameraData2.xml";
        }
        else
        {
            fileName = "khCameraData.xml";
        }

        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        // Callers get Vector3.zero for both angles and offset until an entry exists.
        if (!File.Exists(Application.dataPath + "/Resources/" + fileName))
        {
            Debug.Log("error, file not exists");
            CreateItFirstly();
            return Vector3.zero;
        }
        doc.Load(Application.dataPath + "/Resources/" + fileName);

        XmlNode rootNode = doc.LastChild;

        XmlNode khNode = null;

        bool findNode = false;

        for (int i = 0; i < rootNode.ChildNodes.Count; ++i)
        {
            khNode = rootNode.ChildNodes.Item(i);
            if (khNode.Name == khName)
            {
                findNode = true;
                break;
            }
        }

        // The entry is appended now, but this call still returns zero; a later call finds the new
        // entry.
        if (findNode == false)
        {
            Debug.Log("error, khNode not exists : " + khName);
            SaveTemporaryData(khName, khPosition);
            return Vector3.zero;
        }

        XmlNode vec3Node;
        // true reads eulerAngles (child 0), false reads positionOffset (child 1).
        if(isEulerAnglesOrPositionOffset == true)
             vec3Node = khNode.FirstChild;
        else
            vec3Node = khNode.ChildNodes.Item(1);

        // Invariant parsing reads "12.5" as 12.5f on any locale; malformed text throws
        // FormatException.
        float x = System.Convert.ToSingle(vec3Node.FirstChild.InnerText, CultureInfo.InvariantCulture);
        float y = System.Convert.ToSingle(vec3Node.ChildNodes.Item(1).InnerText, CultureInfo.InvariantCulture);
        float z = System.Convert.ToSingle(vec3Node.LastChild.InnerText, CultureInfo.InvariantCulture);

        return new Vector3(x, y, z);
    }

    /// <summary>
    /// Returns 15 when the file or the entry is missing; unlike the vector loader, it does not
    /// append an entry on a miss.
    /// </summary>
    public float LoadFloatFromXml(string khName)
    {
        if (TouchControl.Jessi == true)
        {
            fileName = "khCameraData2.xml";
        }
        else
        {
            fileName = "khCameraData.xml";
        }

        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        if (!File.Exists(Application.dataPath + "/Resources/" + fileName))
        {
            Debug.Log("error, file not exists");
            CreateItFirstly();
            return 15f;
        }
        doc.Load(Application.dataPath + "/Resources/" + fileName);

        XmlNode rootNode = doc.LastChild;

        XmlNode khNode = null;

        bool findNode = false;

        for (int i = 0; i < rootNode.ChildNodes.Count; ++i)
        {
            khNode = rootNode.ChildNodes.Item(i);
            if (khNode.Name == khName)
            {
                findNode = true;
                break;
            }
        }

        if (findNode == false)
        {
            Debug.Log("error, khNode not exists : " + khName);
            return 15f;
        }

        // Third child FieldOfView, whose first child FOV holds the value.
        XmlNode FloatNode = khNode.ChildNodes.Item(2);
        float x = System.Convert.ToSingle(FloatNode.ChildNodes.Item(0).InnerText, CultureInfo.InvariantCulture);

        return x;
    }

    public void Test()
    {
        Debug.Log("GOOD");
    }

    void OnDrag()
    {
        // Each click or drag sets the three TouchControl gesture times 0.25 s ahead of the current
        // time.
        TouchControl.nextDragTime = Time.time + 0.25f;
        TouchControl.nextTapTime = Time.time + 0.25f;
        TouchControl.nextTwoFingerDrag = Time.time + 0.25f;
    }

    void OnClick()
    {
        TouchControl.nextDragTime = Time.time + 0.25f;
        TouchControl.nextTapTime = Time.time + 0.25f;
        TouchControl.nextTwoFingerDrag = Time.time + 0.25f;
    }

}
