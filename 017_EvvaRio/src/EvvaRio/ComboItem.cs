/*
 * Pairs a display text with an optional integer id and image, exposing each through a read-write
 * property over a public field.
 */
namespace EvvaRio
{
    public class ComboItem
    {
        public string m_Text;
        public System.Drawing.Image m_Image;
        public int m_ID;

        public ComboItem( string Text, int ID, System.Drawing.Image Image )
        {
            m_Text = Text;
            m_ID = ID;
            m_Image = Image;
        }
        /// <summary>
        /// Constructors that omit the id leave m_ID at 0, and those without an image leave m_Image
        /// null, so an entry with no id reads the same as one whose id is 0.
        /// </summary>
        public ComboItem(string Text, int ID)
        {
            m_Text = Text;
            m_ID = ID;
        }
        public ComboItem(string Text, System.Drawing.Image Image)
        {
            m_Text = Text;
            m_Image = Image;
        }
        public ComboItem(string Text)
        {
            m_Text = Text;
        }
        /// <summary>
        /// These properties read and write the public fields directly, so setting Text and
        /// assigning m_Text have the same effect.
        /// </summary>
        public string Text
        {
            get
            {
                return m_Text;
            }
            set
            {
                m_Text = value;
            }
        }
        public System.Drawing.Image ItemImage
        {
            get
            {
                return m_Image;
            }
            set
            {
                m_Image = value;
            }
        }
        public int ItemID
        {
            get
            {
                return m_ID;
            }
            set
            {
                m_ID = value;
            }
        }
    }
}
