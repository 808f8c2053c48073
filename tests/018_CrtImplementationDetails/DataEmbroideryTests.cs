/*
 * Checks that the native BGR background colour comes back as a managed Color with its channels in
 * place.
 */
using System.Drawing;
using Xunit;

namespace Embroidery.Tests
{
    public unsafe class DataEmbroideryTests
    {
        [Fact]
        public void GetBackgroundColor_NativeBgrToColor()
        {
            DataEmbroidery_Managed Embroidery = new DataEmbroidery_Managed();
            ((CDataEmbroidery*)Embroidery.GetDataEmbroidery_Unmanaged())->BackgroundColor = 0x00FF8010;

            Color color = Embroidery.GetBackgroundColor();

            // Low byte 0x10 becomes red, 0x80 green and 0xFF blue.
            Assert.Equal(Color.FromArgb(0x10, 0x80, 0xFF).ToArgb(), color.ToArgb());
            Embroidery.Dispose();
        }
    }
}
