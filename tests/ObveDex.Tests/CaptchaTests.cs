/*
 * Checks that a captcha drawn from random text at 200 by 60 pixels has exactly that size and is
 * not one flat colour, by collecting the ARGB value of every pixel.
 */
using CaptchaDotNet2;
using CaptchaDotNet2.Security.Cryptography;
using System.Collections.Generic;
using System.Drawing;
using Xunit;

namespace ObveDex.Tests
{
    public class CaptchaTests
    {
        [Fact]
        public void LaImagenTieneElTamanoPedidoYMasDeUnColor()
        {
            CaptchaImage captcha = new CaptchaImage(RandomText.Generate(), Color.White, 200, 60);
            Assert.Equal(new Size(200, 60), captcha.Image.Size);
            HashSet<int> colores = new HashSet<int>();
            for (int x = 0; x < 200; x++)
                for (int y = 0; y < 60; y++)
                    colores.Add(captcha.Image.GetPixel(x, y).ToArgb());
            Assert.True(colores.Count > 1);
        }
    }
}
