/*
 * Holds the appearance settings for a custom-bordered form: opacity, border, body, outline and the
 * back colors of pictures, labels and panels. Each setting is a plain property over a private
 * field, with no checks and no change notification. Minimum and maximum values are stored beside
 * opacity, border size and outline size but are never applied to the current value here, so any
 * range check must happen in the caller. Settings come either from the parameterless constructor's
 * defaults or from another instance through the copy constructor.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;

namespace AlriRo
{
   public class CustomBorderFormProperties
   {
      /// <summary>
      /// Opacity is kept as a float. The defaults give the range 0.1 to 1.0, with the current value
      /// starting at the top of that range.
      /// </summary>
      private float m_OpacityValue;
      private float m_OpacityMinValue;
      private float m_OpacityMaxValue;

      /// <summary>
      /// The border style picks how the fore and back colors, or the texture image, are used for
      /// the border.
      /// </summary>
      private ColorStyle m_BorderStyle;
      private int m_BorderSize;
      private int m_BorderMinSize;
      private int m_BorderMaxSize;
      private Color m_BorderForeColor;
      private Color m_BorderBackColor;
      /// <summary>
      /// The texture image and its file path are separate fields and nothing here keeps them in
      /// step. Setting the path does not load an image, and setting the image does not update the
      /// path.
      /// </summary>
      private Image m_BorderTextureImage;
      private string m_BorderTextureImageFilePath;

      /// <summary>
      /// The body mirrors the border's style, colors and texture, but has no size or size limits.
      /// </summary>
      private ColorStyle m_BodyStyle;
      private Color m_BodyForeColor;
      private Color m_BodyBackColor;
      private Image m_BodyTextureImage;
      private string m_BodyTextureImageFilePath;
      
      /// <summary>
      /// The outline has its own size range and a single color, with no style.
      /// </summary>
      private int m_OutlineSize;
      private int m_OutlineMinSize;
      private int m_OutlineMaxSize;
      private Color m_OutlineColor;

      private Color m_PictureBackColor;
      private Color m_LabelBackColor;
      private Color m_PanelBackColor;

      #region Public Properties

      /// <summary>
      /// Every setter stores its value as given. Setting OpacityValue to 0.05 while OpacityMinValue
      /// is 0.1 keeps 0.05, and the same holds for the border and outline sizes.
      /// </summary>
      public float OpacityValue
      {
         get
         {
            return m_OpacityValue;
         }
         set
         {
            m_OpacityValue = value;
         }
      }

      public float OpacityMinValue
      {
         get
         {
            return m_OpacityMinValue;
         }
         set
         {
            m_OpacityMinValue = value;
         }
      }

      public float OpacityMaxValue
      {
         get
         {
            return m_OpacityMaxValue;
         }
         set
         {
            m_OpacityMaxValue = value;
         }
      }


      public ColorStyle BorderStyle
      {
         get
         {
            return m_BorderStyle;
         }
         set
         {
            m_BorderStyle = value;
         }
      }

      public int BorderSize
      {
         get
         {
            return m_BorderSize;
         }
         set
         {
            m_BorderSize = value;
         }
      }

      public int BorderMinSize
      {
         get
         {
            return m_BorderMinSize;
         }
         set
         {
            m_BorderMinSize = value;
         }
      }

      public int BorderMaxSize
      {
         get
         {
            return m_BorderMaxSize;
         }
         set
         {
            m_BorderMaxSize = value;
         }
      }

      public Color BorderForeColor
      {
         get
         {
            return m_BorderForeColor;
         }
         set
         {
            m_BorderForeColor = value;
         }
      }

      public Color BorderBackColor
      {
         get
         {
            return m_BorderBackColor;
         }
         set
         {
            m_BorderBackColor = value;
         }
      }

      public Image BorderTextureImage
      {
         get
         {
            return m_BorderTextureImage;
         }
         set
         {
            m_BorderTextureImage = value;
         }
      }

      public string BorderTextureImageFilePath
      {
         get
         {
            return m_BorderTextureImageFilePath;
         }
         set
         {
            m_BorderTextureImageFilePath = value;
         }
      }


      public ColorStyle BodyStyle
      {
         get
         {
            return m_BodyStyle;
         }
         set
         {
            m_BodyStyle = value;
         }
      }

      public Color BodyForeColor
      {
         get
         {
            return m_BodyForeColor;
         }
         set
         {
            m_BodyForeColor = value;
         }
      }

      public Color BodyBackColor
      {
         get
         {
            return m_BodyBackColor;
         }
         set
         {
            m_BodyBackColor = value;
         }
      }

      public Image BodyTextureImage
      {
         get
         {
            return m_BodyTextureImage;
         }
         set
         {
            m_BodyTextureImage = value;
         }
      }

      public string BodyTextureImageFilePath
      {
         get
         {
            return m_BodyTextureImageFilePath;
         }
         set
         {
            m_BodyTextureImageFilePath = value;
         }
      }


      public int OutlineSize
      {
         get
         {
            return m_OutlineSize;
         }
         set
         {
            m_OutlineSize = value;
         }
      }

      public int OutlineMinSize
      {
         get
         {
            return m_OutlineMinSize;
         }
         set
         {
            m_OutlineMinSize = value;
         }
      }

      public int OutlineMaxSize
      {
         get
         {
            return m_OutlineMaxSize;
         }
         set
         {
            m_OutlineMaxSize = value;
         }
      }

      public Color OutlineColor
      {
         get
         {
            return m_OutlineColor;
         }
         set
         {
            m_OutlineColor = value;
         }
      }


      public Color PictureBackColor
      {
         get
         {
            return m_PictureBackColor;
         }
         set
         {
            m_PictureBackColor = value;
         }
      }

      public Color LabelBackColor
      {
         get
         {
            return m_LabelBackColor;
         }
         set
         {
            m_LabelBackColor = value;
         }
      }

      public Color PanelBackColor
      {
         get
         {
            return m_PanelBackColor;
         }
         set
         {
            m_PanelBackColor = value;
         }
      }
      
      #endregion    //  #region Public Properties

      /// <summary>
      /// Each member is given an explicit number, so reordering the members does not change the
      /// number stored for each style. Image is 0, which is also the default value of any
      /// ColorStyle that is never assigned.
      /// </summary>
      public enum ColorStyle
      {
         Image = 0,
         Solid = 1,
         HorizontalGradient = 2,
         VerticalGradient = 3,
         ForwardDiagonalGradient = 4,
         BackwardDiagonalGradient = 5
      };

      /// <summary>
      /// Sets the defaults. With these values the border size is 7 within its range of 0 to 100,
      /// and the outline size is 1 within its range of 0 to 100.
      /// </summary>
      public CustomBorderFormProperties()
      {
         m_OpacityValue = 1.0f;
         m_OpacityMinValue = 0.1f;
         m_OpacityMaxValue = 1.0f;

         // The border starts as a vertical gradient between DarkGray and LightGray. The body
         // starts as Solid, with both of its colors White.
         m_BorderStyle = ColorStyle.VerticalGradient;
         m_BorderSize = 7;
         m_BorderMinSize = 0;
         m_BorderMaxSize = 100;
         m_BorderForeColor = Color.DarkGray;
         m_BorderBackColor = Color.LightGray;
         // Both textures start with a null image and an empty path. Code that draws the Image
         // style must handle a null texture.
         m_BorderTextureImage = null;
         m_BorderTextureImageFilePath = "";

         m_BodyStyle = ColorStyle.Solid;
         m_BodyForeColor = Color.White;
         m_BodyBackColor = Color.White;
         m_BodyTextureImage = null;
         m_BodyTextureImageFilePath = "";


         m_OutlineSize = 1;
         m_OutlineMinSize = 0;
         m_OutlineMaxSize = 100;
         m_OutlineColor = Color.DarkGray;

         // Pictures start with a transparent back color, while labels and panels start white.
         m_PictureBackColor = Color.Transparent;
         m_LabelBackColor = Color.White;
         m_PanelBackColor = Color.White;
      }

      /// <summary>
      /// Copies every setting from another instance. A null argument throws a
      /// NullReferenceException at the first property read.
      /// </summary>
      public CustomBorderFormProperties(CustomBorderFormProperties formProperties)
      {
         m_OpacityValue = formProperties.OpacityValue;
         m_OpacityMinValue = formProperties.OpacityMinValue;
         m_OpacityMaxValue = formProperties.OpacityMaxValue;

         m_BorderStyle = formProperties.BorderStyle;
         m_BorderSize = formProperties.BorderSize;
         m_BorderMinSize = formProperties.BorderMinSize;
         m_BorderMaxSize = formProperties.BorderMaxSize;
         m_BorderForeColor = formProperties.BorderForeColor;
         m_BorderBackColor = formProperties.BorderBackColor;
         // Image is a reference type, so the copy and the source refer to the same image object,
         // and disposing it through one affects the other. Colors are structs, so they are copied
         // by value.
         m_BorderTextureImage = formProperties.BorderTextureImage;
         m_BorderTextureImageFilePath = formProperties.BorderTextureImageFilePath;

         m_BodyStyle = formProperties.BodyStyle;
         m_BodyForeColor = formProperties.BodyForeColor;
         m_BodyBackColor = formProperties.BodyBackColor;
         m_BodyTextureImage = formProperties.BodyTextureImage;
         m_BodyTextureImageFilePath = formProperties.BodyTextureImageFilePath;

         // Outline and back colors are copied like the rest, so the new instance matches the
         // source in every field the class declares.
         m_OutlineSize = formProperties.OutlineSize;
         m_OutlineMinSize = formProperties.OutlineMinSize;
         m_OutlineMaxSize = formProperties.OutlineMaxSize;
         m_OutlineColor = formProperties.OutlineColor;

         m_PictureBackColor = formProperties.PictureBackColor;
         m_LabelBackColor = formProperties.LabelBackColor;
         m_PanelBackColor = formProperties.PanelBackColor;
       }

   }
}
