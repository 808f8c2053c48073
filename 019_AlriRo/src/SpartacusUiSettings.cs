/*
 * Holds the skin values as public properties with defaults and moves them to and from an XML file
 * by reflection. Each public property becomes a child element of the root, named after the
 * property. Colours pass through ColorTranslator's HTML form and all other values through
 * invariant-culture conversion, so the file reads the same under any locale. Load and save catch
 * every exception and report failure as false.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace AlriRo
{
    /// <summary>
    /// The skin that BaseFormGradient loads and applies: background, buttons, tool strip and text colours.
    /// Kept as an XML file, one element per property (colours in HTML form, numbers in invariant form);
    /// without a path it is SpartacusUiSettings.xml in the program's folder.
    /// </summary>
    public class SpartacusUiSettings
    {
        private string m_FilePath;

        public string BackgroundImagePath { get; set; } = string.Empty;
        public bool IsEnabledBackgroundImage { get; set; }
        public Color BackgroundStartColor { get; set; } = Color.Gainsboro;
        public Color BackgroundEndColor { get; set; } = Color.White;
        public int BackgroundGradientAngle { get; set; } = 30;
        public Color ButtonsStartColor { get; set; } = Color.LightSteelBlue;
        public Color ButtonsEndColor { get; set; } = Color.White;
        public float ButtonsGradientAngle { get; set; } = 90f;
        public Color TextColor { get; set; } = Color.Black;
        public Color ToolStripStartColor { get; set; } = Color.White;
        public Color ToolStripEndColor { get; set; } = Color.Gainsboro;
        public float ToolStripGradientAngle { get; set; } = 0f;
        public Color ToolStripSelectionStartColor { get; set; } = Color.LightSteelBlue;
        public Color ToolStripSelectionEndColor { get; set; } = Color.White;
        public float ToolStripSelectionGradientAngle { get; set; } = 90f;

        public SpartacusUiSettings()
            : this(Path.Combine(Application.StartupPath, "SpartacusUiSettings.xml"))
        {
        }

        public SpartacusUiSettings(string filePath)
        {
            m_FilePath = filePath;
        }

        /// <summary>
        /// Reads the file; false (defaults kept) when it is missing or unreadable. Elements left out keep their default.
        /// </summary>
        public bool LoadData()
        {
            // A bad value partway through throws after earlier properties are already set, so a
            // false result can leave a mix of loaded and default values.
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(m_FilePath);
                // Properties are matched by name, so a new public property of a convertible type
                // joins the file without other changes.
                foreach (PropertyInfo prop in GetType().GetProperties())
                {
                    // The root element's name is not checked. Only its direct children are looked
                    // up.
                    XmlNode node = doc.DocumentElement.SelectSingleNode(prop.Name);
                    if (node == null)
                        continue;
                    string text = node.InnerText;
                    // Example: "#FF0000" or "Red" becomes a Color, and "30" becomes the int 30 for
                    // BackgroundGradientAngle.
                    if (prop.PropertyType == typeof(Color))
                        prop.SetValue(this, ColorTranslator.FromHtml(text), null);
                    else
                        prop.SetValue(this, Convert.ChangeType(text, prop.PropertyType, CultureInfo.InvariantCulture), null);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool SaveData()
        {
            return SaveData(m_FilePath);
        }

        public bool SaveData(string filePath)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlElement root = doc.CreateElement("SpartacusUiSettings");
                doc.AppendChild(root);
                foreach (PropertyInfo prop in GetType().GetProperties())
                {
                    object value = prop.GetValue(this, null);
                    XmlElement element = doc.CreateElement(prop.Name);
                    // Colours are written in HTML form and numbers as invariant text. For example,
                    // ButtonsGradientAngle 90f is written as "90".
                    string text = value is Color ? ColorTranslator.ToHtml((Color)value) : Convert.ToString(value, CultureInfo.InvariantCulture);
                    // Empty text, such as the default BackgroundImagePath, leaves the element
                    // empty. Loading it back yields an empty string.
                    if (text.Length > 0)
                        element.InnerText = text;
                    root.AppendChild(element);
                }
                doc.Save(filePath);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
