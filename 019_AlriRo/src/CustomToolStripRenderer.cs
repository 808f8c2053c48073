/*
 * Replaces the professional renderer's painting of the strip background and the button backgrounds
 * with linear gradients, and forces one text colour on every item. The seven colours and angles
 * are fixed at construction. Each override passes its target rectangle to Fill, which draws
 * nothing for an empty area.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace AlriRo
{
    /// <summary>
    /// Paints a tool strip with the skin's gradient, its selected, pressed and checked buttons with the
    /// selection gradient, and the item texts in the skin's text colour.
    /// </summary>
    public class CustomToolStripRenderer : ToolStripProfessionalRenderer
    {
        private readonly Color m_StartColor, m_EndColor, m_SelectionStartColor, m_SelectionEndColor, m_TextColor;
        private readonly float m_GradientAngle, m_SelectionGradientAngle;

        public CustomToolStripRenderer(Color startColor, Color endColor, float gradientAngle,
                                       Color selectionStartColor, Color selectionEndColor, float selectionGradientAngle,
                                       Color textColor)
        {
            m_StartColor = startColor;
            m_EndColor = endColor;
            m_GradientAngle = gradientAngle;
            m_SelectionStartColor = selectionStartColor;
            m_SelectionEndColor = selectionEndColor;
            m_SelectionGradientAngle = selectionGradientAngle;
            m_TextColor = textColor;
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            Fill(e.Graphics, e.AffectedBounds, m_StartColor, m_EndColor, m_GradientAngle);
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStripButton button = e.Item as ToolStripButton;
            // Only highlighted states are painted. A button that is not selected, pressed or
            // checked gets nothing drawn and the base method is not called, so the strip gradient
            // stays visible behind it.
            if (e.Item.Selected || e.Item.Pressed || (button != null && button.Checked))
            {
                // The rectangle starts at the origin and has the item's size, so it covers the
                // whole item in the item's own coordinates.
                Fill(e.Graphics, new Rectangle(Point.Empty, e.Item.Size), m_SelectionStartColor, m_SelectionEndColor, m_SelectionGradientAngle);
            }
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            // The colour is set before the base call, so the base text drawing uses it in place of
            // the item's own colour.
            e.TextColor = m_TextColor;
            base.OnRenderItemText(e);
        }

        private static void Fill(Graphics g, Rectangle rect, Color start, Color end, float angle)
        {
            // LinearGradientBrush throws on an empty rectangle, so a zero or negative width or
            // height draws nothing.
            if (rect.Width <= 0 || rect.Height <= 0)
                return;
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, start, end, angle))
            {
                g.FillRectangle(brush, rect);
            }
        }
    }
}
