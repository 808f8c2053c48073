/*
 * Draws a picture button whose image follows its state: one image while disabled, one while the
 * mouse is held down, another otherwise. OnMouseDown and OnMouseUp switch the pressed flag and
 * repaint, and IsEnabled clears it. OnPaint scales a copy of the chosen image to fit the control
 * while keeping its proportions, then draws any text centred over it and an optional black border.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlriRo
{
    /// <summary>
    /// ボタンになる画像を表示
    /// </summary>
    public class PictureButton : Control
    {
        #region メンバー

        private bool	m_IsVisibleBorder;
        private Image	m_MouseUpImage;
        private Image	m_MouseDownImage;
        private Image	m_DisabledImage;
        private bool	m_IsEnabled = true;

        /// <summary>
        /// True between mouse down and mouse up; chooses between MouseDownImage and MouseUpImage.
        /// </summary>
        private bool	m_IsPressed;

        #endregion	/* メンバー */

        #region プロパティ

        public bool IsVisibleBorder
        {
            get { return m_IsVisibleBorder; }
            set { m_IsVisibleBorder = value; }
        }

        public Image MouseUpImage
        {
            get { return m_MouseUpImage; }
            set { m_MouseUpImage = value; }
        }

        public Image MouseDownImage
        {
            get { return m_MouseDownImage; }
            set { m_MouseDownImage = value; }
        }

        /// <summary>
        /// Also clears the pressed state, so a button disabled while held down does not keep its
        /// pressed image.
        /// </summary>
        public bool IsEnabled
        {
            get { return m_IsEnabled; }
            set
            {
                m_IsEnabled = value;
                Enabled = m_IsEnabled;
                m_IsPressed = false;
                Invalidate();
            }
        }

        public Image DisabledImage
        {
            get { return m_DisabledImage; }
            set { m_DisabledImage = value; }
        }

        #endregion	/* プロパティ */

        #region コンストラクタ

        public PictureButton()
        {
            // User painting with double buffering, plus a transparent background so areas the
            // image does not cover show the parent.
            this.SetStyle(ControlStyles.UserPaint
                | ControlStyles.SupportsTransparentBackColor
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer,
                true);
            this.BackColor = Color.Transparent;
        }

        #endregion

        #region	イベントハンドラ

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            // While disabled the press state is left unchanged and the base mouse handling is not
            // called.
            if (m_IsEnabled == false) return;

            m_IsPressed = true;
            this.Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            if (m_IsEnabled == false) return;

            m_IsPressed = false;
            this.Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Image tempImg = null;
            // When no image matches the state nothing is drawn, though text and border still are.
            if (m_IsEnabled == false)
            {
                if (m_DisabledImage != null)
                {
                    // ResizeImage disposes the image it is given, so a clone is passed each time
                    // to keep the stored images usable on later paints.
                    Image d = (Image)m_DisabledImage.Clone();
                    tempImg = ResizeImage(d, this.Width, this.Height, false);
                }
            }
            else if (m_IsPressed && m_MouseDownImage != null)
            {
                Image down = (Image)m_MouseDownImage.Clone();
                tempImg = ResizeImage(down, this.Width, this.Height, false);
            }
            else if (m_IsPressed == false && m_MouseUpImage != null)
            {
                Image up = (Image)m_MouseUpImage.Clone();
                tempImg = ResizeImage(up, this.Width, this.Height, false);
            }

            if (tempImg != null)
            {
                e.Graphics.DrawImage(tempImg, 0, 0);
                // The scaled copy is made on every paint and freed right after drawing.
                tempImg.Dispose();
            }

            if (Text.Length > 0)
            {
                SizeF size = e.Graphics.MeasureString(Text, Font);
                using (SolidBrush brush = new SolidBrush(ForeColor))
                {
                    e.Graphics.DrawString(
                        Text,
                        Font,
                        brush,
                        (ClientSize.Width - size.Width) / 2,
                        (ClientSize.Height - size.Height) / 2
                    );
                }
            }

            if (m_IsVisibleBorder)
            {
                using (Pen pen = new Pen(Color.Black))
                {
                    e.Graphics.DrawRectangle(pen, 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
                }
            }

            base.OnPaint(e);
        }

        #endregion	/* イベントハンドラ */

        #region private関数

        /// <summary>
        /// Fits the image within newImageWidth × maxImageHeight, keeping its aspect ratio; e.g.
        /// 200×100 into 50×40 gives 50×25, but into 50×20 the height 25 is too large, so it becomes
        /// 40×20. Returns null for a null source and disposes the source.
        /// </summary>
        private System.Drawing.Image ResizeImage(System.Drawing.Image sourceImage, int newImageWidth, int maxImageHeight, bool onlyResizeIfWider)
        {
            System.Drawing.Image newImage = null;
            if (sourceImage != null)
            {
                System.Drawing.Image sourceimg = sourceImage;
                // The two 180-degree rotations leave the image's orientation unchanged.
                sourceimg.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
                sourceimg.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);

                // OnPaint passes false, so images smaller than the control are enlarged too.
                if (onlyResizeIfWider && sourceimg.Width <= newImageWidth)
                {
                    newImageWidth = sourceimg.Width;
                }

                var newImageHeight = sourceimg.Height * newImageWidth / sourceimg.Width;

                if (newImageHeight > maxImageHeight)
                {
                    //Resize with height instead
                    newImageWidth = sourceimg.Width * maxImageHeight / sourceimg.Height;
                    newImageHeight = maxImageHeight;
                }

                newImage = sourceimg.GetThumbnailImage(newImageWidth, newImageHeight, null, System.IntPtr.Zero);
                sourceimg.Dispose();
            }
            return newImage;
        }

        #endregion	/* privete関数 */
    }
}
